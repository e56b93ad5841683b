// The engine's part for the scripts in src/, and no more: builds each scene in code, starts at level 0,
// calls the scripts as the engine does, feeds the taps and keys of its command line and prints what happens.
//   dotnet run --project example -- [--android] [KEY=VALUE]... [WORD]...
using System;
using System.Linq;
using UnityEngine;

public static class Host
{
    /// <summary>
    /// With DontRequireReceiver, an object that has no script with the method is skipped silently.
    /// With RequireReceiver, SendMessage prints an error line for it, which would happen for every
    /// plain object that Frame and Load reach.
    /// </summary>
    static readonly SendMessageOptions optional = SendMessageOptions.DontRequireReceiver;
    /// <summary>
    /// Menu indexes this list as window[0] selection_team, [1] setting_window, [2] credit_window
    /// and [3] help_window. Close also uses it to find which window is open.
    /// </summary>
    static readonly string[] windows = { "selection_team", "setting_window", "credit_window", "help_window" };
    /// <summary>
    /// This is the number of buttons built so far in the current scene. Button reads and increments
    /// it to place each button 100 pixels right of the one before. Load resets it so that each
    /// scene's first button starts at x 0.
    /// </summary>
    static int place;

    /// <summary>
    /// "--android" picks the platform, any argument holding '=' becomes a pref, and every other
    /// argument is a word run in order. For example, "--android sound=1 Play esc" runs Play and
    /// then esc on the phone with sound set to 1. The first unknown word returns 1 without printing
    /// the scene. A quit only stops the remaining words, and the scene is still printed.
    /// </summary>
    public static int Main(string[] args)
    {
        // Prefs and platform are taken from anywhere in args and set before any word runs. This
        // matters because Start loads level 0 straight away and its scripts' Start calls see them.
        Start(args.Contains("--android"), args.Where(a => a.Contains('=')).ToArray());
        foreach (string word in args.Where(a => a != "--android" && !a.Contains('=')))
        {
            if (!Do(word))
            {
                Console.WriteLine("unknown word: " + word);
                return 1;
            }
            if (Application.quit)
                break;
        }
        Print();
        return 0;
    }

    // A new run of the game: the saved prefs, the platform, then level 0.
    public static void Start(bool android, params string[] prefs)
    {
        // Clearing first makes each run begin with only the prefs given on its command line, even
        // when several runs share one process.
        PlayerPrefs.DeleteAll();
        foreach (string pref in prefs)
        {
            // The split is at the first '=' only, so "a=b=c" gives key "a" and value "b=c". An
            // integer value is stored as an int ("playerteam=7" reads back 7 with GetInt);
            // anything else is stored as a string ("Sound=y"). GetInt on a string pref returns 0.
            string[] pair = pref.Split('=', 2);
            if (int.TryParse(pair[1], out int number))
                PlayerPrefs.SetInt(pair[0], number);
            else
                PlayerPrefs.SetString(pair[0], pair[1]);
        }
        Application.platform = android ? RuntimePlatform.Android : RuntimePlatform.LinuxPlayer;
        Application.quit = false;
        Time.timeScale = 1;
        // These static fields outlive a scene and a run, so each run sets them back here.
        menubtns.is_child_window_show = false;
        menubtns.leadbolt_fre = false;
        // levels[0] is "selectyourteam", which builds the menu scene.
        Load(Application.levels[0]);
    }

    /// <summary>
    /// A word is "esc", "close" or the name of an active object with a GUITexture. The method
    /// returns false only when no such object is found. After the action, a scene asked for through
    /// LoadLevel is loaded, as the engine does at the end of a frame.
    /// </summary>
    public static bool Do(string word)
    {
        if (word == "esc")
        {
            Input.keyUp = KeyCode.Escape;
            Frame();
            // The key is up for this one frame only, so later frames do not see GetKeyUp(Escape)
            // as true.
            Input.keyUp = KeyCode.None;
        }
        else if (word == "close")
            Close();
        else if (!Tap(word))
            return false;
        // Load sets levelToLoad back to null, so the same request is not loaded twice.
        if (Application.levelToLoad != null)
            Load(Application.levelToLoad);
        return true;
    }

