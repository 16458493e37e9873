// Jobs 20-25: followers and scenery, world pieces, random effects, effect samples, GA_User, MD5.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xft;
using Xunit;

/// <summary>
/// Tests read the positions, texture offsets, lights and colliders of named scene objects after
/// typed commands. Several record a value every frame and then assert over the whole series.
/// </summary>
public class WorldTests
{
    static GameObject Obj(string name) => Play.Find(name);
    static Vector3 Pos(string name) => Obj(name).transform.position;
    static Rigidbody2D Torso => GameManager.Instance.GetTorso();
    static Vector2 Offset(string name) => Obj(name).GetComponent<Renderer>().material.mainTextureOffset;
    static bool Lit(string name) => Obj(name).GetComponent<Light>().enabled;

    /// <summary>What the action writes to the console (the engine's log).</summary>
    static string Logged(Action action)
    {
        // Logged swaps Console.Out for a StringWriter and puts it back in the finally, so the
        // console is restored even if the action throws. Only text written during the action is
        // returned.
        TextWriter console = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        try { action(); }
        finally { Console.SetOut(console); }
        return log.ToString();
    }

    // ---- 20 Followers and scenery ----

    [Fact]
    public void FollowersAndScenery_follow_the_torso_through_run_jump_and_boost_spin()
    {
        Play.Launch();
        Play.Do("hold d 50");
        Assert.True(Pos("bgparent").x < 0);         // BackgroundScroll: moves against the runner
        Assert.True(Offset("Plane 2").x > 0);       // simpleBgScroll: scrolls with the runner
        // 50 plus 68 frames gives the same 118-frame run-up as the menu tests, then 30 frames in
        // the air before sampling.
        Play.Do("hold d 68", "press space", "frames 30");
        float parked = Pos("bgparent").x, bgScroll = Offset("bgScroll").x;
        Play.Do("frames 20");
        Vector2 t = Torso.position;
        Assert.Equal(parked, Pos("bgparent").x);    // parked once airborne...
        Assert.True(Offset("bgScroll").x > bgScroll); // ...while its texture scrolls
        Assert.InRange(Pos("Main Camera").x, t.x, t.x + 5); // CameraChase: x follows, height held
        Assert.Equal(new Vector2(0, -10), new Vector2(Pos("Main Camera").y, Pos("Main Camera").z));
        Assert.Equal(t, (Vector2)Pos("Spotlight"));                 // LightMaster
        Assert.Equal(new Vector2(t.x, -7), (Vector2)Pos("SandDust")); // sandDust
        Assert.Equal(t.x, Pos("MasterBG").x);                       // MasterBGscroller
        Assert.True(Vector2.Distance(t, Pos("MiniCamera")) < 5);    // SmootCamera2D
        // During an ordinary run the directional light is on and the spotlight is off.
        Assert.True(Lit("Directional light") && !Lit("Spotlight"));

        Play.Do("press space", "frames 20");     // boost spin: spotlight on, stays where it was
        Vector2 spot = Pos("Spotlight");
        float plane = Offset("Plane 2").x;
        Play.Do("frames 10");
        Assert.True(GameManager.Instance.spin);
        Assert.True(Lit("Spotlight") && !Lit("Directional light"));
        Assert.Equal(spot, (Vector2)Pos("Spotlight"));
        // The spotlight no longer matches the torso, so it stayed put during the spin rather than
        // following.
        Assert.NotEqual(spot, Torso.position);
        // Plane 2's texture offset is frozen while spinning.
        Assert.Equal(plane, Offset("Plane 2").x);
        Play.Do("frames 25");                    // spin over: lights back, spotlight follows again
        Assert.False(GameManager.Instance.spin);
        Assert.True(Lit("Directional light") && !Lit("Spotlight"));
        Assert.Equal(Torso.position, (Vector2)Pos("Spotlight"));
    }

