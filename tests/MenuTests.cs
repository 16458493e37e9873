// Jobs 11-19 (records, statistics, settings, sound and music, pause, prompt, autoplay, tutorial,
// exit) through the example's scene, driven by typed commands, plus the rules they rest on.
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Every test starts from Play.Launch or Play.Relaunch, so it gets its own PlayerPrefs file and a
/// fresh scene. It then drives the game with typed commands and checks both the printed screen text
/// and live objects and saved prefs. Play turns off xunit's parallel runs, and these static helpers
/// depend on that because they all read the one GameManager.Instance.
/// </summary>
public class MenuTests
{
    static GameManager Gm => GameManager.Instance;
    /// <summary>
    /// The runner state is a bare integer. Tests compare it with the raw values 0, 1, 2, 4 and 10
    /// exactly as the game reports them.
    /// </summary>
    static int State => Gm.getRunnerState();
    /// <summary>
    /// Label, Sprite and Outlined find the scene object by its GameObject name and read one
    /// component from it, with no check that the component exists.
    /// </summary>
    static Text Label(string name) => Play.Find(name).GetComponent<Text>();
    static string Sprite(string button) => Play.Find(button).GetComponent<Image>().sprite.name;
    static bool Outlined(string name) => Play.Find(name).GetComponent<Outline>().enabled;
    static string Sounds(string screen)
    {
        // 7 is the length of "sounds:", so the slice starts just past the marker.
        string rest = screen.Substring(screen.IndexOf("sounds:") + 7);
        return rest.Substring(0, rest.IndexOf('\n')).Trim();
    }

    /// <summary>
    /// Shared ending: 118 frames of running, then a jump; waits up to 600 frames for state 4, then
    /// 30 more frames so the end screen has time to show. Returns that screen.
    /// </summary>
    static string EndedJump()
    {
        Play.Jump(118);
        Assert.NotNull(Play.Until(() => State == 4));
        return Play.Do("frames 30");
    }

    [Fact]
    public void Job11_RecordsScreen_ShowsHallOfFameAndReturnsToEndScreen()
    {
        Play.Launch();
        string ended = EndedJump();
        Assert.Contains("panels in: end screen", ended);
        Assert.Contains("RecordScore0: 0 |", ended);

        string open = Play.Do("click Records", "frames 10");
        Assert.Contains("panels in: records", open);
        Assert.Contains("RecordName0: Longest Jump | RecordScore0: " + Play.Pref("Longest Jump") + " |", open);
        Assert.Contains("RecordName2: Perfect Jumps | RecordScore2: 1 |", open);
        Assert.Contains("RecordName5: Max jumpper count in one game | RecordScore5: 0 |", open);
        Assert.True(Play.Pref("Longest Jump") > 30);

        // Closing returns to the end screen because it was the panel in place before Records
        // opened.
        Assert.Contains("panels in: end screen", Play.Do("click RecordsClose", "frames 10"));
    }

    [Fact]
    public void Records_ClosingBeforeTheEnd_LeavesEndScreenOut_AndRunnerWaitsWhileOpen()
    {
        Play.Launch();
        // Two clicks in a row still leave the panel in, so the button opens Records rather than
        // toggling it.
        Assert.Contains("panels in: records", Play.Do("click Records", "click Records", "frames 5"));
        // While Records is open, 30 frames of holding d leave the runner at state 0 on its start
        // spot.
        string held = Play.Do("hold d 30");
        Assert.Equal(0, State);
        Assert.Contains("torso (0.0, -2.0)", held);
        Assert.Contains("panels in: none", Play.Do("click RecordsClose", "frames 5"));
        Play.Do("hold d 30");
        Assert.Equal(1, State);
    }

