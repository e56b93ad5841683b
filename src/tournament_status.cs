/*
 * On Android, releasing the back key (read as Escape) leaves this screen for the selectyourteam
 * scene; on other platforms it does nothing.
 */
using UnityEngine;

[System.Serializable]
public class tournament_status : MonoBehaviour
{
    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            if (Input.GetKeyUp(KeyCode.Escape))
            {
                Application.LoadLevel("selectyourteam");
            }
        }
    }
}