    [Fact]
    public void Followers_take_the_new_jumper()
    {
        Play.Launch();
        Play.Jump(118);
        // 350 frames let the first jump end before the next jumper is called.
        Play.Do("frames 350");
        // Camera x is recorded before the click so the first glide step can be computed.
        float from = Pos("Main Camera").x;
        Play.Do("click NewJumper");
        Assert.True(Torso.position.x < 1);
        Assert.Equal(Torso.position, (Vector2)Pos("Spotlight"));
        Assert.Equal(0, Pos("MasterBG").x);
        Assert.Equal(0, Pos("bgparent").x);
        Assert.Equal(Vector2.zero, Offset("Plane 2"));
        // With no frame run, one glide step covers a tenth of the way to x 5. For example, from
        // 105: 105 + (5 - 105) * 0.1 = 95.
        Assert.Equal(from + (5 - from) * 0.1f, Pos("Main Camera").x, 3); // the glide alone moves it
        Play.Do("frames 60");                       // the camera glides back to its start
        // After 60 more frames the camera is within 0.5 of (5, 0, -10).
        Assert.True(Vector3.Distance(new Vector3(5, 0, -10), Pos("Main Camera")) < 0.5f);
        Play.Do("hold d 30");
        float x = Torso.position.x;
        Assert.True(x > 5);
        Assert.Equal(Torso.position, (Vector2)Pos("Spotlight"));
        Assert.Equal(x, Pos("MasterBG").x);
        Assert.Equal(x, Pos("SandDust").x);
        Assert.True(Pos("bgparent").x < 0);
        Assert.True(Offset("Plane 2").x > 0);
        Assert.InRange(Pos("Main Camera").x, x, x + 5);
    }

    [Fact]
    public void Scenery_and_UI_juice_run_on_their_own()
    {
        Play.Launch();
        // GenerateBG: 2 copies, then (torso within 200) 102 more, 10.4 apart from x -10.
        List<float> xs = UnityEngine.Object.FindObjectsOfType<SpriteRenderer>()
            .Where(s => s.name == "BgTile(Clone)").Select(s => s.transform.position.x).ToList();
        // 2 + 102 = 104 tiles.
        Assert.Equal(104, xs.Count);
        // The last tile sits at -10 + 10.4 * 102 = 1050.8.
        Assert.Equal(-10 + 10.4f * 102, xs.Max(), 2);
        // InfinityBoxCollider: the floor reaches the last copy, its left edge held.
        InfinityBoxCollider floor = Obj("SandFloor").GetComponent<InfinityBoxCollider>();
        Assert.Equal(0, floor.boxCol.bounds.min.x, 3);
        Assert.True(floor.boxCol.bounds.max.x >= xs.Max());
        // MeterFrame is moved by (50, 20); one frame later it is back at (200, 60, 0).
        Obj("MeterFrame").transform.position += new Vector3(50, 20, 0);
        Play.Do("frames 1");
        Assert.Equal(new Vector3(200, 60, 0), Pos("MeterFrame")); // powerMeterIn pins it
        Image fade = Obj("Fade").GetComponent<Image>();
        Play.Do("frames 23");
        Assert.Equal(0.25f, fade.color.a, 3);       // JuiceFadeIn: halfway through its time

        var scales = new HashSet<float>();
        var shades = new HashSet<Color>();
        Color[] allowed = { Color.white, Color.yellow, Color.cyan };
        // Samples every 5 frames, 60 times, so both jittering objects get many readings.
        for (int i = 0; i < 60; i++)
        {
            Play.Do("frames 5");
            float s = Obj("KisaKunto").transform.localScale.x;
            // KisaKunto's x scale stays within -4 to 12 at every sample.
            Assert.InRange(s, -4, 12);
            scales.Add(s);
            Color c = Obj("Juice").GetComponent<Image>().color;
            Assert.Contains(c, allowed);
            shades.Add(c);
        }
        Assert.True(scales.Count > 10);             // kisaKunto jitters
        Assert.True(shades.Count >= 2);             // JuiceColorPlay changes shade
        Assert.InRange(Pos("SidePanel").x, 59.9f, 60); // SlideInSlideOut eased in from -100
        Assert.True(fade.enabled);
        Assert.Equal(0.5f, fade.color.a);           // JuiceFadeIn: toward endAlpha
    }