    [Fact]
    public void Job12_Statistics_KeptAcrossLaunches()
    {
        Play.Launch();
        EndedJump();
        Play.Do("click NewJumper");
        // Read before relaunching so the new launch can be compared with what was saved.
        int best = Play.Pref("Longest Jump");

        // Relaunch reuses the same PLAYERPREFS_FILE and does not force FirstTime, so every value
        // below comes from the earlier launch's saved prefs.
        Play.Relaunch();
        string start = Play.Do("frames 1");
        Assert.Contains("atb: " + best + " |", start);
        // Today's best starts at 0 on each launch even though the all-time best carries over.
        Assert.Contains("tbs: 0 |", start);
        Assert.Contains("RecordScore2: 1 |", start);
        // The single New Jumper click of the earlier launch is kept as a max count of 1.
        Assert.Contains("RecordScore5: 1 |", start);
        EndedJump();
        // The second perfect jump adds to the count saved across launches. Auto Jumps stays 0
        // because autoplay was never used.
        Assert.Equal(2, Play.Pref("Perfect Jumps"));
        Assert.Equal(0, Play.Pref("Auto Jumps"));
    }

    [Fact]
    public void Statistics_BestsOnlyRise_TodaysBestIsNotSaved_FoulWritesNoRecord()
    {
        Play.Launch();
        EndedJump();
        // Two clicks in one game raise the saved max jumper count to 2.
        Play.Do("click NewJumper", "click NewJumper");
        int best = Play.Pref("Longest Jump");
        Assert.Equal(2, Play.Pref("Max jumpper count in one game"));

        Play.Relaunch();
        Play.Jump(104);
        Assert.NotNull(Play.Until(() => State == 4));
        string shorter = Play.Do("click NewJumper");
        int today = int.Parse(Label("tbs").text);
        Assert.InRange(today, 1, best - 1);
        Assert.Contains("atb: " + best + " |", shorter);
        Assert.Equal(best, Play.Pref("Longest Jump"));
        // One click in this launch does not lower the saved max of 2.
        Assert.Equal(2, Play.Pref("Max jumpper count in one game"));

        // 130 frames of running with no jump, then 200 idle frames, end at state 10. After New
        // Jumper, Fouls is 1 while tbs and Longest Jump stay unchanged.
        Play.Do("hold d 130", "frames 200");
        Assert.Equal(10, State);
        Play.Do("click NewJumper");
        Assert.Equal(1, Play.Pref("Fouls"));
        Assert.Equal(today.ToString(), Label("tbs").text);
        Assert.Equal(best, Play.Pref("Longest Jump"));
    }

    [Fact]
    public void Job13_SettingsPanel_SlidesAndSpins_ClosingWhileRunningStops()
    {
        Play.Launch();
        Transform panel = Play.Find("SettingsPanel").transform, icon = Play.Find("SettingsImage").transform;
        Assert.Contains("settings", Play.Do("click Settings", "frames 10"));
        // The panel sits at y 500 when open and at 900 when closed. The icon's Animator gets CW on
        // opening and CCW on closing.
        Assert.Equal(500, panel.position.y);
        Assert.NotEqual(0, icon.localEulerAngles.z);
        Assert.True(icon.GetComponent<Animator>().GetBool("CW"));

        Vector3 spun = icon.localEulerAngles;
        Assert.DoesNotContain("settings", Play.Do("click Settings", "frames 10"));
        Assert.Equal(900, panel.position.y);
        Assert.NotEqual(spun, icon.localEulerAngles);
        Assert.True(icon.GetComponent<Animator>().GetBool("CCW"));

        // Opening Settings while running leaves state 1, and closing it sets the runner back to
        // state 0.
        Play.Do("hold d 20", "click Settings");
        Assert.Equal(1, State);
        Play.Do("click Settings");
        Assert.Equal(0, State);
    }

