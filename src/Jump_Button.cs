/*
 * Each frame, walks all active touches and hit-tests those in their Began phase against the
 * GUITexture on this same object.
 */
using UnityEngine;

[System.Serializable]
public class Jump_Button : MonoBehaviour
{
    public GameObject player;


    public virtual void Update()
    {
        for (int i = 0; i < Input.touchCount; i++)
        {
            Touch touch = Input.touches[i];
            if (touch.phase == TouchPhase.Began && ((GUITexture)this.GetComponent(typeof(GUITexture))).HitTest(touch.position))
            {
            }
        }
    }
}
