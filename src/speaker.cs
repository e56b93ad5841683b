using UnityEngine;

[System.Serializable]
public class speaker : MonoBehaviour
{
    public GUITexture guitexture;
    public Texture2D[] level_tex2d;
    public AudioClip click_BtnSound;

    /// <summary>
    /// Texture 0 means sound on. Only the exact string "y" counts as on, so a missing "Sound" key
    /// shows the off state.
    /// </summary>
    public virtual void Start()
    {
        if (PlayerPrefs.GetString("Sound") == "y")
            guitexture.texture = level_tex2d[0];
        else
            guitexture.texture = level_tex2d[1];
    }

    public virtual void Update()
    {
        if (Input.touchCount > 0)
        {
            for (int i = 0; i < Input.touchCount; i++)
            {
                // Acts on touch begin, not release, and calls OnMouseUp directly, but only when
                // the engine does not emulate the mouse for touches: then the emulated release
                // toggles, and one tap toggles once.
                if (!Input.simulateMouseWithTouches && Input.touches[i].phase == TouchPhase.Began && ((GUITexture)this.GetComponent(typeof(GUITexture))).HitTest(Input.touches[i].position))
                    OnMouseUp();
            }
        }
    }

    /// <summary>
    /// Toggles the "Sound" string and the "Music" int together. The click is played only when
    /// switching off, and it uses the AudioSource on this object.
    /// </summary>
    public virtual void OnMouseUp()
    {
        if (PlayerPrefs.GetString("Sound") == "y")
        {
            guitexture.texture = level_tex2d[1];
            PlayerPrefs.SetString("Sound", "n");
            PlayerPrefs.SetInt("Music", 0);
            ((AudioSource)this.GetComponent(typeof(AudioSource))).PlayOneShot(click_BtnSound);
        }
        else
        {
            guitexture.texture = level_tex2d[0];
            PlayerPrefs.SetString("Sound", "y");
            PlayerPrefs.SetInt("Music", 1);
        }
    }
}