    [Fact]
    public void NewIconAnimation_shows_the_new_boost_icon_for_one_clip()
    {
        Play.Launch();
        Play.Do("frames 60");                       // past the hide its first enable scheduled
        for (int i = 0; i < 6; i++)                 // the 6th jumper brings the first bonus
            Play.Do("click NewJumper");
        // Visible after the sixth click, still visible at 45 frames, and gone by 55.
        Assert.True(Obj("BoostIcon6").activeSelf);
        Play.Do("frames 45");
        Assert.True(Obj("BoostIcon6").activeSelf);
        Play.Do("frames 10");
        Assert.False(Obj("BoostIcon6").activeSelf);
    }

    [Fact]
    public void BoostIconAnimation_spins_the_tutorial_boost_icon_after_a_dead_bounce()
    {
        Play.Launch(firstTime: true);
        Transform icon = Obj("TutImage5").transform;
        // The first jumper jumps and is replaced, so its body is left on the field for the second
        // jump.
        Play.Jump(104);
        Play.Do("frames 400", "click NewJumper");
        Play.Jump(104);
        // Right after the second jump the icon's spin is still off; it turns on within 100 frames.
        Assert.False(icon.GetComponent<boostIconAnimation>().enabled);
        Play.Do("frames 100");
        Assert.True(icon.GetComponent<boostIconAnimation>().enabled);
        float z = icon.eulerAngles.z;
        Play.Do("frames 10");
        // Once on, the icon turns 50 degrees over 10 frames.
        Assert.Equal(z + 50, icon.eulerAngles.z, 3);
    }

    // ---- 21 World pieces ----

    static bool Touch(Bounds a, Bounds b) =>
        a.min.x <= b.max.x + 1e-4f && a.max.x >= b.min.x - 1e-4f && a.min.y <= b.max.y + 1e-4f && a.max.y >= b.min.y - 1e-4f;

    [Fact]
    public void WorldPieces_push_dead_parts_and_blast_on_a_dead_bounce()
    {
        // The first jumper's jump and replacement leave its parts on the field for the second
        // jumper to meet.
        Play.Launch();
        Play.Jump(110);
        Play.Do("frames 400", "click NewJumper");
        // ArmHit under ArmR is the live arm's contact zone.
        Collider2D arm = Torso.transform.FindChild("ArmR/ArmHit").GetComponent<Collider2D>();
        Collider2D sweeper = Obj("DeadSwipper").GetComponent<Collider2D>();
        CircleCollider2D bomb = Obj("Bomb0").GetComponent<CircleCollider2D>();
        Play.Jump(104);
        var armHits = new List<Vector2>();   // velocity change x mass of dead parts entering
        var sweeps = new List<Vector2>();
        var radii = new List<float>();
        Collider2D[] zones = { arm, sweeper };
        // Each of 200 frames lists the enabled colliders on layer 13 and notes each one's velocity
        // and the zones it already touches. After the step, a collider that newly touches a zone
        // records its impulse, velocity change times mass, so parts resting inside a zone are not
        // counted again.
        for (int f = 0; f < 200; f++)
        {
            List<Collider2D> dead = UnityEngine.Object.FindObjectsOfType<Collider2D>()
                .Where(c => c.enabled && c.gameObject.layer == 13).ToList();
            var before = dead.ToDictionary(c => c, c => (v: c.attachedRigidbody.velocity, inside: zones.Where(z => Touch(z.bounds, c.bounds)).ToList()));
            Play.Do("frames 1");
            foreach (Collider2D c in dead)
                foreach (Collider2D zone in zones)
                {
                    if (!Touch(zone.bounds, c.bounds) || before[c].inside.Contains(zone)) continue;
                    Rigidbody2D rb = c.attachedRigidbody;
                    (zone == arm ? armHits : sweeps).Add((rb.velocity - before[c].v) * rb.mass);
                }
            // The bomb radius is recorded only on frames where the bomb object is active.
            if (bomb.gameObject.activeSelf) radii.Add(bomb.radius);
        }
        // CollideDeads: the live arm kicks a dead part by (5, 5).
        Assert.Contains(armHits, p => Vector2.Distance(p, new Vector2(5, 5)) < 0.1f);
        // newDeadSweeper: each dead part entering is thrown up by 10, and it nudges itself on.
        Assert.NotEmpty(sweeps);
        Assert.All(sweeps, p => Assert.InRange(p.y, 8.5f, 10.5f));
        // The sweeper's x velocity grows 0.02 per entry; for example, 5 entries give 0.1.
        Assert.Equal(0.02f * sweeps.Count, sweeper.attachedRigidbody.velocity.x, 4);
        // BombCollider: the blast is radius 2 for 0.3 s, then 0.
        Assert.Equal(Enumerable.Repeat(2f, 15), radii.Take(15));
        // The 16th sample is skipped as the frame of change, and every later one must be 0.
        Assert.All(radii.Skip(16), r => Assert.Equal(0, r));
    }

