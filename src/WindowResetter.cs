/*
 * Must run through StartCoroutine; half a second later it clears menubtns.is_child_window_show,
 * letting the menu buttons act again.
 */
using UnityEngine;

[System.Serializable]
public class WindowResetter : MonoBehaviour
{
    public virtual System.Collections.IEnumerator reset()
    {
        yield return new WaitForSeconds(0.5f);
        menubtns.is_child_window_show = false;
    }
}
