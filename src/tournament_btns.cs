/*
 * Drives the play and back buttons of the tournament team screen. Touches on phones, and mouse
 * hover and release on desktop only, swap a pressed texture and start action_up. action_up waits
 * one second, shows the loading object, and loads the match or team-selection scene. Only
 * play_select_team and back_select_team have cases; the other types just wait and stop.
 */
using UnityEngine;

[System.Serializable]
public enum tbtns_status
{
    play_select_team,
    back_select_team,
    play_match,
    back_match,
    Adsfree,
    newgame,
}

[System.Serializable]
public class tournament_play_back : MonoBehaviour
{
    public tbtns_status BtnType = tbtns_status.play_select_team;
    public GUITexture level_guitexture;
    public Texture2D[] level_tex2d;
    public AudioClip click_BtnSound;
    public GameObject loading;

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
                // On touch, the click sound plays at the press; on desktop it plays on hover
                // instead.
                if (Input.touches[i].phase == TouchPhase.Began && level_guitexture.HitTest(Input.touches[i].position))
                {
                    level_guitexture.texture = level_tex2d[1];
                    btn_sound();
                }
                if (Input.touches[i].phase == TouchPhase.Ended)
                {
                    if (level_guitexture.HitTest(Input.touches[i].position))
                        StartCoroutine(action_up());
                    level_guitexture.texture = level_tex2d[0];
                }
            }
        }
    }

    public virtual void OnMouseEnter()
    {
        // Hover effects are desktop-only, since phones show the pressed look from Update.
        if (!IsMobile())
        {
            btn_sound();
            level_guitexture.texture = level_tex2d[1];
        }
    }

    public virtual void OnMouseExit()
    {
        if (IsMobile())
            return;
        level_guitexture.texture = level_tex2d[0];
    }

    public virtual void OnMouseUp()
    {
        if (IsMobile())
            return;
        StartCoroutine(action_up());
    }

    public virtual System.Collections.IEnumerator action_up()
    {
        // The one-second delay lets the click sound and pressed texture show before the scene
        // changes.
        yield return new WaitForSeconds(1f);
        switch (BtnType)
        {
            case tbtns_status.play_select_team:
                loading.active = true;
                Application.LoadLevel("Play match");
                break;
            case tbtns_status.back_select_team:
                // Clears the shared main-menu flag before leaving, so the menu buttons accept
                // presses again.
                menubtns.is_child_window_show = false;
                loading.active = true;
                Application.LoadLevel("selectyourteam");
                break;
        }
    }

    public bool IsMobile()
    {
        return Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android;
    }
}