    [Fact]
    public void Lightning_flips_gravity_in_its_zone_and_Normalize_resets_it()
    {
        Play.Launch();
        Vector3 zone = Pos("Lightning");               // RandomPosition: whole x from 80 to 149
        Assert.Equal(Math.Round(zone.x), zone.x);
        Assert.InRange(zone.x, 80, 149);
        Assert.NotEqual(100, zone.x);
        // A jump after a 118-frame run-up, then a second space press 80 frames later, leaves the
        // torso with a gravity scale above 0 that is not 1.
        Play.Do("hold d 118", "press space", "frames 80", "press space");
        float g = Torso.gravityScale;
        Assert.True(g > 0 && g != 1);
        var seen = new List<(float x, float g)>();
        // Samples x and gravity scale each frame until the torso passes x 170 or 300 samples are
        // taken.
        while (Torso.position.x < 170 && seen.Count < 300)
        {
            Play.Do("frames 1");
            seen.Add((Torso.position.x, Torso.gravityScale));
        }
        // Within 4 of the zone's x, at least one sample shows the gravity scale negated.
        Assert.Contains((-g), seen.Where(s => Math.Abs(s.x - zone.x) < 4).Select(s => s.g));
        // From 6 past the zone up to x 157, every sample is back to the earlier scale g.
        Assert.All(seen.Where(s => s.x > zone.x + 6 && s.x < 157), s => Assert.Equal(g, s.g));
        Assert.Equal(1, seen.Last().g);                // past Normalize at x 160

        // The arm's ArmHit collider sits on a child without a Rigidbody2D: its body is reset too.
        Rigidbody2D arm = Torso.transform.FindChild("ArmR").GetComponent<Rigidbody2D>();
        Assert.NotEqual(1, arm.gravityScale);
        arm.transform.position = Pos("Normalize");     // a player cannot steer one arm
        // Logged catches any exception text the engine writes while the arm alone crosses
        // Normalize.
        Assert.DoesNotContain("Exception", Logged(() => Play.Do("frames 1")));
        Assert.Equal(1, arm.gravityScale);
    }

    [Fact]
    public void Missile_homes_on_its_target_and_is_held_above_the_floor()
    {
        Play.Launch();
        missile m = Obj("Missile").GetComponent<missile>();
        Rigidbody2D rb = m.GetComponent<Rigidbody2D>();
        Vector2 toTarget = (Vector2)m.target.position - new Vector2(100, 10);
        // The first velocity is the vector from (100, 10) to the target, divided by 5, within 0.5.
        Assert.True(Vector2.Distance(toTarget / 5, rb.velocity) < 0.5f); // first push: toward it
        float lowest = float.MaxValue;
        for (int i = 0; i < 450; i++)
        {
            Play.Do("frames 1");
            lowest = Math.Min(lowest, m.transform.position.y);
        }
        Assert.True(m.transform.position.x > m.target.position.x + 10 && rb.velocity.x < -30); // turned back
        Assert.True(rb.velocity.y < 0);                // still sinking, but KeepInBoundaries holds it
        Assert.InRange(lowest, -6.2f, -5.9f);
    }

