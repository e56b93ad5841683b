/*
 * Handles the arrow buttons of the tournament team picker. Start loads the saved player and
 * opponent teams and shows the player's flag. A mouse release runs action_up, where arrow_next and
 * arrow_back step a shared flag index through 0 to 9 with wraparound. The new index is saved as
 * player_tournament for the match screen, and the flag is redrawn. The play and back types match
 * no case and do nothing here.
 */
using UnityEngine;

[System.Serializable]
public enum tournament_state
{
    arrow_next,
    arrow_back,
    play,
    back,
}

[System.Serializable]
public class TournamentFlagPicker : MonoBehaviour
{
    public tournament_state BtnType = tournament_state.arrow_next;
    public GUITexture pup_guitexture;
    public GUITexture pdown_guitexture;
    public GUITexture playerflages_guitexture;
    public GUITexture oppontflages_guitexture;
    public Texture2D[] flages_texture2d;
    public GUITexture tounament_gui;
    public Texture2D[] tounament_text;
    public AudioClip click_BtnSound;
    public AudioClip swipeSound;
    public GameObject loading;
    public GameObject gameobject;
    /// <summary>
    /// Static, so the next and back arrow instances step one shared index.
    /// </summary>
    [System.NonSerialized]
    public static int p_flage_no;
    [System.NonSerialized]
    public static int op_flage_no;

    public virtual void btn_sound()
    {
        if (PlayerPrefs.GetInt("sound") == 1)
            ((AudioSource)this.GetComponent(typeof(AudioSource))).PlayOneShot(click_BtnSound);
    }

    public virtual void swipe_sound()
    {
        // Only the arrow_next instance plays it, so entering the screen sounds once.
        if (BtnType == tournament_state.arrow_next && PlayerPrefs.GetInt("sound") == 1)
            ((AudioSource)this.GetComponent(typeof(AudioSource))).PlayOneShot(swipeSound);
    }

    public virtual void Start()
    {
        swipe_sound();
        p_flage_no = 0;
        p_flage_no = PlayerPrefs.GetInt("playerteam");
        op_flage_no = PlayerPrefs.GetInt("oppentsteam");
        playerflages_guitexture.texture = flages_texture2d[p_flage_no];
    }

    public virtual void Update()
    {
    }

    public virtual void OnMouseEnter()
    {
        btn_sound();
    }

    public virtual void OnMouseExit()
    {
    }

    public virtual void OnMouseUp()
    {
        // Update handles no touches, so taps reach this only as mouse events.
        action_up();
    }

    public virtual void action_up()
    {
        switch (BtnType)
        {
            case tournament_state.arrow_next:
                Debug.Log("up");
                // Wraps both ways over ten flags: next from 9 gives 0 and back from 0 gives 9, so
                // flages_texture2d needs at least ten entries.
                if (p_flage_no < 9)
                    p_flage_no += 1;
                else
                    p_flage_no = 0;
                // Saved for matchwith, which reads player_tournament when the match screen starts.
                PlayerPrefs.SetInt("player_tournament", p_flage_no);
                playerflages_guitexture.texture = flages_texture2d[p_flage_no];
                break;
            case tournament_state.arrow_back:
                if (p_flage_no > 0)
                    p_flage_no -= 1;
                else
                    p_flage_no = 9;
                PlayerPrefs.SetInt("player_tournament", p_flage_no);
                playerflages_guitexture.texture = flages_texture2d[p_flage_no];
                break;
        }
    }

    public bool IsMobile()
    {
        return Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android;
    }
}
