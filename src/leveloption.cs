/*
 * Drives one end-of-level button. Touches on phones, or mouse events elsewhere, swap between a
 * normal and a pressed texture, and a release over the button runs action_up. action_up loads a
 * scene by build index and restores normal time scale, with BtnType picking which scene.
 */
using UnityEngine;

[System.Serializable]
public enum Btn
{
    Mainmenu,
    Replay,
    Next_half,
}

[System.Serializable]
public class levelcompleted : MonoBehaviour
{
    public Btn BtnType = Btn.Mainmenu;
    public GUITexture level_guitexture;
    /// <summary>
    /// Index 0 is the normal look and index 1 the pressed look, so at least two textures are
    /// needed.
    /// </summary>
    public Texture2D[] level_tex2d;
    public AudioClip click_BtnSound;
    public GameObject window;
    [System.NonSerialized]
    public static int SelectedLevelIndex;

    public virtual void Start()
    {
    }

    public virtual void btn_sound()
    {
        if (PlayerPrefs.GetInt("sound") == 1)
            ((AudioSource)this.GetComponent(typeof(AudioSource))).PlayOneShot(click_BtnSound);
    }

    public virtual void Update()
    {
        if (Input.touchCount > 0)
        {
            for (int i = 0; i < Input.touchCount; i++)
            {
                if (Input.touches[i].phase == TouchPhase.Began && level_guitexture.HitTest(Input.touches[i].position))
                    level_guitexture.texture = level_tex2d[1];
                if (Input.touches[i].phase == TouchPhase.Ended)
                {
                    if (level_guitexture.HitTest(Input.touches[i].position))
                        action_up();
                    // Any touch that ends resets the normal look, even one released outside the
                    // button, so dragging off cancels the press.
                    level_guitexture.texture = level_tex2d[0];
                }
            }
        }
    }

    public virtual void OnMouseEnter()
    {
        btn_sound();
        level_guitexture.texture = level_tex2d[1];
    }

    public virtual void OnMouseExit()
    {
        level_guitexture.texture = level_tex2d[0];
    }

    public virtual void OnMouseUp()
    {
        // On phones, touches are already handled in Update, so this skips the mouse path to keep
        // one tap from acting twice.
        if (IsMobile())
            return;
        action_up();
    }

    public virtual void action_up()
    {
        switch (BtnType)
        {
            case Btn.Mainmenu:
                Application.LoadLevel(0);
                // Every case sets timeScale back to 1 so the loaded scene does not stay paused or
                // slowed; Replay and Next_half both load index 1.
                Time.timeScale = 1;
                break;
            case Btn.Next_half:
                Time.timeScale = 1;
                Application.LoadLevel(1);
                break;
            case Btn.Replay:
                Application.LoadLevel(1);
                Time.timeScale = 1;
                break;
        }
    }

    public bool IsMobile()
    {
        return Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android;
    }
}