    [Fact]
    public void Job14_SoundAndMusicSwitches_SavedAndAppliedAtNextLaunch()
    {
        Play.Launch();
        Assert.Equal("Audio on", Sprite("Audio"));
        Assert.Contains("sounds: Run", Play.Do("hold d 20"));
        // Both switches off: "Run" leaves the sounds line, MainTheme stops, and SoundOff and
        // MusicOff are saved as 1.
        string off = Play.Do("click Audio", "click Music");
        Assert.DoesNotContain("Run", Sounds(off));
        Assert.Contains("music: MainTheme stopped", off);
        Assert.Equal(("Audio off", "Music off"), (Sprite("Audio"), Sprite("Music")));
        Assert.Equal((1, 1), (Play.Pref("SoundOff"), Play.Pref("MusicOff")));

        // After relaunch the saved switches set both sprites and keep the run silent from its
        // first frame.
        Play.Relaunch();
        Assert.Equal(("Audio off", "Music off"), (Sprite("Audio"), Sprite("Music")));
        string run = Play.Do("hold d 20");
        Assert.Equal(1, State);
        Assert.Contains("music: MainTheme stopped", run);
        Assert.DoesNotContain("Run", Sounds(run));

        string on = Play.Do("click Audio", "click Music");
        Assert.Contains("music: MainTheme playing", on);
        Assert.Equal(("Audio on", "Music on"), (Sprite("Audio"), Sprite("Music")));
        // Turning both back on writes 0 to each pref.
        Assert.Equal((0, 0), (Play.Pref("SoundOff"), Play.Pref("MusicOff")));
    }

    [Fact]
    public void Sound_OffKeepsJumpSilentButCounted_MusicOffStaysOffThroughPause()
    {
        Play.Launch();
        // Music and sound go off, then a pause and resume, which must not restart the stopped
        // MainTheme.
        Play.Do("click Music", "click Audio", "click Pause", "click Pause");
        string jump = Play.Jump(102);
        Assert.Equal(2, State);
        Assert.Contains("music: MainTheme stopped", jump);
        Assert.Equal("", Sounds(jump));
        // Silent as it is, the jump still reaches state 2 and counts in Jumps.
        Assert.Equal(1, Play.Pref("Jumps"));
    }

    [Fact]
    public void Job15_Pause_StopsWorldAndMusic_AgainResumes()
    {
        Play.Launch();
        Play.Do("hold d 20");
        float x = Gm.GetTorso().position.x;
        // While paused, timeScale is 0, so 30 frames of held d leave the torso's x unchanged.
        string paused = Play.Do("click Pause", "hold d 30");
        Assert.Equal(0, Time.timeScale);
        Assert.Contains("music: MainTheme stopped", paused);
        Assert.Equal(x, Gm.GetTorso().position.x);

        // A second Pause click resumes time and music, and the torso moves on.
        string resumed = Play.Do("click Pause", "hold d 10");
        Assert.Equal(1, Time.timeScale);
        Assert.Contains("music: MainTheme playing", resumed);
        Assert.True(Gm.GetTorso().position.x > x);
    }

    [Fact]
    public void Job16_QuitAndRestartPrompt_YesQuitsOrReloads_NoHides()
    {
        Play.Launch();
        // The quit prompt also stops time. NO hides it and restores timeScale 1 with
        // PauseManager.paused false.
        string quit = Play.Do("click Quit");
        Assert.Contains("QRT: QUIT?", quit);
        Assert.Contains("prompt", quit);
        Assert.Equal(0, Time.timeScale);
        Assert.DoesNotContain("prompt", Play.Do("click NO"));
        Assert.Equal((1f, false), (Time.timeScale, PauseManager.paused));

        Play.Do("hold d 20");
        Assert.Contains("QRT: Restart?", Play.Do("click Restart"));
        // YES on Restart reloads the scene to runner state 0 at the start spot and unpauses.
        string reloaded = Play.Do("click YES");
        Assert.Contains("runner state 0 | torso (0.0, -2.0)", reloaded);
        Assert.DoesNotContain("prompt", reloaded);
        Assert.Equal((1f, false), (Time.timeScale, PauseManager.paused));

        // YES on the quit prompt sets Application.QuitRequested.
        Play.Do("click Quit", "click YES");
        Assert.True(Application.QuitRequested);
    }

