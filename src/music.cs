using UnityEngine;

[System.Serializable]
public class music : MonoBehaviour
{
    /// <summary>
    /// Sent by menubtns on the first run: plays the menu music from this object's AudioSource.
    /// </summary>
    public virtual void music_on()
    {
        ((AudioSource)this.GetComponent(typeof(AudioSource))).Play();
    }
}
