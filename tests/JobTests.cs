/*
 * The tests run Host the way its command line would, capturing console output by redirecting
 * Console.Out, and then check the printed lines, PlayerPrefs, which objects are shown and which
 * textures they show. Host, GameObject.all, PlayerPrefs and Console are static and shared, which
 * is why test parallelization is disabled. Each Run begins a new run through Start. Tests then
 * call Load, Do, Tap or Frame directly to carry on from the state that run left, without resetting
 * prefs or statics.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test runs the host in example/ as its command line would, then reads what it printed and left.
public class JobTests
{
    /// <summary>
    /// SetOut redirects output for the whole process. Each call starts a new empty buffer, so
    /// earlier lines are not included.
    /// </summary>
    static StringWriter Capture()
    {
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        return output;
    }

    static string Run(params string[] args)
    {
        StringWriter output = Capture();
        // An unknown word makes Main return 1, which fails the test here.
        Assert.Equal(0, Host.Main(args));
        return output.ToString();
    }

    static bool Shown(string name)
    {
        // This searches hidden objects too, unlike GameObject.Find, and throws if no object has
        // the name.
        return GameObject.all.Find(g => g.name == name).active;
    }

    static string Texture(string name)
    {
        // Only active objects are found, so a hidden button cannot be read.
        return ((GUITexture)GameObject.Find(name).GetComponent(typeof(GUITexture))).texture.name;
    }

    static string[] Args(bool android, params string[] words)
    {
        return android ? new[] { "--android" }.Concat(words).ToArray() : words;
    }

    static int Count(string output, string line)
    {
        // This counts lines, not occurrences: a line mentioning the text twice counts once.
        return output.Split('\n').Count(l => l.Contains(line));
    }

    [Fact]
    public void MenuLoadSeedsTheFirstRunStartsMusicAndAsksOneAdThenKeepsWhatIsSaved()
    {
        string output = Run();
        Assert.Equal(4, PlayerPrefs.GetInt("playerteam"));
        Assert.Equal(1, PlayerPrefs.GetInt("oppentsteam"));
        Assert.Equal(1, PlayerPrefs.GetInt("sound"));
        Assert.Equal(1, PlayerPrefs.GetInt("Music"));
        Assert.Contains("sound: music plays on GameObject", output);
        Assert.Equal(1, Count(output, "sound: swipe"));
        Assert.Equal(1, Count(output, "ad asked for by airpush"));
        output = Run("playerteam=7", "sound=1");
        Assert.Equal(7, PlayerPrefs.GetInt("playerteam"));
        Assert.DoesNotContain("music", output);
    }

    [Fact]
    public void PlayHidesTheMenuAndShowsTeamSelectionThenTheMenuIsBlocked()
    {
        string output = Run("Play", "Credit");
        Assert.Equal(3, Count(output, "_selector"));
        Assert.Contains("ad asked for by startaps", output);
        Assert.False(Shown("GameObject"));
        Assert.True(Shown("selection_team"));
        Assert.False(Shown("credit_window"));
        Assert.Equal(0, PlayerPrefs.GetInt("is_tounament_match"));
    }

    [Fact]
    public void TournamentLoadsItsScene()
    {
        string output = Run("Tournament");
        Assert.Equal(3, Count(output, "_selector"));
        Assert.Equal(2, Count(output, "ad asked for by airpush"));
        Assert.Equal("tournament", Application.loadedLevelName);
        Assert.Equal(2, PlayerPrefs.GetInt("is_tounament_match"));
    }

    [Fact]
    public void SettingShowsItsWindow()
    {
        string output = Run("Setting");
        Assert.Equal(3, Count(output, "_selector"));
        Assert.Contains("ad asked for by startaps", output);
        Assert.True(Shown("setting_window"));
        Assert.True(Shown("GameObject"));
    }

    [Fact]
    public void ChildWindowBlocksTheMenuUntilClosed()
    {
        Run("Helps", "Credit");
        Assert.True(Shown("help_window"));
        Assert.False(Shown("credit_window"));
        string output = Run("Credit", "Play", "close", "Play");
        Assert.Equal(1, Count(output, "ad asked for by startaps"));
        Assert.False(Shown("credit_window"));
        Assert.True(Shown("selection_team"));
    }

    [Fact]
    public void MoreGamesAlternatesBetweenTheAppWallAndItsScene()
    {
        Assert.Contains("load: moregames", Run("MoreGames"));
        Host.Load("selectyourteam");
        StringWriter output = Capture();
        Host.Do("MoreGames");
        Assert.Contains("url: http://ad.leadboltads.net/show_app_wall", output.ToString());
        Host.Do("MoreGames");
        Assert.Equal("moregames", Application.loadedLevelName);
    }

    [Fact]
    public void AdsFreeAndRateUsOpenTheirStorePages()
    {
        string output = Run("AdsFree", "rateus");
        Assert.Contains("url: https://play.google.com/store/apps/details?id=com.example.football.adsfree", output);
        Assert.Contains("url: https://play.google.com/store/apps/details?id=com.example.football.free", output);
    }

    [Fact]
    public void BackKeyQuitsThePhoneMenuButNotWithAWindowOpen()
    {
        Assert.Contains("quit", Run("--android", "esc"));
        Assert.DoesNotContain("quit", Run("--android", "Credit", "esc"));
        Assert.DoesNotContain("quit", Run("esc"));
    }

    [Fact]
    public void ButtonsHighlightAndClickOnlyWithSoundAndIgnoreATouchReleasedOutside()
    {
        // Each scene is paired with a button built there.
        foreach ((string scene, string button) in new[] { ("selectyourteam", "MoreGames"), ("Play match", "Replay"),
            ("tournament", "back_select_team") })
        {
            foreach (int sound in new[] { 1, 0 })
            {
                Run("sound=" + sound);
                Host.Load(scene);
                StringWriter output = Capture();
                // OnMouseEnter is sent with RequireReceiver, so a button script without that
                // handler prints an error line.
                GameObject.Find(button).SendMessage("OnMouseEnter");
                Assert.Equal(button + "_down", Texture(button));
                Assert.Equal(sound == 1, output.ToString().Contains("sound: click on " + button));
                GameObject.Find(button).SendMessage("OnMouseExit");
                Assert.Equal(button + "_up", Texture(button));
            }
            Run("--android");
            Host.Load(scene);
            Rect inset = ((GUITexture)GameObject.Find(button).GetComponent(typeof(GUITexture))).pixelInset;
            // The touch begins inside the button: x is 1 pixel right of its left edge, and y is 1.
            Host.Frame(new Touch { phase = TouchPhase.Began, position = new Vector2(inset.x + 1, 1) });
            Assert.Equal(button + "_down", Texture(button));
            StringWriter acted = Capture();
            // A touch ending outside the button, at (-1, -1), should restore the up texture and
            // print nothing at all: no click, no load and no URL.
            Host.Frame(new Touch { phase = TouchPhase.Ended, position = new Vector2(-1, -1) });
            Assert.Equal(button + "_up", Texture(button));
            Assert.Equal("", acted.ToString());
        }
    }

    [Fact]
    public void LevelCompleteButtonsLoadTheirSceneAndResume()
    {
        foreach ((string button, string scene) in new[] { ("Mainmenu", "selectyourteam"), ("Replay", "Play match"),
            ("Next_half", "Play match") })
        {
            Run();
            Host.Load("Play match");
            // A timeScale of 0 stands for a paused match. The button is expected to set it back to
            // 1.
            Time.timeScale = 0;
            Host.Do(button);
            Assert.Equal(scene, Application.loadedLevelName);
            Assert.Equal(1, Time.timeScale);
        }
    }

    [Fact]
    public void FlagPickerOpensOnTheTeamAndWrapsBothWays()
    {
        Run("playerteam=9", "Tournament");
        Assert.Equal("flag9", Texture("player_flag"));
        foreach ((string arrow, int flag) in new[] { ("arrow_next", 0), ("arrow_back", 9), ("arrow_back", 8) })
        {
            Host.Do(arrow);
            Assert.Equal(flag, PlayerPrefs.GetInt("player_tournament"));
            Assert.Equal("flag" + flag, Texture("player_flag"));
        }
    }

    [Fact]
    public void TournamentPlayAndBackShowLoadingAndLeave()
    {
        Run("Tournament");
        // Tap is used instead of Do, so the requested scene stays pending in levelToLoad where it
        // can be checked.
        Host.Tap("play_select_team");
        Assert.True(Shown("loading"));
        Assert.Equal("Play match", Application.levelToLoad);
        Run("Tournament");
        Host.Tap("back_select_team");
        Assert.False(menubtns.is_child_window_show);
        Assert.Equal("selectyourteam", Application.levelToLoad);
    }

    [Fact]
    public void PhoneBackKeyOnTheTournamentScreenReturnsToTheMenu()
    {
        Run("--android", "Tournament", "esc");
        Assert.Equal("selectyourteam", Application.loadedLevelName);
    }

    [Fact]
    public void MatchWithShowsTheOpponentOfEachStage()
    {
        string[] stages = { "group1", "group2", "semifinal", "final" };
        for (int status = 0; status < 4; status++)
        {
            Run("player_tournament=3", "status_tounament=" + status, "oponent_tournament_group1=1",
                "oponent_tournament_group2=2", "oponent_tournament_semifinal=5", "oponent_tournament_final=6");
            Host.Load("Play match");
            int opponent = new[] { 1, 2, 5, 6 }[status];
            Assert.Equal("flag3", Texture("player_flag"));
            Assert.Equal("flag" + opponent, Texture("opponent_flag"));
            Assert.Equal(stages[status], Texture("match_status"));
            Assert.Equal(3, PlayerPrefs.GetInt("playerteam"));
            Assert.Equal(opponent, PlayerPrefs.GetInt("oppentsteam"));
        }
    }

    [Fact]
    public void SpeakerTapTogglesOnceOnDesktopAndPhone()
    {
        foreach (bool android in new[] { false, true })
        {
            Run(Args(android, "Sound=y"));
            Assert.Equal("sound_on", Texture("speaker"));
            string output = Run(Args(android, "speaker"));
            Assert.Equal("y", PlayerPrefs.GetString("Sound"));
            Assert.Equal(1, PlayerPrefs.GetInt("Music"));
            Assert.Equal("sound_on", Texture("speaker"));
            Assert.DoesNotContain("sound: click on speaker", output);
            output = Run(Args(android, "speaker", "speaker"));
            Assert.Equal("n", PlayerPrefs.GetString("Sound"));
            Assert.Equal(0, PlayerPrefs.GetInt("Music"));
            Assert.Equal("sound_off", Texture("speaker"));
            Assert.Contains("sound: click on speaker", output);
        }
    }
}