    [Fact]
    public void Prompt_EscapeOpensQuitOnlyOnAndroid()
    {
        Play.Launch();
        try
        {
            Assert.DoesNotContain("prompt", Play.Do("press escape", "frames 2"));
            string android = Play.Do("platform Android", "press escape", "frames 2");
            Assert.Contains("prompt", android);
            Assert.Contains("QRT: QUIT?", android);
        }
        finally
        {
            Application.platform = RuntimePlatform.LinuxPlayer;
        }
    }

    [Fact]
    public void Job17_Autoplay_RunsJumpsAndEndsAfterHalfTheRest()
    {
        Play.Launch();
        // AutoPlay starts the run with no key held; within 20 frames the runner is at state 1 and
        // past x 1.
        Play.Do("click AutoPlay", "frames 20");
        Assert.Equal(1, State);
        Assert.True(Gm.GetTorso().position.x > 1);
        Assert.NotNull(Play.Until(() => State >= 2));
        Assert.Equal(1, Play.Pref("Auto Jumps"));

        // rest counts consecutive frames with x velocity below 1 and goes back to 0 on any faster
        // frame. When state 4 arrives it holds the length of the final slow stretch, which must be
        // 70 to 80 frames. The loop stops after 1000 frames.
        int rest = 0;
        for (int i = 0; i < 1000 && State != 4; i++)
        {
            Play.Do("frames 1");
            rest = Gm.GetTorso().velocity.x < 1 ? rest + 1 : 0;
        }
        Assert.Equal(4, State);
        Assert.InRange(rest, 70, 80);
        // Unlike EndedJump, an autoplay ending brings in no end-screen panel.
        Assert.Contains("panels in: none", Play.Do("frames 30"));
    }

    [Fact]
    public void Job18_Tutorial_StepsFollowPlay_BoostEndsIt_NextJumperClosesIt()
    {
        // firstTime leaves FirstTime unset, so the tutorial runs.
        Play.Launch(firstTime: true);
        Tutorial tutorial = Object.FindObjectOfType<Tutorial>();
        // Program.Run is called directly because Play.Do asserts a null result, while here the
        // error text is expected: Records has no button during the tutorial.
        Assert.Equal("no button Records", Program.Run("click Records"));
        Assert.True(Play.Find("Laser"));

        // Each finished step turns its label to tutorial.right and moves the outline on to the
        // next step.
        Play.Do("hold d 104");
        Assert.Equal(tutorial.right, Label("Tut0").color);
        Assert.True(Outlined("Tut1") && !Outlined("Tut0"));
        // The jump is followed by 300 frames so step 1 can finish before New Jumper.
        Play.Do("press space", "frames 300");
        Assert.Equal(tutorial.right, Label("Tut1").color);
        Assert.True(Outlined("Tut2") && tutorial.image3.enabled);
        Play.Do("click NewJumper");
        Assert.Equal(tutorial.right, Label("Tut2").color);
        Assert.True(Outlined("Tut3"));

        Play.Jump(104);
        // Waits up to 200 frames for step 3 to turn right after the second jump.
        Assert.NotNull(Play.Until(() => Label("Tut3").color == tutorial.right, 200));
        Assert.True(Outlined("Tut4") && tutorial.image5.GetComponent<boostIconAnimation>().enabled);
        // Presses space every 4 frames, at most 60 times, until the boost step turns right.
        for (int i = 0; i < 60 && Label("Tut4").color != tutorial.right; i++)
            Play.Do("press space", "frames 4");
        Assert.Equal(tutorial.right, Label("Tut4").color);
        // After 60 frames the Tutorial panel is below y -700 but is still listed as in.
        Play.Do("frames 60");
        Assert.True(Play.Find("Tutorial").transform.position.y < -700);
        Assert.Contains("panels in: tutorial", Play.Do("frames 1"));

        string closed = Play.Do("click NewJumper", "frames 1");
        Assert.DoesNotContain("tutorial", closed);
        Assert.False(Gm.isTutorial);
        Assert.False(Play.Find("Laser"));
        Assert.Contains("panels in: records", Play.Do("click Records", "frames 1"));
    }