    // On desktop the mouse enters, releases and leaves. On a phone a touch at the button's centre, Began then
    // Ended, one frame each, with the mouse events that the engine emulates for the touch.
    public static bool Tap(string name)
    {
        // Find skips inactive objects, so a button under a hidden parent cannot be tapped and Do
        // reports it as unknown.
        GameObject target = GameObject.Find(name);
        GUITexture gui = target == null ? null : (GUITexture)target.GetComponent(typeof(GUITexture));
        if (gui == null)
            return false;
        bool phone = Application.platform == RuntimePlatform.Android;
        // On the phone the emulated mouse events are sent only while simulateMouseWithTouches is
        // true, which is its default.
        bool mouse = !phone || Input.simulateMouseWithTouches;
        Rect inset = gui.pixelInset;
        // For example, the third button's inset (200, 0, 90, 40) gives the centre (245, 20), which
        // lies inside its own HitTest rectangle and outside its neighbours'.
        Vector2 centre = new Vector2(inset.x + inset.width / 2, inset.y + inset.height / 2);
        if (mouse)
            target.SendMessage("OnMouseEnter", optional);
        // On desktop the frame still runs Update, but with no touches down.
        Frame(phone ? new[] { new Touch { phase = TouchPhase.Began, position = centre } } : new Touch[0]);
        if (mouse)
        {
            target.SendMessage("OnMouseUp", optional);
            target.SendMessage("OnMouseExit", optional);
        }
        Frame(phone ? new[] { new Touch { phase = TouchPhase.Ended, position = centre } } : new Touch[0]);
        return true;
    }

    // One frame: Update on every active script, with these touches down.
    public static void Frame(params Touch[] touches)
    {
        Input.touches = touches;
        // The list is copied first because an Update that builds a GameObject adds to
        // GameObject.all, and changing a List while it is being enumerated throws. Objects under a
        // hidden parent get no Update.
        foreach (GameObject go in GameObject.all.ToArray())
            if (go.activeInHierarchy)
                go.SendMessage("Update", optional);
        // Touches are cleared so that touchCount is 0 for messages sent outside a frame.
        Input.touches = new Touch[0];
    }

    // As a window's close button does: hides the open window and sends "reset" to the menu root.
    public static void Close()
    {
        // The four windows exist only in the menu scene, which also builds the root, so the lookup
        // on the last line finds the root whenever a window was found.
        GameObject window = GameObject.all.Find(g => g.active && windows.Contains(g.name));
        if (window == null)
        {
            Console.WriteLine("no window open");
            return;
        }
        window.active = false;
        // GameObject.all.Find also finds the root while it is hidden, for example after Play,
        // which GameObject.Find would not.
        GameObject.all.Find(g => g.name == "GameObject").SendMessage("reset");
    }

    /// <summary>
    /// Load empties the scene, builds the named one and sends Start. A name with no builder, such
    /// as "moregames", leaves the scene empty but still becomes loadedLevelName.
    /// </summary>
    public static void Load(string level)
    {
        // The pending load is cleared before Start runs, so a LoadLevel called from a Start stays
        // set afterwards.
        Application.levelToLoad = null;
        Application.loadedLevelName = level;
        GameObject.all.Clear();
        place = 0;
        if (level == "selectyourteam")
            Menu();
        else if (level == "Play match")
            Match();
        else if (level == "tournament")
            Tournament();
        // Start is sent only after the whole scene exists, so any script can find any object.
        // Hidden windows and "loading" receive no Start.
        foreach (GameObject go in GameObject.all.ToArray())
            if (go.activeInHierarchy)
                go.SendMessage("Start", optional);
    }

    static void Menu()
    {
        // The name "GameObject" is what Close sends "reset" to and what the tests look up.
        GameObject root = new GameObject("GameObject");
        root.AddComponent<AudioSource>().clip = Clip("music");
        root.AddComponent<music>();
        root.AddComponent<WindowResetter>();
        // These children hang off the root, so hiding the root makes them inactive in the
        // hierarchy and unreachable by Find.
        foreach (string child in new[] { "btn_play", "btn_team", "btn_setting" })
            new GameObject(child) { parent = root }.AddComponent<Animation>();
        // Every window starts hidden.
        GameObject[] window = windows.Select(name => new GameObject(name) { active = false }).ToArray();
        foreach (Btn_mainmenu type in Enum.GetValues(typeof(Btn_mainmenu)))
        {
            menubtns button = Button<menubtns>(type.ToString());
            button.Btn_mainmenuType = type;
            // The Setting button gets setting_window here, and every other button gets
            // selection_team. On the next line, Helps gets help_window and the rest get
            // credit_window.
            button.selection_team = type == Btn_mainmenu.Setting ? window[1] : window[0];
            button.gameobject = type == Btn_mainmenu.Helps ? window[3] : window[2];
        }
        speaker speaker = Button<speaker>("speaker");
        // This is the same GUITexture that Button created, so the speaker shows its state on its
        // own button.
        speaker.guitexture = (GUITexture)speaker.GetComponent(typeof(GUITexture));
        // Index 0 is sound_on and index 1 is sound_off.
        speaker.level_tex2d = new[] { Tex("sound_on"), Tex("sound_off") };
        // Both objects carry the same script and are told apart only by name in its log line.
        new GameObject("airpush").AddComponent<adnetwork>();
        new GameObject("startaps").AddComponent<adnetwork>();
    }