    [Fact]
    public void KeyB_switches_the_hurdle_colliders_off_for_one_second()
    {
        Play.Launch();
        PolygonCollider2D[] hurdles = { Obj("Hurdle0").GetComponent<PolygonCollider2D>(), Obj("Hurdle1").GetComponent<PolygonCollider2D>() };
        // B turns both hurdle colliders off at once. They are still off after 48 frames and back
        // on by frame 50.
        Play.Do("press b");
        Assert.All(hurdles, h => Assert.False(h.enabled));
        Play.Do("frames 48");
        Assert.All(hurdles, h => Assert.False(h.enabled));
        Play.Do("frames 2");
        Assert.All(hurdles, h => Assert.True(h.enabled));
    }

    // ---- 22 Random effects ----

    [Fact]
    public void RandomEffect_plays_its_music_until_the_next_jumper()
    {
        Play.Launch();
        // Calls the effect directly, with no command, and sets the pref keyed "?" to 1.
        GameManager.Instance.audioRandomEffect();
        Assert.Contains("music: RandomEffect playing", Play.Do("frames 1"));
        Assert.Equal(1, Play.Pref("?"));
        Play.Jump(118);
        // The effect's music lasts through the jump's end and gives way to MainTheme only on New
        // Jumper.
        Assert.Contains("music: RandomEffect playing", Play.Do("frames 350"));
        Assert.Contains("music: MainTheme playing", Play.Do("click NewJumper"));
    }

    [Fact]
    public void RandomEffect_with_music_off_plays_nothing()
    {
        Play.Launch();
        Play.Do("click Music");
        // With music off the effect starts no track, but its pref is still written.
        GameManager.Instance.audioRandomEffect();
        Assert.Contains("music: MainTheme stopped", Play.Do("frames 1"));
        Assert.Equal(1, Play.Pref("?"));
    }

    // ---- 23 Effect samples ----

    [Fact]
    public void EffectSamples_Next_activates_the_samples_in_turn_with_help()
    {
        Play.Launch(scene: "xffect");
        // With no commands, Play.Do only returns the screen; before the first Next no effects or
        // help text are listed.
        string screen = Play.Do();
        Assert.DoesNotContain("effects:", screen);
        Assert.DoesNotContain("gui:", screen);
        screen = Play.Do("gui Next");
        Assert.Contains("effects: LightEnergyEffect, ExpEffect", screen);
        Assert.Contains("gui: 'LightEnergy' used displacement shaders", screen);
        screen = Play.Do("gui Next");
        Assert.Contains("effects: LightEnergyEffect, ExpEffect, SoulsEffect", screen);
        Assert.Contains("gui: 'SoulTrails' used SubEmitters", screen);
        XffectComponent souls = GameObject.Find("SoulsEffect").GetComponent<XffectComponent>();
        Transform target = GameObject.Find("SoulTarget").transform;
        // Both goal maps send "soul" to the same SoulTarget transform.
        Assert.Same(target, souls.GravityGoals["soul"]);
        Assert.Same(target, souls.CollisionGoals["soul"]);
        Assert.Contains("gui: 'LightEnergy'", Play.Do("gui Next")); // wraps round
    }

    // ---- 24 GA_User.NewUser ----

    static Hashtable Queued(Action<GA_User> call)
    {
        // The queue is static, so it is cleared first, letting Assert.Single see only this call's
        // item. The item must be a non-stacked GA_User event.
        GA_Queue.Items.Clear();
        call(new GA_User());
        GA_Queue.Item item = Assert.Single(GA_Queue.Items);
        Assert.Equal(GA_Submit.CategoryType.GA_User, item.Type);
        Assert.False(item.Stack);
        return item.Parameters;
    }

