/*
 * Sets up the match intro screen. It reads the player's tournament team and the stage counter from
 * PlayerPrefs and picks the opponent saved for that stage. It writes both teams to the playerteam
 * and oppentsteam keys, then shows both flags and a stage banner.
 */
using UnityEngine;

[System.Serializable]
public class matchwith : MonoBehaviour
{
    public GUITexture playerflages_guitexture;
    public GUITexture oppontflages_guitexture;
    public Texture2D[] flages_texture2d;
    public GUITexture match_status_gui;
    public Texture2D[] match_status;
    [System.NonSerialized]
    public static int p_flage_no;
    [System.NonSerialized]
    public static int op_flage_no;

    public virtual void Start()
    {
        oponect_team_selection();
    }

    public virtual void oponect_team_selection()
    {
        p_flage_no = PlayerPrefs.GetInt("player_tournament");
        // Stages 0 to 3 pick the group1, group2, semifinal or final opponent key; any other value
        // leaves op_flage_no at its earlier static value.
        int status = PlayerPrefs.GetInt("status_tounament");
        PlayerPrefs.SetInt("playerteam", p_flage_no);
        if (status == 0)
        {
            op_flage_no = PlayerPrefs.GetInt("oponent_tournament_group1");
            PlayerPrefs.SetInt("oppentsteam", op_flage_no);
        }
        else if (status == 1)
        {
            op_flage_no = PlayerPrefs.GetInt("oponent_tournament_group2");
            PlayerPrefs.SetInt("oppentsteam", op_flage_no);
        }
        else if (status == 2)
        {
            op_flage_no = PlayerPrefs.GetInt("oponent_tournament_semifinal");
            PlayerPrefs.SetInt("oppentsteam", op_flage_no);
        }
        else if (status == 3)
        {
            op_flage_no = PlayerPrefs.GetInt("oponent_tournament_final");
            PlayerPrefs.SetInt("oppentsteam", op_flage_no);
        }
        playerflages_guitexture.texture = flages_texture2d[p_flage_no];
        oppontflages_guitexture.texture = flages_texture2d[op_flage_no];
        // The stage also indexes match_status; for example, status 2 shows match_status[2] next to
        // the semifinal opponent's flag.
        match_status_gui.texture = match_status[status];
    }
}