    [Fact]
    public void Tutorial_FoulShowsFoulText_NewJumperComesAfterTwoSeconds()
    {
        Play.Launch(firstTime: true);
        Tutorial tutorial = Object.FindObjectOfType<Tutorial>();
        Play.Do("hold d 120");
        // Keeps holding d one frame at a time until the game flags a foul.
        while (!Gm._foul)
            Play.Do("hold d 1");
        string foul = Play.Do("frames 1");
        // On a foul, the Tut5 text replaces the Tut2 line and step 1 turns tutorial.wrong.
        Assert.Contains("Tut5: Foul! Try again", foul);
        Assert.DoesNotContain("Tut2:", foul);
        Assert.Equal(tutorial.wrong, Label("Tut1").color);

        Assert.Equal(10, State);
        // State 10 holds through 95 frames, and within 6 more the runner is reset with no click.
        Play.Do("frames 95");
        Assert.Equal(10, State);
        string next = Play.Do("frames 6");
        Assert.Contains("runner state 0 | torso (0.0, -2.0)", next);
        Assert.Contains("PlayerCount: 1 |", next);
        Assert.DoesNotContain("Tut5:", next);
        // After the reset, the tutorial goes back to step 0 with Tut2 not yet done.
        Assert.Contains("Tut2: Press New Jumper", next);
        Assert.True(Outlined("Tut0"));
        Assert.NotEqual(tutorial.right, Label("Tut2").color);
    }

    [Fact]
    public void Tutorial_StepsOnlyAdvance_NoStepForEarlyNextJumper_NoFoulTextAfterJump()
    {
        Play.Launch(firstTime: true);
        Tutorial tutorial = Object.FindObjectOfType<Tutorial>();
        // New Jumper before any jump completes no step, and the outline stays on Tut0.
        Play.Do("click NewJumper");
        Assert.NotEqual(tutorial.right, Label("Tut2").color);
        Assert.True(Outlined("Tut0"));

        Play.Jump(104);
        // Only after a jump does New Jumper turn Tut2 right.
        Play.Do("frames 300", "click NewJumper");
        Assert.Equal(tutorial.right, Label("Tut2").color);
        // An over-long run after the jump step shows no foul text, leaves step 1 right and keeps
        // the outline on Tut3.
        Play.Do("hold d 140", "frames 120");
        string foul = Program.Screen();
        Assert.DoesNotContain("Tut5:", foul);
        Assert.Contains("Tut2: Press New Jumper", foul);
        Assert.Equal(tutorial.right, Label("Tut1").color);
        Assert.True(Outlined("Tut3"));
        Assert.Contains("PlayerCount: 3 |", foul);
    }

    [Fact]
    public void Job19_Exit_TutorialLevel_Restart()
    {
        Play.Launch();
        // The Tutorial button, pressed mid-run, loads level 1 with the runner reset.
        Play.Do("hold d 20", "click TutorialButton");
        Assert.Equal(1, Application.loadedLevel);
        Assert.Contains("runner state 0 | torso (0.0, -2.0)", Program.Screen());

        Play.Do("hold d 20", "click Restart");
        // Restart with YES reloads the same level 1, not level 0.
        Assert.Contains("runner state 0 | torso (0.0, -2.0)", Play.Do("click YES"));
        Assert.Equal(1, Application.loadedLevel);

        // Exit on the tutorial level requests quit.
        Play.Do("click Exit");
        Assert.True(Application.QuitRequested);
    }
}