    static void Fields(Hashtable hash, params object[] pairs)
    {
        // Pairs alternate key and value. The count check fails on any extra key in the hash.
        Assert.Equal(pairs.Length / 2, hash.Count);
        for (int i = 0; i < pairs.Length; i += 2)
            Assert.Equal(pairs[i + 1], hash[pairs[i]]);
    }

    [Fact]
    public void GAUser_NewUser_queues_a_user_event_with_the_given_fields()
    {
        // Gender is stored as a char and numbers as strings.
        Fields(Queued(u => u.NewUser(GA_User.Gender.Male, 1990, 5)), "gender", 'M', "birth_year", "1990", "friend_count", "5");
        Fields(Queued(u => u.NewUser(GA_User.Gender.Female, 1985, 2, "ios", "and", "plat", "dev", "os", "9", "sdk", "ad")),
            "gender", 'F', "birth_year", "1985", "friend_count", "2", "ios_id", "ios", "android_id", "and", "platform", "plat",
            "device", "dev", "os", "os", "os_version", "9", "sdk", "sdk", "android_ad_id", "ad");
        // All fifteen optional strings map in order onto the keys listed, ending with
        // android_ad_id.
        Fields(Queued(u => u.NewUser(GA_User.Gender.Male, 2000, 1, "a", "b", "c", "d", "e", "f", "g", "h", "i", "j", "k", "l", "m", "n", "o")),
            "gender", 'M', "birth_year", "2000", "friend_count", "1", "ios_id", "a", "android_id", "b", "platform", "c", "device", "d",
            "os", "e", "os_version", "f", "sdk", "g", "install_publisher", "h", "install_site", "i", "install_campaign", "j",
            "install_adgroup", "k", "install_ad", "l", "install_keyword", "m", "facebook_id", "n", "android_ad_id", "o");
    }

    /// <summary>
    /// Unknown gender, a year of 0 and a null friend count each drop their field, but a friend
    /// count of 0 is kept. Each row leaves exactly one field, so the Hashtable's key order cannot
    /// change the joined text.
    /// </summary>
    [Theory]
    [InlineData(GA_User.Gender.Unknown, 1990, null, "birth_year=1990")]
    [InlineData(GA_User.Gender.Female, 0, null, "gender=F")]
    [InlineData(GA_User.Gender.Unknown, 0, 0, "friend_count=0")]
    public void GAUser_field_rules(GA_User.Gender gender, int? year, int? friends, string expected)
    {
        Hashtable hash = Queued(u => u.NewUser(gender, year, friends));
        Assert.Equal(expected, string.Join(",", hash.Keys.Cast<string>().Select(k => k + "=" + hash[k])));
    }

    [Theory]
    [InlineData(null)]
    [InlineData(0)]
    public void GAUser_with_nothing_to_send_warns_and_queues_nothing(int? year)
    {
        GA_Queue.Items.Clear();
        // With neither gender, year nor any string to send, nothing is queued and a warning is
        // written to the console.
        string log = Logged(() => new GA_User().NewUser(GA_User.Gender.Unknown, year, null, null, null, null, null, null, null, null, null));
        Assert.Empty(GA_Queue.Items);
        Assert.Contains("GA: No data to send with NewUser event; event will not be added to queue", log);
    }

    // ---- 25 MD5Wrapper.Md5Sum ----

    [Fact]
    public void MD5_Md5Sum_gives_the_32_char_lowercase_hex_digest()
    {
        Assert.Equal("900150983cd24fb0d6963f7d28e17f72", MD5Wrapper.Md5Sum("abc"));
        Assert.Equal("d41d8cd98f00b204e9800998ecf8427e", MD5Wrapper.Md5Sum(""));  // bytes 00, 04, 09 keep two digits
        Assert.Equal("9e107d9d372bb6826bd81d3542a419d6", MD5Wrapper.Md5Sum("The quick brown fox jumps over the lazy dog"));
        Assert.Equal("ab2ffe50ae8e1625383e816b15497675", MD5Wrapper.Md5Sum("äö€"));        // UTF-8 bytes
        Assert.Matches("^[0-9a-f]{32}$", MD5Wrapper.Md5Sum("Long Jump"));
    }
}