    static void Match()
    {
        matchwith match = new GameObject("matchwith").AddComponent<matchwith>();
        match.playerflages_guitexture = Display("player_flag");
        match.oppontflages_guitexture = Display("opponent_flag");
        match.match_status_gui = Display("match_status");
        // Ten flags, flag0 to flag9, indexed by team number.
        match.flages_texture2d = Flags();
        // Stage textures in order, so index 0 is group1 and index 3 is final.
        match.match_status = new[] { "group1", "group2", "semifinal", "final" }.Select(Tex).ToArray();
        Button<Jump_Button>("jump");
        foreach (Btn type in Enum.GetValues(typeof(Btn)))
            Button<levelcompleted>(type.ToString()).BtnType = type;
    }

    static void Tournament()
    {
        // Both arrows share this one display, so either arrow changes the same flag.
        GUITexture flag = Display("player_flag");
        // Hidden until play_select_team shows it.
        GameObject loading = new GameObject("loading") { active = false };
        foreach (tournament_state type in new[] { tournament_state.arrow_next, tournament_state.arrow_back })
        {
            TournamentFlagPicker picker = Button<TournamentFlagPicker>(type.ToString());
            picker.BtnType = type;
            picker.playerflages_guitexture = flag;
            picker.flages_texture2d = Flags();
        }
        foreach (tbtns_status type in new[] { tbtns_status.play_select_team, tbtns_status.back_select_team })
        {
            tournament_play_back button = Button<tournament_play_back>(type.ToString());
            button.BtnType = type;
            button.loading = loading;
        }
        new GameObject("tournament_status").AddComponent<tournament_status>();
    }

    // A button: its own place on the screen, textures NAME_up and NAME_down, an AudioSource, and the script,
    // given the fields that the scene sets where the script has them.
    static T Button<T>(string name) where T : MonoBehaviour, new()
    {
        GameObject go = new GameObject(name);
        GUITexture gui = go.AddComponent<GUITexture>();
        // place is read and then incremented, so the first button sits at x 0 and the second at x
        // 100. A width of 90 leaves a 10-pixel gap between buttons.
        gui.pixelInset = new Rect(100 * place++, 0, 90, 40);
        // Index 0 is NAME_up, which is shown at first; index 1 is NAME_down.
        Texture2D[] textures = { Tex(name + "_up"), Tex(name + "_down") };
        gui.texture = textures[0];
        go.AddComponent<AudioSource>();
        T script = go.AddComponent<T>();
        // A field is set only when T has a public field of that name; otherwise GetField returns
        // null and the ?. skips it. Both click fields receive a clip named "click".
        foreach ((string field, object value) in new (string, object)[] { ("level_guitexture", gui),
            ("level_tex2d", textures), ("click_BtnSound", Clip("click")), ("click_Btn_mainmenuSound", Clip("click")),
            ("swipeSound", Clip("swipe")) })
            typeof(T).GetField(field)?.SetValue(script, value);
        return script;
    }

    static GUITexture Display(string name)
    {
        return new GameObject(name).AddComponent<GUITexture>();
    }

    static Texture2D[] Flags()
    {
        return Enumerable.Range(0, 10).Select(i => Tex("flag" + i)).ToArray();
    }

    static Texture2D Tex(string name)
    {
        // Textures and clips carry only a name, which is what the printed lines show.
        return new Texture2D { name = name };
    }

    static AudioClip Clip(string name)
    {
        return new AudioClip { name = name };
    }

    /// <summary>
    /// Objects print in build order, with their parent's name as a prefix. "(hidden)" reflects the
    /// object's own active flag only, so the children of a hidden root print without it.
    /// </summary>
    public static void Print()
    {
        Console.WriteLine("scene: " + Application.loadedLevelName + ", timeScale " + Time.timeScale);
        foreach (GameObject go in GameObject.all)
        {
            GUITexture gui = (GUITexture)go.GetComponent(typeof(GUITexture));
            Console.WriteLine("  " + (go.parent == null ? "" : go.parent.name + "/") + go.name
                + (go.active ? "" : " (hidden)") + (gui?.texture == null ? "" : " shows " + gui.texture.name));
        }
        Console.WriteLine("prefs: " + string.Join(" ", PlayerPrefs.prefs.Select(p => p.Key + "=" + p.Value)));
    }
}
