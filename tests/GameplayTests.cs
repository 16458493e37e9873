// Jobs 1-10 of the game scene (launch, run, jump, foul, boost, dead bounce, sand bounce, bird boost,
// end of jump, next jumper) and the rules they rest on, played through typed commands.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameplayTests
{
    static GameManager Gm => GameManager.Instance;
    static Rigidbody2D Torso => Gm.GetTorso();

    /// <summary>
    /// A torso counts as limp when it has no parent and is not kinematic, so the physics step moves
    /// it freely. The tests use this to tell a thrown or fouled body from one still held.
    /// </summary>
    static bool Limp(Rigidbody2D torso) => torso.transform.parent == null && !torso.isKinematic;

    // ---- 1 Launch ----

    [Fact]
    public void Job1_Launch_TutorialOnTheFirstLaunchOnlyAndTheThemePlays()
    {
        Play.Launch(firstTime: true);
        string screen = Play.Do();
        Assert.Contains("panels in: tutorial", screen);
        Assert.Contains("music: MainTheme playing", screen);
        Assert.Equal(1, Play.Pref("FirstTime"));

        // The second launch must show no tutorial panel, which rests on the FirstTime value of 1
        // stored by the first launch. The music and sound buttons are expected to start on their
        // "on" sprites.
        Play.Relaunch();
        screen = Play.Do();
        Assert.Contains("panels in: none", screen);
        Assert.Contains("music: MainTheme playing", screen);
        Assert.Equal("Music on", Play.Find("Music").GetComponent<Image>().sprite.name);
        Assert.Equal("Audio on", Play.Find("Audio").GetComponent<Image>().sprite.name);
    }

    // ---- 2 Run ----

    [Fact]
    public void Job2_Run_HoldingAKeyRunsFillsTheMeterThatThenDrains()
    {
        Play.Launch();
        Transform meter = Play.Find("PowerMeter").transform, mask = Play.Find("MeterMask").transform;
        // This is the mask's x position before any running, the baseline against which the fill is
        // measured.
        float emptyMask = mask.position.x;

        string screen = Play.Do("hold d 40");
        Assert.Contains("runner state 1", screen);
        Assert.Contains("sounds: Run", screen);
        Assert.True(Play.Find("Runner").transform.position.x > 5);
        Assert.True(Torso.position.x > 5);
        float scale = meter.localScale.x, fill = mask.position.x;
        // After 40 held frames, the meter's x scale must be above 1.3 and the mask must sit more
        // than 100 units right of its start. The failure message prints both values.
        Assert.True(scale > 1.3f && fill > emptyMask + 100, scale + " " + fill);

        // With no key held for 10 frames, both values must fall below those just read, while the
        // runner stays in state 1.
        Play.Do("frames 10");
        Assert.True(meter.localScale.x < scale && mask.position.x < fill);
        Assert.Contains("runner state 1", Play.Do());
    }

    // ---- 3 Jump ----

    /// <summary>Holds to the given tier and jumps; the head's impulse minus the run speed, per tier.</summary>
    static (string screen, float padBoost) JumpOff(int runFrames)
    {
        Rigidbody2D runner = Play.Find("Runner").GetComponent<Rigidbody2D>();
        Rigidbody2D head = Play.Find("Head").GetComponent<Rigidbody2D>();
        string screen = Play.Jump(runFrames);
        // Head momentum minus the runner's x speed, divided by jumpForce.x, recovers the tier
        // multiplier. For example, with jumpForce.x 10, a run speed of 8 and head momentum 22, the
        // result is (22 - 8) / 10 = 1.4.
        return (screen, (head.velocity.x * head.mass - runner.velocity.x) / Gm.jumpForce.x);
    }

    [Fact]
    public void Job3_Jump_OffTheBoardLaunchesTheBodyAndTheFoulBroadcastRestoresHinges()
    {
        Play.Launch();
        HingeJoint2D[] hinges = Play.Find("Runner").GetComponentsInChildren<limb>().Select(l => l.GetComponent<HingeJoint2D>()).ToArray();
        Assert.All(hinges, h => Assert.False(h.enabled, h.name));

        // A 104-frame run is the plain tier. It expects a boost of exactly 1 and counts the jump
        // under Jumps.
        var (screen, padBoost) = JumpOff(104);
        Assert.Contains("runner state 2", screen);
        Assert.Contains("sounds: Jump", screen);
        Assert.Equal(1, Play.Pref("Jumps"));
        Assert.Equal(1f, padBoost, 2);
        Assert.True(Limp(Torso) && Torso.velocity.y > 20);
        Assert.All(hinges, h => Assert.True(h.enabled, h.name));

        screen = Play.Do("frames 30");
        Assert.Contains("runner state 2", screen);
        // The displayed distance is the rounded straight-line distance from the torso to Pad3,
        // shown the same in both fields.
        string distance = Mathf.Round(Vector3.Distance(Torso.transform.position, Play.Find("Pad3").transform.position)).ToString();
        Assert.Contains("Distance: " + distance + " | Distance2: " + distance + " |", screen);
        Assert.NotEqual("0", distance);
    }

    [Theory]
    [InlineData(110, 1.2f, null, "Great Jumps")]
    [InlineData(118, 1.4f, "PerfectJump", "Perfect Jumps")]
    public void PadTier_GivesItsBoostSoundAndStatistic(int runFrames, float boost, string sound, string statistic)
    {
        Play.Launch();
        var (screen, padBoost) = JumpOff(runFrames);
        Assert.Contains("runner state 2", screen);
        Assert.Equal(boost, padBoost, 2);
        // When the sound is null, TrimEnd drops the space after "sounds:", so the music line must
        // carry no sound at all.
        Assert.Equal(("music: MainTheme playing | sounds: " + sound).TrimEnd(), screen.Split('\n').First(l => l.StartsWith("music:")).TrimEnd());
        // Only the tier with a sound counts its statistic: the 1.2 tier leaves Great Jumps at 0.
        // Neither tier here adds to Jumps, which the 1.0 tier raised in Job3.
        Assert.Equal(sound == null ? 0 : 1, Play.Pref(statistic));
        Assert.Equal(0, Play.Pref("Jumps"));
    }

    [Fact]
    public void Jump_SpacePressedBeforeTheBoardJumpsWhenTheFootReachesIt()
    {
        Play.Launch();
        // Space pressed after 50 held frames, short of the board, must not jump yet: the state
        // stays 1 and Jumps stays 0.
        string screen = Play.Do("hold d 50", "press space");
        Assert.Contains("runner state 1", screen);
        Assert.Equal(0, Play.Pref("Jumps"));

        // This checks the condition for up to 100 tries, holding d for one frame each. A null
        // screen is taken as the jump never happening.
        screen = Play.Until(() => Gm.getRunnerState() == 2, 100, "hold d 1");
        Assert.NotNull(screen);
        Assert.Contains("sounds: Jump", screen);
        Assert.Equal(1, Play.Pref("Jumps"));
    }

    // ---- 4 Foul ----

    [Fact]
    public void Job4_Foul_RunningIntoTheRefereeFoulsAndWritesNoRecord()
    {
        Play.Launch();
        // A head with a child, as the ginger's mullet, still changes its face.
        new GameObject("Mullet").transform.parent = Gm.getCurrentTorsoManager().Head.transform;
        // After 124 held frames, the foul must come within the next 20 frames.
        Play.Do("hold d 124");
        string screen = Play.Until(() => Gm._foul, 20);
        Assert.NotNull(screen);
        Assert.Contains("face sad", screen);
        Assert.Contains("Distance: Foul! | Distance2: Foul! |", screen);
        Assert.Contains("sounds: Foul", screen);
        Assert.Equal(1, Play.Pref("Fouls"));
        // Fouling short of x 50 shows the referee, not the line, stopped the run.
        Assert.True(Torso.position.x < 50, "fouled at " + Torso.position);
        Assert.True(Limp(Torso));

        // After a foul, space must not start a jump: 400 frames later the state is 10, no end
        // screen shows, and Jumps stays 0.
        screen = Play.Do("press space", "frames 400");
        Assert.Contains("runner state 10", screen);
        Assert.Contains("Distance: Foul! | Distance2: Foul! |", screen);
        Assert.Contains("panels in: none", screen);
        Assert.Equal(0, Play.Pref("Jumps"));
        screen = Play.Do("click NewJumper");
        // A fouled jump writes no best: tbs, atb and Longest Jump all stay 0.
        Assert.Contains("tbs: 0 | atb: 0 |", screen);
        Assert.Equal(0, Play.Pref("Longest Jump"));
        Assert.Equal(1, Play.Pref("Fouls"));
    }

    [Theory]
    [InlineData("sand")]
    [InlineData("x 50")]
    public void Foul_SandWhileRunningOrPassingX50StopsTheRunnerLimp(string cause)
    {
        Play.Launch();
        string screen;
        if (cause == "sand")
        {
            // A slow runner drops off the runway's end onto the sand before reaching the referee.
            Play.Do("hold d 115");
            screen = Play.Until(() => Gm._foul, 100);
            Assert.True(Torso.position.x < 47 && Torso.position.y < -4, "fouled at " + Torso.position);
        }
        else
        {
            // The referee stands aside, so nothing but the line at x 50 can foul the runner.
            Play.Find("Tuomari").transform.position = new Vector3(48, 40, 0);
            Play.Do("hold d 100");
            screen = Play.Until(() => Gm._foul, 100, "hold d 1");
            // The x 50 line must foul within the first unit past it, with the torso still above
            // sand height (y -4).
            Assert.True(Torso.position.x > 50 && Torso.position.x < 51 && Torso.position.y > -4, "fouled at " + Torso.position);
        }
        Assert.Contains("sounds: Foul", screen);
        Assert.Equal(1, Play.Pref("Fouls"));
        // State 10 is expected only one frame after the foul.
        screen = Play.Do("frames 1");
        Assert.Contains("runner state 10", screen);
        Assert.Contains("Distance: Foul! | Distance2: Foul! |", screen);
        Assert.True(Limp(Torso), "after the " + cause + " foul the torso is still carried by the runner");
    }

    // ---- 5 Boost ----

    [Fact]
    public void Job5_Boost_TwiceInOneJumpSwitchesOffTwoIcons()
    {
        Play.Launch();
        Play.Jump(118);
        // A boost 25 frames after a 118-frame jump must play its sound, show SpinEffect and switch
        // the third icon off.
        string screen = Play.Do("frames 25", "press space");
        Assert.Contains("sounds: Boost", screen);
        Assert.Equal(1, Play.Pref("Used Boosts"));
        Assert.True(Play.Find("SpinEffect").activeSelf);
        Assert.Contains("boost icons: on on off - -", screen);

        // Fifty-one frames later the second icon also reads off, and after a second boost all
        // three read off.
        screen = Play.Do("frames 51");
        Assert.Contains("boost icons: on off off - -", screen);
        screen = Play.Do("press space", "frames 51");
        Assert.Equal(2, Play.Pref("Used Boosts"));
        Assert.Contains("boost icons: off off off - -", screen);
    }

    [Fact]
    public void Boost_RefusedTooEarlyWhileSpinningAndWithoutAFreeSlot()
    {
        Play.Launch();
        Play.Jump(118);
        // A press 20 frames after take-off is too early and counts no boost.
        Play.Do("frames 20", "press space");
        Assert.Equal(0, Play.Pref("Used Boosts"));
        // At 25 frames the press is counted. The press 40 frames later leaves the count at 1.
        Play.Do("frames 5", "press space", "frames 40", "press space");
        Assert.Equal(1, Play.Pref("Used Boosts"));
        // Presses 50 frames after the first boost and 52 frames after that bring the count only to
        // 2, so at least one of them is refused.
        Play.Do("frames 10", "press space", "frames 52", "press space");
        Assert.Equal(2, Play.Pref("Used Boosts"));
    }

    /// <summary>
    /// States -3, -2 and -1 show zero, one and two slots. With no slot at all, the boost press
    /// counts nothing.
    /// </summary>
    [Theory]
    [InlineData(-3, "- - - - -", "- - - - -", 0)]
    [InlineData(-2, "on - - - -", "off - - - -", 1)]
    [InlineData(-1, "on on - - -", "on off - - -", 1)]
    public void BoostIcons_EachStateShowsItsSlotsAndSwitchesOffAUsedOne(int state, string icons, string afterBoost, int boosts)
    {
        Play.Launch();
        // No typed input reaches these states (the scene starts at 0, bonuses raise it).
        Gm.changeIconState(state);
        Assert.Contains("boost icons: " + icons + "\n", Play.Do());
        Play.Jump(118);
        string screen = Play.Do("frames 25", "press space", "frames 51");
        Assert.Contains("boost icons: " + afterBoost + "\n", screen);
        Assert.Equal(boosts, Play.Pref("Used Boosts"));
    }

    // ---- 6 Dead bounce ----

    [Fact]
    public void Job6_DeadBounce_GivesABoostBackWithASoulAndBreaksDeadJoints()
    {
        Play.Launch();
        Play.Jump(104);
        // The first jumper is left lying after 320 frames and replaced. The second, plain-tier
        // jumper is then expected to land on that body.
        Play.Do("frames 320", "click NewJumper");
        Assert.Equal(0, Play.Pref("Dead Bounces"));
        GameObject soul = Play.Find("BoostSoul");
        Play.Jump(104);

        string screen = Play.Until(() => soul.activeSelf, 200);
        Assert.NotNull(screen);
        Assert.Contains("DeadBounce", screen);
        Assert.True(Play.Pref("Dead Bounces") >= 1);
        // The freed slot is the third icon: the soul heads for its screen point.
        Vector3 icon = Play.Find("BoostIcon3").transform.position;
        BoostSoul flying = soul.GetComponent<BoostSoul>();
        // The soul's target is the icon's screen point as a fraction of the screen. For example,
        // an icon at x 300 on a 1200-wide screen gives 0.25.
        Assert.Equal(icon.x / Screen.width, flying.widht, 3);
        Assert.Equal(icon.y / Screen.height, flying.Height, 3);
        Assert.Contains("boost icons: on on off - -", screen);

        // Fifty-one frames later the soul is gone and the freed third slot reads on again.
        screen = Play.Do("frames 51");
        Assert.False(soul.activeSelf);
        Assert.Contains("boost icons: on on on - -", screen);
        Assert.True(Play.Pref("Joints Broken") >= 1);
        // At least one layer-13 body must be unparented with its hinge off. Job10 expects this
        // layer of the dead jumper's parts.
        Assert.Contains(Gm.allRigidBodiesInScene, rb => rb.gameObject.layer == 13 && rb.transform.parent == null && !rb.GetComponent<HingeJoint2D>().enabled);
    }

    // ---- 7 Sand bounce ----

    [Fact]
    public void Job7_SandBounce_LandingFastOnTheSandBounces()
    {
        Play.Launch();
        Play.Jump(118);
        // First the torso must reach sand height (y below -4), then a sand bounce must be counted
        // within 20 frames.
        Assert.NotNull(Play.Until(() => Torso.position.y < -4));
        Assert.Equal(0, Play.Pref("Sand Bounces"));
        string screen = Play.Until(() => Play.Pref("Sand Bounces") > 0, 20);
        Assert.NotNull(screen);
        Assert.Contains("SandBounce", screen);
        // At least one of the three SandFx objects must be active at exactly y -8.
        Assert.Contains(Enumerable.Range(0, 3).Select(i => Play.Find("SandFx" + i)), fx => fx.activeSelf && fx.transform.position.y == -8);
    }

    // ---- 8 Bird boost ----

    [Fact]
    public void Job8_BirdBoost_ABirdInThePathSpeedsTheBodyTo100()
    {
        Play.Launch();
        Play.Jump(118);
        // Birds fly below y 1. A player cannot place them, so the scene's bird is put where the
        // falling torso is next.
        Assert.NotNull(Play.Until(() => Torso.velocity.y < 0 && Torso.position.y < 0));
        GameObject bird = Play.Find("Bird");
        // This is the torso's position one physics step ahead. For example, at (30, -1) moving
        // (12, -5) with a step of 0.02, the bird goes to (30.24, -1.1).
        bird.transform.position = Torso.position + Torso.velocity * Time.fixedDeltaTime;
        string screen = Play.Do("frames 1");
        Assert.Contains("Bird", screen.Split('\n').First(l => l.StartsWith("music:")));
        Assert.Equal(1, Play.Pref("Bird Boosts"));
        // The x speed must be exactly 100, not merely close to it.
        Assert.Equal(100f, Torso.velocity.x);
        Assert.Contains(Enumerable.Range(0, 3).Select(i => Play.Find("Bomb" + i)), b => b.activeSelf);
    }

    // ---- 9 End of jump ----

    [Fact]
    public void Job9_EndOfJump_ThreeSecondsAtRestBringTheEndScreenAndBests()
    {
        Play.Launch();
        Play.Jump(118);
        // The wait starts once the torso's x speed drops below 1. After 140 more frames it is not
        // over, but 15 frames after that the end screen must show.
        Assert.NotNull(Play.Until(() => Torso.velocity.x < 1));
        string screen = Play.Do("frames 140");
        Assert.Contains("runner state 2", screen);
        Assert.Contains("panels in: none", screen);

        screen = Play.Do("frames 15");
        Assert.Contains("runner state 4", screen);
        Assert.Contains("panels in: end screen", screen);
        int distance = Play.Pref("Longest Jump");
        Assert.True(distance > 20, "longest " + distance);
        Assert.Contains("Distance: " + distance + " |", screen);
        // The new longest jump must also appear as both tbs and atb.
        Assert.Contains("tbs: " + distance + " | atb: " + distance + " |", screen);
    }

    // ---- 10 Next jumper ----

    [Fact]
    public void Job10_NextJumper_RecordsTheJumpKillsTheBodyAndCountsJumpers()
    {
        Play.Launch();
        Play.Jump(104);
        Play.Do("frames 320");
        Rigidbody2D old = Torso;
        // The parts are gathered before the click, since Torso points to the new jumper
        // afterwards.
        Rigidbody2D[] parts = Gm.getCurrentTorsoManager().BodyParts.Append(old).Append(Play.Find("Head").GetComponent<Rigidbody2D>()).ToArray();

        string screen = Play.Do("click NewJumper");
        Assert.Contains("runner state 0", screen);
        Assert.Contains("PlayerCount: 1 |", screen);
        Assert.Contains("Distance: 0 |", screen);
        Assert.Contains("panels in: none", screen);
        Assert.NotSame(old, Torso);
        Assert.True(Torso.position.x < 1, "new torso at " + Torso.position);
        Assert.Equal(1, Play.Pref("Max jumpper count in one game"));
        Assert.True(Play.Pref("Longest Jump") > 20);
        // Each old part must be on layer 13, renamed "Kuollut" and tinted with deadColor.
        Assert.All(parts, p => Assert.True(p.gameObject.layer == 13 && p.name == "Kuollut" && p.GetComponent<SpriteRenderer>().color == Gm.deadColor, p.name));
        Assert.Contains("runner state 1", Play.Do("hold d 10"));

        // No part of the last jumper stays on the runway: the new runner takes off from the board.
        Assert.All(parts, p => Assert.True(p.position.x > GameScene.RunwayEnd || p.position.y > 0, p.position.ToString()));
        // A 108-frame run must now take off, and it must not count a dead bounce.
        screen = Play.Jump(108);
        Assert.Contains("runner state 2", screen);
        Assert.Equal(0, Play.Pref("Dead Bounces"));
    }

    [Fact]
    public void NextJumper_EverySixthJumperAddsABoostSlot()
    {
        Play.Launch();
        GameObject bonus1 = Play.Find("Bonus1"), bonus2 = Play.Find("Bonus2");
        for (int jumper = 1; jumper <= 12; jumper++)
        {
            // A 135-frame hold fouls every jumper, which cycles jumpers quickly.
            Assert.Contains("runner state 10", Play.Do("hold d 135"));
            string screen = Play.Do("click NewJumper");
            Assert.Contains("PlayerCount: " + jumper + " |", screen);
            // Bonus1 shows from the sixth jumper and Bonus2 from the twelfth.
            Assert.Equal(jumper >= 6, bonus1.activeSelf);
            Assert.Equal(jumper >= 12, bonus2.activeSelf);
            if (jumper == 6 || jumper == 12)
                Assert.True(Play.Find("BoostIcon6").activeSelf);
            screen = Play.Do("frames 55");
            // After 55 frames, the line shows two slots on before jumper 6, four from 6, and five
            // from 12.
            Assert.Contains(jumper < 6 ? "boost icons: on on off - -" : jumper < 12 ? "boost icons: on on on on -" : "boost icons: on on on on on", screen);
        }
        Assert.Equal(12, Play.Pref("Max jumpper count in one game"));
    }

    [Fact]
    public void NextJumper_WaitsUntilTheJumperClearsTheBoardAndTheSpinEnds()
    {
        Play.Launch();
        Play.Jump(104);
        // NewJumper clicked right after take-off is ignored: the state stays 2 and the count stays
        // 0.
        string screen = Play.Do("click NewJumper");
        Assert.Contains("runner state 2", screen);
        Assert.Contains("PlayerCount: 0 |", screen);

        // A click during the boost spin, past x 46, is ignored at first. Fifty-five frames later
        // the new jumper is in place, with state 0 and count 1.
        screen = Play.Do("frames 25", "press space", "click NewJumper");
        Assert.True(Torso.position.x > 46);
        Assert.Contains("runner state 2", screen);
        screen = Play.Do("frames 55");
        Assert.Contains("runner state 0", screen);
        Assert.Contains("PlayerCount: 1 |", screen);
    }
}
