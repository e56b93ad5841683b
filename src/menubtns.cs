/*
 * Runs the main menu, where each instance is one button and its type picks the action. On the
 * first launch it seeds default team and sound preferences. Touches on phones, or mouse hover and
 * release elsewhere, swap the pressed texture and start the action_up coroutine. That coroutine
 * plays the menu animations, opens other scenes or store pages, and sets is_child_window_show.
 * While that static flag is true, buttons ignore presses and the Android back key does not quit;
 * other scripts clear it.
 */
using UnityEngine;

[System.Serializable]
public enum Btn_mainmenu
{
    Play,
    Tournament,
    Setting,
    Credit,
    MoreApps,
    Helps,
    MoreGames,
    AdsFree,
    rateus,
}

[System.Serializable]
public class menubtns : MonoBehaviour
{
    public Btn_mainmenu Btn_mainmenuType = Btn_mainmenu.Play;
    public GUITexture level_guitexture;
    public Texture2D[] level_tex2d;
    public AudioClip click_Btn_mainmenuSound;
    public AudioClip swipeSound;
    public GameObject selection_team;
    public GameObject gameobject;
    public GameObject window_exit;
    /// <summary>
    /// Shared by every button and read by other scripts; it is true while a sub-window or another
    /// screen sits over the menu.
    /// </summary>
    [System.NonSerialized]
    public static bool is_child_window_show;
    [System.NonSerialized]
    public static bool leadbolt_fre;

    public virtual void Start()
    {
        // On the first launch only, this sets default player team 4 and opponent 1, the keys the
        // team-picking screen reads at start.
        if (!PlayerPrefs.HasKey("playerteam"))
        {
            PlayerPrefs.SetInt("playerteam", 4);
            PlayerPrefs.SetInt("oppentsteam", 1);
        }
        if (!PlayerPrefs.HasKey("sound"))
        {
            PlayerPrefs.SetInt("sound", 1);
            PlayerPrefs.SetInt("Music", 1);
            // Turns music on by sending a message to the object named GameObject, which must exist
            // in the scene for Find to return it.
            GameObject.Find("GameObject").SendMessage("music_on");
        }
        // Cleared on each menu load so that a flag left true by an earlier screen does not lock
        // the buttons.
        is_child_window_show = false;
        swipe_sound();
        int one = Random.Range(0, 5);
        int two = Random.Range(0, 5);
        while (two == one)
        {
            two = Random.Range(0, 5);
        }
        // Only the Play instance asks for ads, so one request is made per menu load rather than
        // one per button.
        if (Btn_mainmenuType == Btn_mainmenu.Play)
            GameObject.Find("airpush").SendMessage("showads");
    }

    public virtual void btn_sound()
    {
        if (PlayerPrefs.GetInt("sound") == 1)
            ((AudioSource)this.GetComponent(typeof(AudioSource))).PlayOneShot(click_Btn_mainmenuSound);
    }

    public virtual void swipe_sound()
    {
        // Gated on the Play type so that the swipe sound plays once, not from every button's
        // Start.
        if (PlayerPrefs.GetInt("sound") == 1 && Btn_mainmenuType == Btn_mainmenu.Play)
            ((AudioSource)this.GetComponent(typeof(AudioSource))).PlayOneShot(swipeSound);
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
                    // A release counts only if it ends over the button; the texture resets either
                    // way.
                    if (level_guitexture.HitTest(Input.touches[i].position))
                        StartCoroutine(action_up());
                    level_guitexture.texture = level_tex2d[0];
                }
            }
        }
        // Only the Play instance handles the Android back key, and it quits only while no
        // sub-window is open.
        if (Btn_mainmenuType == Btn_mainmenu.Play)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                if (Input.GetKeyUp(KeyCode.Escape))
                {
                    if (!is_child_window_show)
                        Application.Quit();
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
        // Touches are handled in Update on phones, so the mouse path is skipped to avoid running
        // the action twice.
        if (IsMobile())
            return;
        StartCoroutine(action_up());
    }

    public virtual System.Collections.IEnumerator action_up()
    {
        // While a sub-window is open the whole switch is skipped, so a press on a covered button
        // does nothing.
        if (!is_child_window_show)
        {
            switch (Btn_mainmenuType)
            {
                case Btn_mainmenu.Play:
                    swipe_sound();
                    ((Animation)GameObject.Find("GameObject/btn_play").GetComponent(typeof(Animation))).Play("btn_play_selector");
                    ((Animation)GameObject.Find("GameObject/btn_team").GetComponent(typeof(Animation))).Play("btn_team_selector");
                    ((Animation)GameObject.Find("GameObject/btn_setting").GetComponent(typeof(Animation))).Play("btn_setting_selector");
                    GameObject.Find("startaps").SendMessage("showads");
                    // The 1.4 second pause lets the three selector animations play before the menu
                    // changes.
                    yield return new WaitForSeconds(1.4f);

                    // Hides the whole main menu root, and marks the match as not a tournament (0).
                    GameObject.Find("GameObject").active = false;
                    PlayerPrefs.SetInt("is_tounament_match", 0);
                    // Blocks the remaining buttons and the back-key quit while team selection is
                    // shown.
                    is_child_window_show = true;
                    selection_team.active = true;
                    break;

                case Btn_mainmenu.Credit:
                    gameobject.active = true;
                    is_child_window_show = true;
                    Debug.Log("credit");
                    break;

                case Btn_mainmenu.Helps:
                    gameobject.active = true;
                    is_child_window_show = true;
                    Debug.Log("help");
                    break;

                case Btn_mainmenu.MoreGames:
                    // Alternates on each press: when false, it loads the moregames scene and sets
                    // the flag true; the next press opens the external link and sets it false.
                    if (leadbolt_fre)
                    {
                        leadbolt_fre = false;
                        Application.OpenURL("http://ad.leadboltads.net/show_app_wall?section_id=YOUR_SECTION_ID");
                    }
                    else
                    {
                        leadbolt_fre = true;
                        Application.LoadLevel("moregames");
                    }
                    break;
                case Btn_mainmenu.AdsFree:
                    Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.football.adsfree&hl=en");
                    break;
                case Btn_mainmenu.Setting:
                    swipe_sound();
                    ((Animation)GameObject.Find("GameObject/btn_play").GetComponent(typeof(Animation))).Play("btn_play_selector");
                    ((Animation)GameObject.Find("GameObject/btn_team").GetComponent(typeof(Animation))).Play("btn_team_selector");
                    ((Animation)GameObject.Find("GameObject/btn_setting").GetComponent(typeof(Animation))).Play("btn_setting_selector");
                    GameObject.Find("startaps").SendMessage("showads");
                    yield return new WaitForSeconds(1.4f);
                    // Same sequence as Play, but the menu root stays active and the tournament
                    // flag is not written.
                    selection_team.active = true;
                    is_child_window_show = true;
                    break;

                case Btn_mainmenu.Tournament:
                    swipe_sound();
                    ((Animation)GameObject.Find("GameObject/btn_play").GetComponent(typeof(Animation))).Play("btn_play_selector");
                    ((Animation)GameObject.Find("GameObject/btn_team").GetComponent(typeof(Animation))).Play("btn_team_selector");
                    ((Animation)GameObject.Find("GameObject/btn_setting").GetComponent(typeof(Animation))).Play("btn_setting_selector");
                    GameObject.Find("airpush").SendMessage("showads");
                    yield return new WaitForSeconds(1.4f);
                    Application.LoadLevel("tournament");
                    // These writes still run after the LoadLevel call; they mark the match as
                    // tournament (2) and block further menu presses.
                    PlayerPrefs.SetInt("is_tounament_match", 2);
                    is_child_window_show = true;
                    break;
                case Btn_mainmenu.rateus:
                    Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.football.free&hl=en");
                    break;
            }
        }
    }


    public bool IsMobile()
    {
        return Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android;
    }
}
