// The game scene, in code, as the scripts expect to find it: the objects they look up by name or
// tag, with the components and inspector values their jobs need. Art and sound are blank
// placeholders. Positions are world units; UI positions are screen pixels.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class GameScene
{
    /// <summary>
    /// PadLayer is the layer of the three take-off tiers and also feeds each runner's moveParts
    /// mask, where 1 &lt;&lt; 8 gives 256. PartLayer is the layer of every ragdoll part.
    /// </summary>
    public const int PadLayer = 8, PartLayer = 9;
    /// <summary>
    /// The world is laid out around these two. The runway ends at RunwayEnd and the sand starts
    /// there. The sand box is centred at SandTop - 1 with height 2, so its top surface sits exactly
    /// at SandTop, -7.
    /// </summary>
    public const float RunwayEnd = 45, SandTop = -7;

    /// <summary>
    /// Holds the first object built under each name. Later objects with the same name are not
    /// stored. A name that was never stored makes Find throw KeyNotFoundException.
    /// </summary>
    static readonly Dictionary<string, GameObject> named = new Dictionary<string, GameObject>();
    /// <summary>
    /// While false, Obj builds objects without storing them in named. Runner clears it so the
    /// prefab runners' parts stay out of the lookup.
    /// </summary>
    static bool register;

    /// <summary>
    /// A scene object by name, active or not (prefabs left out).
    /// </summary>
    public static GameObject Find(string name)
    {
        return named[name];
    }

    public static void Build()
    {
        // Cleared first because Build runs again on every level load, and stale entries would
        // otherwise win the first-name-wins rule.
        named.Clear();
        register = true;
        Physics2D.gravity = new Vector2(0, -30);

        // Built first, so its theme plays before AudioManager applies the saved switch.
        GameObject music = Obj("MusicBox");
        MusicBox musicBox = music.AddComponent<MusicBox>();
        musicBox._audioSource = music.AddComponent<AudioSource>();
        musicBox.mainTheme = Clip("MainTheme", 120);

        // The camera starts at (5, 0, -10), and CameraChase is given the same vector.
        GameObject cam = Obj("Main Camera", null, 5, 0, -10);
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>().orthographicSize = 8;
        cam.AddComponent<CameraChase>().cameraValues = new Vector3(5, 0, -10);

        StatisticsManager statistics = Obj("StatisticsManager").AddComponent<StatisticsManager>();
        // The field names passed to Set must match the component's fields exactly, including case,
        // or MissingFieldException is thrown.
        Set(statistics, "incrementalStatistics", new[] { "Jumps", "Great Jumps", "Perfect Jumps", "Auto Jumps", "Fouls", "Used Boosts",
            "Dead Bounces", "Sand Bounces", "Bird Boosts", "Joints Broken", "Second Chances", "Custom suits", "?", "Total number of jumpers" });
        Set(statistics, "VernioStatistics", new[] { "Longest Jump", "Max jumpper count in one game" });
        // These six names pair with the six RecordName and RecordScore label rows built under Hall
        // of Fame further down.
        statistics.HallOfFameRecordNames = new[] { "Longest Jump", "Jumps", "Perfect Jumps", "Fouls", "Dead Bounces", "Max jumpper count in one game" };

        // The world: runway, take-off board in three tiers, the sand pit and the referee beside it.
        Box(Obj("Runway", null, RunwayEnd - 37.5f, -3.5f), 75, 1);
        // Ends up holding tier 3, the tier that ends at RunwayEnd. Both Distance labels later
        // measure from its transform.
        GameObject pad3 = null;
        // Tier edges: tier 1 spans 36 to 40, tier 2 spans 40 to 43, and tier 3 spans 43 to 45.
        float[] padStart = { 36, 40, 43, RunwayEnd };
        for (int tier = 1; tier <= 3; tier++)
        {
            // Each pad is centred between its edges; for example, tier 2 sits at (40 + 43) / 2 =
            // 41.5 and is 3 wide.
            GameObject pad = Obj("Pad" + tier, null, (padStart[tier - 1] + padStart[tier]) / 2, -1);
            pad.layer = PadLayer;
            // The z scale carries the tier number, 1 to 3. A 2D box collider sizes from x and y
            // only, so this leaves the collider unchanged.
            pad.transform.localScale = new Vector3(1, 1, tier);
            Box(pad, padStart[tier] - padStart[tier - 1], 6, true);
            pad3 = pad;
        }
        // Centred at x 245 and 400 wide, the sand spans x 45 to 445, starting where the runway
        // ends.
        GameObject sand = Obj("Sand", null, RunwayEnd + 200, SandTop - 1);
        sand.tag = "Hiekka";
        Box(sand, 400, 2);
        sand.AddComponent<PhysicsMaterialCustomizer>().isSand = true;
        GameObject dust = Obj("SandDust", null, 0, SandTop);
        dust.AddComponent<ParticleSystem>();
        sandDust sandDust = sand.AddComponent<sandDust>();
        sandDust._particleSystem = dust;
        sandDust.speed = 5;
        // At y -4.45 with a height of 4.9, the referee's box bottom sits at -6.9, just 0.1 above
        // the sand top.
        GameObject referee = Obj("Tuomari", null, RunwayEnd + 3, SandTop + 2.55f);
        Box(referee, 1, 4.9f);
        referee.AddComponent<Rigidbody2D>().isKinematic = true;
        referee.AddComponent<Referee>();

        GameObject tile = Obj("BgTile", null, 0, 2);
        tile.AddComponent<SpriteRenderer>();
        GenerateBG generateBG = Obj("BgGenerator", null, -10, 2).AddComponent<GenerateBG>();
        generateBG.bg = tile;
        // The floor stays at the origin, so its colliders are placed by offset instead of
        // position.
        GameObject floor = Obj("SandFloor");
        floor.tag = "Hiekka";
        InfinityBoxCollider infinity = floor.AddComponent<InfinityBoxCollider>();
        infinity.boxCol = Box(floor, 10, 2);
        // The 10 by 2 box is offset to y -9.5, so it spans y -10.5 to -8.5, below the sand top.
        infinity.boxCol.offset = new Vector2(0, SandTop - 2.5f);
        // A 1 by 40 upright box, offset to x -40 below, serves as a wall left of the runway start.
        infinity.boxcol2 = Box(floor, 1, 40);
        infinity.boxcol2.offset = new Vector2(-40, 0);
        infinity.gbg = generateBG;
        // The Katto box is 600 wide, centred at x 200 and y 60, so it spans x -100 to 500.
        Box(Obj("Katto", null, 200, 60), 600, 1).gameObject.AddComponent<Katto>();

        GameObject prefabs = Obj("Prefabs");
        // The Prefabs parent is inactive, so every template built under it is inactive in the
        // hierarchy.
        prefabs.SetActive(false);
        // The scene bird is stored under "Bird". The prefab bird built next has the same name, so
        // it is not stored.
        GameObject bird = Bird(null);
        GameObject birdPrefab = Bird(prefabs);
        bird.GetComponent<FlyingThing>().bIRD = birdPrefab;

        // The sweeper is a 2 by 2 trigger at x 70, one unit above the sand. With gravity scale 0
        // it does not fall.
        GameObject sweeper = Obj("DeadSwipper", null, 70, SandTop + 1);
        Box(sweeper, 2, 2, true);
        sweeper.AddComponent<Rigidbody2D>().gravityScale = 0;
        newDeadSweeper deadSweeper = sweeper.AddComponent<newDeadSweeper>();
        // The private serialized fields on newDeadSweeper are reached through Set, since they
        // cannot be assigned directly.
        Set(deadSweeper, "bounceForce", new Vector2(5, 10));
        Set(deadSweeper, "boost", new Vector2(1, 0));

        GameObject lightning = Obj("Lightning", null, 100, 8);
        Box(lightning, 10, 10, true);
        lightning.AddComponent<lighting>();
        lightning.AddComponent<RandomPosition>();
        Box(Obj("Normalize", null, 160, 8), 4, 30, true).gameObject.AddComponent<Normalize>();

        GameObject missileObject = Obj("Missile", null, 100, 10);
        missileObject.AddComponent<Rigidbody2D>().gravityScale = 0;
        missile missile = missileObject.AddComponent<missile>();
        // The missile is aimed at the scene bird, not at the prefab.
        missile.target = bird.transform;
        missile.speed = 5;
        missile.fireRate = 1;
        KeepInBoundaries boundaries = missileObject.AddComponent<KeepInBoundaries>();
        // With these values the missile's lower bound is y -6 and its left bound is x 0.
        Set(boundaries, "downBoundary", SandTop + 1);
        Set(boundaries, "leftBoundary", 0f);
        Set(boundaries, "bleed", 0.1f);

        GameObject hurdles = Obj("Hurdles", null, 300, SandTop + 0.5f);
        hurdles.AddComponent<DisablePolygonColliders>();
        // Builds two hurdles, at x 300 and 320, each with its own PolygonCollider2D under the
        // shared Hurdles parent.
        for (int i = 0; i < 2; i++)
            Obj("Hurdle" + i, hurdles, 300 + 20 * i, SandTop + 0.5f).AddComponent<PolygonCollider2D>();

        Obj("Directional light").AddComponent<Light>();
        Obj("Spotlight", null, 0, 0, -5).AddComponent<Light>();
        Obj("LightMaster").AddComponent<LightMaster>();

        // The background layers sit at z 10, 20 and 30, behind the camera at z -10.
        GameObject plane = Obj("Plane 2", null, 0, 0, 10);
        plane.AddComponent<SpriteRenderer>();
        plane.AddComponent<simpleBgScroll>();
        GameObject background = Obj("Background", null, 0, 0, 20);
        GameObject bgparent = Obj("bgparent", background, 0, 0, 20);
        Obj("bgScroll", bgparent, 0, 0, 20).AddComponent<SpriteRenderer>();
        BackgroundScroll backgroundScroll = background.AddComponent<BackgroundScroll>();
        // The two scroll tiles sit at x -10 and 10 under bgparent. Their transforms are handed to
        // BackgroundScroll.
        backgroundScroll.bgs = new[] { Obj("bgA", bgparent, -10, 0, 20).transform, Obj("bgB", bgparent, 10, 0, 20).transform };
        backgroundScroll.moveSpeed = 0.1f;
        backgroundScroll.boundaryX = -50;
        GameObject master = Obj("MasterBG", null, 0, 0, 30);
        Obj("bg0", master, -20, 0, 30);
        Obj("bg4", master, 20, 0, 30);
        MasterBGscroller masterBGscroller = master.AddComponent<MasterBGscroller>();
        // The images are blank Sprite objects.
        Set(masterBGscroller, "Images", new[] { new Sprite(), new Sprite() });
        masterBGscroller.loopable = new Sprite();

        // Each pool holds three objects named item plus index, for example Bomb0 to Bomb2, all
        // parked at y 50. Only the BombPool entries get an Animator.
        Pool("BombPool", "Bomb", true);
        Pool("SandPool", "SandFx", false);
        Pool("BlastGlowPool", "Glow", false);
        GameObject spinEffect = Obj("SpinEffect");
        spinEffect.AddComponent<ParticleSystem>();
        // The spin effect starts inactive and is handed to GameManager at gm.spinEffect.
        spinEffect.SetActive(false);

        // The first runner stands in the scene; new ones come from the two prefabs.
        GameObject runner = Runner("Runner", null, false);
        GameObject playerPrefab = Runner("Player", prefabs, false);
        GameObject gingerPrefab = Runner("Ginger", prefabs, true);

        GameObject miniCamera = Obj("MiniCamera", null, 0, 0, -10);
        miniCamera.AddComponent<Camera>();
        // FindChild searches direct children only. Torso is a direct child of the runner, so the
        // lookup reaches it.
        miniCamera.AddComponent<SmootCamera2D>().target = runner.transform.FindChild("Torso");

        // The UI, in screen pixels.
        Text distance = Label("Distance", null, 640, 650, "0");
        // Both Distance labels measure from the same pad, one near the top of the screen at y 650
        // and one near the bottom at y 100.
        distance.gameObject.AddComponent<Distance>().pad = pad3.transform;
        Label("Distance2", null, 640, 100, "0").gameObject.AddComponent<Distance>().pad = pad3.transform;
        Label("PlayerCount", null, 100, 650, "0");

        Image[] icons = new Image[5];
        // Each BoostIconN sits inside a BoostSlotN at the same point, at x 900, 960, 1020, 1080
        // and 1140. Screen reads these five by name.
        for (int i = 0; i < 5; i++)
            icons[i] = Ui("BoostIcon" + (i + 1), Ui("BoostSlot" + (i + 1), null, 900 + 60 * i, 680).gameObject, 900 + 60 * i, 680).gameObject.AddComponent<Image>();
        // BoostIcon6 stands apart from the five-slot array and carries the Animator that
        // newIconAnimation uses.
        RectTransform newIcon = Ui("BoostIcon6", null, 1200, 680);
        newIcon.gameObject.AddComponent<Image>();
        newIcon.gameObject.AddComponent<Animator>();
        newIcon.gameObject.AddComponent<newIconAnimation>().theAnim = new AnimationClip { name = "newBoostIcon", length = 1 };

        GameObject soul = Obj("BoostSoul");
        soul.AddComponent<SpriteRenderer>();
        soul.AddComponent<BoostSoul>().speed = 5;
        // The soul starts inactive. BoostSoulManager receives its BoostSoul component, not the
        // GameObject.
        soul.SetActive(false);
        Obj("BoostSoulManager").AddComponent<BoostSoulManager>().soul = soul.GetComponent<BoostSoul>();

        GameObject bonus1 = Obj("Bonus1");
        bonus1.AddComponent<AddNewBoostIcon>().newIconState = 1;
        GameObject bonus2 = Obj("Bonus2");
        bonus2.AddComponent<AddNewBoostIcon>().newIconState = 2;
        // Both bonus objects are passed in one array through Set.
        Set(Obj("BonusManager").AddComponent<BonusManager>(), "bonuses", new[] { bonus1, bonus2 });

        powerMeterEnd powerMeter = Ui("PowerMeter", null, 200, 60).gameObject.AddComponent<powerMeterEnd>();
        powerMeter.value = 0.01f;
        powerMeter.saataja = 0.005f;
        // The mask and fill are separate UI objects. Only meterStart, built next, gets its own
        // component.
        powerMeter.mask = Ui("MeterMask", null, 200, 60);
        powerMeter.fillMeter = Ui("MeterFill", null, 400, 60);
        RectTransform meterStart = Ui("MeterStart", null, 100, 60);
        meterStart.gameObject.AddComponent<MeterAlku>();
        // kisavoimaAlku is set through Set, so it is reached by reflection rather than a direct
        // field assignment.
        Set(powerMeter, "kisavoimaAlku", meterStart);
        RectTransform frame = Ui("MeterFrame", null, 200, 60);
        frame.gameObject.AddComponent<powerMeterIn>()._rectTransform = frame;
        kisaKunto kunto = Ui("KisaKunto", null, 200, 90).gameObject.AddComponent<kisaKunto>();
        kunto.arvontaVali = 1;
        kunto.speed = 2;

        // EndScreenOut is placed at y 1500, far above the other UI.
        Ui("EndScreenOut", null, 640, 1500);
        RectTransform endScreen = Ui("EndScreen", null, 640, 360);
        endScreen.gameObject.AddComponent<EndScreen>().speed = 5;
        endScreen.gameObject.AddComponent<HideENDSCREEN>();
        Label("tbs", endScreen.gameObject, 540, 360, "0").gameObject.AddComponent<todaysBest>();
        Label("atb", endScreen.gameObject, 740, 360, "0").gameObject.AddComponent<AllTimeBest>();

        RectTransform hallOfFame = Ui("Hall of Fame", null, 640, 360);
        hallOfFame.gameObject.AddComponent<EndScreen>().speed = 5;
        // The title label doubles as the holder of the RecordName component and its two arrays.
        RecordName records = Label("TITLE", hallOfFame.gameObject, 640, 600, "HALL OF FAME").gameObject.AddComponent<RecordName>();
        records.recordNames = new Text[6];
        records.recordScores = new Text[6];
        for (int i = 0; i < 6; i++)
        {
            // The rows fall 50 pixels at a time, from y 500 to 250, with the name at x 540 and the
            // score at x 740.
            records.recordNames[i] = Label("RecordName" + i, hallOfFame.gameObject, 540, 500 - 50 * i, "");
            records.recordScores[i] = Label("RecordScore" + i, hallOfFame.gameObject, 740, 500 - 50 * i, "");
        }

        GameObject gameManagerObject = Obj("GameManager");
        AudioManager audio = gameManagerObject.AddComponent<AudioManager>();
        gameManagerObject.AddComponent<AudioSource>();
        audio.normalJump = Clip("Jump");
        audio.deadBounce = Clip("DeadBounce");
        audio.sandBounce = Clip("SandBounce");
        audio.greatJump = Clip("GreatJump");
        audio.criticalJump = Clip("PerfectJump");
        audio.boostJump = Clip("Boost");
        audio.foulJump = Clip("Foul");
        audio.birdJump = Clip("Bird");
        audio.RandomEffect = Clip("RandomEffect", 60);
        audio.bonusSound = Clip("Bonus");
        audio.jointBreak = Clip("JointBreak");
        // Shares the same AudioClip object the music box was given, rather than a new blank.
        audio.MainTheme = musicBox.mainTheme;
        // The run sound is a 1-second clip, and runSound receives that same clip.
        audio.runSound = Clip("Run", 1);
        gameManagerObject.AddComponent<runSound>().runAudio = audio.runSound;
        gameManagerObject.AddComponent<FoulEvetSystem>();
        gameManagerObject.AddComponent<TimeManager>();
        gameManagerObject.AddComponent<RecordsManager>();
        GameManager gm = gameManagerObject.AddComponent<GameManager>();
        gm.spinEffect = spinEffect;
        gm.cameraSpeed = 0.2f;
        gm.breakSpeed = 20;
        gm.deadColor = new Color(0.4f, 0.4f, 0.4f);
        gm.numberOfBonusPerJumpper = 0.1f;
        gm.maxJumpBonusPerJumpper = 1.5f;
        gm.headMotorRange = 200;
        gm.ResetDeadBounceTime = 0.5f;
        gm.jumpForce = new Vector2(6, 20);
        gm.trip = new Vector2(10, 5);
        gm.lintuBonus = new Vector2(10, 10);
        gm.moveForce = new Vector2(2, 0);
        gm.player = playerPrefab;
        gm.Ginger = gingerPrefab;
        // Starts as an empty list.
        gm.allRigidBodiesInScene = new List<Rigidbody2D>();
        gm.powerMeter = powerMeter;
        gm.startIconstate = 0;
        // The five boost-slot icons go in through Set.
        Set(gm, "arrayOfBoostIcon", icons);

        // Each Button call wires the given GameManager method as the click listener, so a click
        // runs it directly.
        Button(null, "NewJumper", 640, 200, gm.CreateNewPlayer).gameObject.AddComponent<newPlayerButtonDisableAnimation>();
        GameObject recordsButton = Button(null, "Records", 60, 300, gm.zzzzzzEnableRecordsScreen).gameObject;
        Button(hallOfFame.gameObject, "RecordsClose", 640, 150, gm.zzzzzzDisableRecordsScreen);
        GameObject autoPlayButton = Button(null, "AutoPlay", 60, 250, gm.setAutoPlay).gameObject;
        GameObject exitButton = Button(null, "Exit", 60, 200, gm.PUBLIC_exit).gameObject;
        GameObject tutorialButton = Button(null, "TutorialButton", 60, 150, gm.loadTutorial).gameObject;

        RectTransform settingsPanel = Ui("SettingsPanel", null, 1180, 900);
        SettingsManager settings = settingsPanel.gameObject.AddComponent<SettingsManager>();
        // The hidden and shown positions differ only in y, 900 against 500.
        settings.hidePosition = Ui("SettingsHide", null, 1180, 900);
        settings.visiblePosition = Ui("SettingsShow", null, 1180, 500);
        settings.settingsIcon = Ui("SettingsImage", null, 1230, 680);
        settings.settingsIcon.gameObject.AddComponent<Animator>();
        // The value is passed as a float.
        Set(settings, "lerpTime", 4000f);
        Set(settings, "rotate", new Vector3(0, 0, 10));
        // The Settings button sits at the same point as the settings icon, (1230, 680).
        GameObject settingsButton = Button(null, "Settings", 1230, 680, settings._ChangeState).gameObject;
        // SwitchButton places Audio at x 1130 and Music at x 1230, both at y 500, inside the
        // settings panel.
        SwitchButton(settingsPanel.gameObject, "Audio", audio.AAAAAA_TOGLE_SOUND);
        SwitchButton(settingsPanel.gameObject, "Music", audio.AAAAAA_TOGGLE_MUSIC);

        GameObject qr = Ui("QR", null, 640, 360).gameObject;
        Label("QRT", qr, 640, 400, "");
        PauseManager pause = Obj("PauseManager").AddComponent<PauseManager>();
        pause.QR = qr;
        Button(qr, "YES", 560, 300, pause.YES_BUTTON);
        Button(qr, "NO", 720, 300, pause.NO_BUTTON);
        Button(null, "Pause", 1230, 600, pause.togglePause);
        // Restart and Quit both open the same prompt, passing 1 and 0 respectively.
        Button(null, "Restart", 1230, 550, () => pause.EnableQR(1));
        Button(null, "Quit", 1230, 500, () => pause.EnableQR(0));

        Image juice = Ui("Juice", null, 640, 360).gameObject.AddComponent<Image>();
        JuiceColorPlay colorPlay = juice.gameObject.AddComponent<JuiceColorPlay>();
        Set(colorPlay, "time", 1f);
        colorPlay.shade1 = Color.white;
        colorPlay.shade2 = Color.yellow;
        colorPlay.shade3 = Color.cyan;
        GameObject fadeObject = Ui("Fade", null, 640, 360).gameObject;
        fadeObject.AddComponent<Image>();
        JuiceFadeIn fade = fadeObject.AddComponent<JuiceFadeIn>();
        // The fade is given fade = true, a time of 1 and an end alpha of 0.5.
        fade.fade = true;
        fade.time = 1;
        fade.endAlpha = 0.5f;
        SlideInSlideOut side = Ui("SidePanel", null, -100, 300).gameObject.AddComponent<SlideInSlideOut>();
        // The side panel's out and in positions differ only in x, -100 against 60.
        side.endScreenOut = Ui("SideOut", null, -100, 300);
        side.EndScreenIn = Ui("SideIn", null, 60, 300);
        side.startState = 1;
        side.speed = 5;

        // The tutorial overlay, tagged so GameManager finds it; it hides the listed UI while on.
        RectTransform tutorialPanel = Ui("Tutorial", null, 640, 360);
        tutorialPanel.gameObject.tag = "Tutorial";
        Tutorial tutorial = tutorialPanel.gameObject.AddComponent<Tutorial>();
        string[] steps = { "Hold any key to run", "Press space on the board to jump", "Press New Jumper",
            "Bounce off a dead jumper", "Press space in the air to boost", "Foul! Try again" };
        // One label per step, so texts.Length is 6 and index 5 is the last step.
        tutorial.texts = new Text[steps.Length];
        for (int i = 0; i < steps.Length; i++)
        {
            tutorial.texts[i] = Label("Tut" + i, tutorialPanel.gameObject, 640, 500 - 40 * i, steps[i]);
            // Only the first step starts with its outline on.
            tutorial.texts[i].gameObject.AddComponent<Outline>().enabled = i == 0;
        }
        // The sixth step's text starts hidden.
        tutorial.texts[5].enabled = false;
        tutorial.right = Color.green;
        tutorial.wrong = Color.red;
        tutorial.colorNormal = Color.white;
        tutorial.alphaColor = new Color(1, 1, 1, 0.3f);
        tutorial.mLerpTime = 1;
        tutorial.targetPosition = Ui("TutorialOut", null, 640, -800);
        tutorial.image3 = Ui("TutImage3", tutorialPanel.gameObject, 500, 300).gameObject.AddComponent<Image>();
        // image3 starts disabled.
        tutorial.image3.enabled = false;
        tutorial.image5 = Ui("TutImage5", tutorialPanel.gameObject, 780, 300).gameObject.AddComponent<Image>();
        tutorial.image5.gameObject.AddComponent<boostIconAnimation>().targetRotation = new Vector3(0, 0, 5);
        // The boostIconAnimation on image5 starts disabled.
        tutorial.image5.GetComponent<boostIconAnimation>().enabled = false;
        // Passes these five buttons as disableTheseGameObjects.
        tutorial.disableTheseGameObjects = new[] { recordsButton, autoPlayButton, exitButton, tutorialButton, settingsButton };
        // The laser sits at x 46, one unit past the runway end.
        Obj("Laser", null, RunwayEnd + 1, 0).AddComponent<laser>();
    }

    /// <summary>
    /// A runner: its own body carries the ragdoll until take-off or a foul. The torso sits at the
    /// runner's position, where GameManager places each new runner.
    /// </summary>
    static GameObject Runner(string name, GameObject parent, bool ginger)
    {
        // Saves the caller's flag and turns registration on only for a runner with no parent. This
        // keeps the Player and Ginger prefabs and their parts out of the lookup.
        bool registerScene = register;
        register = parent == null;
        GameObject runner = Obj(name, parent, 0, -2);
        // The carrying body does not rotate.
        runner.AddComponent<Rigidbody2D>().fixedAngle = true;
        Box(runner, 1, 2);
        moveParts move = runner.AddComponent<moveParts>();
        // The mask 1 << 8 = 256 selects only the pad layer.
        move.mask = 1 << PadLayer;

        // The torso is a part of the runner itself and gets a colliding 0.8 by 1.2 box.
        GameObject torso = Part("Torso", runner, 0, -2, 0.8f, 1.2f, true);
        torso.AddComponent<Animator>();
        torso.AddComponent<TorsoManager>().ginger = ginger;
        // restInPeace and raajaIrti are already on the part, added by Part, so they are fetched
        // rather than added.
        torso.GetComponent<restInPeace>().isTorso = true;
        torso.GetComponent<raajaIrti>().isTorso = true;

        // A width of 0 gives the head no box. Passing isLimb false keeps its hinge on and leaves
        // out the limb component.
        GameObject head = Part("Head", torso, 0, -1, 0, 0, false, false);
        Head face = head.AddComponent<Head>();
        face.normal = new Sprite { name = "normal" };
        face.sad = new Sprite { name = "sad" };
        face.happy = new Sprite { name = "happy" };
        // The head gets three polygon colliders, one per face sprite. Only the normal one starts
        // enabled.
        face.normalP = head.AddComponent<PolygonCollider2D>();
        face.sadP = head.AddComponent<PolygonCollider2D>();
        face.sadP.enabled = false;
        face.happyP = head.AddComponent<PolygonCollider2D>();
        face.happyP.enabled = false;
        Set(head.AddComponent<HeadSpriteManager>(), "soini", new Sprite { name = "soini" });
        // JointMotor2D is a struct, so the motor is copied, changed and assigned back. Setting the
        // copy alone would leave the hinge unchanged.
        JointMotor2D motor = head.GetComponent<HingeJoint2D>().motor;
        motor.motorSpeed = -222;
        head.GetComponent<HingeJoint2D>().motor = motor;
        head.GetComponent<restInPeace>().isHead = true;
        head.GetComponent<raajaIrti>().isHead = true;
        head.GetComponent<raajaIrti>().HeadSprite = new Sprite { name = "broken" };
        if (ginger)
        {
            Obj("Mullet", head, 0, -0.8f).AddComponent<SpriteRenderer>();
            head.GetComponent<restInPeace>().gingerHead = true;
        }

        Part("ArmL", torso, -0.5f, -2, 0.3f, 1, false);
        GameObject arm = Part("ArmR", torso, 0.5f, -2, 0.3f, 1, false);
        // ArmHit is a trigger child of the right arm.
        Box(Obj("ArmHit", arm, 0.5f, -2.5f), 0.4f, 0.4f, true).gameObject.AddComponent<CollideDeads>();
        // Its bounceForce is (5, 5), against (5, 10) on the sweeper.
        Set(arm.transform.FindChild("ArmHit").GetComponent<CollideDeads>(), "bounceForce", new Vector2(5, 5));
        Part("LegL", torso, -0.2f, -2.5f, 0.3f, 0.6f, false);
        Part("LegR", torso, 0.2f, -2.5f, 0.3f, 0.6f, false);
        // The feet collide from the start, so touching the sand while running fouls.
        GameObject left = Part("FootL", torso, -0.2f, -2.9f, 0.3f, 0.2f, true);
        GameObject right = Part("FootR", torso, 0.2f, -2.9f, 0.3f, 0.2f, true);
        left.AddComponent<ponnistusJalka>().mov = move;
        right.AddComponent<ponnistusJalka>().mov = move;
        move.VasenPonnistusJalka = left.transform;
        move.OikeaPonnistusJalka = right.transform;
        // Restores the flag so objects built after a prefab runner are stored again.
        register = registerScene;
        return runner;
    }

    /// <summary>
    /// One ragdoll part: carried (kinematic) until take-off, breaks off its hinge, dies with the jumper.
    /// </summary>
    static GameObject Part(string name, GameObject parent, float x, float y, float width, float height, bool colliding, bool isLimb = true)
    {
        // Every part is tagged Player and placed on PartLayer, 9.
        GameObject part = Obj(name, parent, x, y);
        part.tag = "Player";
        part.layer = PartLayer;
        part.AddComponent<SpriteRenderer>();
        part.AddComponent<Rigidbody2D>().isKinematic = true;
        // Parts with a width of 0, such as the head, get no box.
        if (width > 0)
            Box(part, width, height).enabled = colliding;
        // No connected body is set here.
        HingeJoint2D hinge = part.AddComponent<HingeJoint2D>();
        // The limbs' hinges are off while the runner carries them; the Foul broadcast turns them on.
        hinge.enabled = !isLimb;
        if (isLimb)
            part.AddComponent<limb>();
        part.AddComponent<restInPeace>();
        raajaIrti irti = part.AddComponent<raajaIrti>();
        irti.irrotettava = hinge;
        // Sets putToEternalSleep on the raajaIrti component.
        irti.putToEternalSleep = true;
        return part;
    }

    static GameObject Bird(GameObject parent)
    {
        // The bird is a 1 by 1 trigger at (60, -3) and is given a Boost of (50, 10).
        GameObject bird = Obj("Bird", parent, 60, -3);
        Box(bird, 1, 1, true);
        bird.AddComponent<SpriteRenderer>();
        bird.AddComponent<FlyingThing>().Boost = new Vector2(50, 10);
        return bird;
    }

    static void Pool(string name, string item, bool animated)
    {
        BombPool pool = Obj(name).AddComponent<BombPool>();
        pool.Bombs = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            GameObject bomb = Obj(item + i, null, 0, 50);
            bomb.AddComponent<CircleCollider2D>().isTrigger = true;
            if (animated)
                bomb.AddComponent<Animator>();
            BombCollider blast = bomb.AddComponent<BombCollider>();
            blast.blastSpeed = 0.3f;
            blast.radius = 2;
            blast.isAnim = animated;
            bomb.AddComponent<ExplosionForce>();
            pool.Bombs[i] = bomb;
        }
    }

    static void SwitchButton(GameObject panel, string name, UnityAction action)
    {
        // Audio goes at x 1130 and any other name at x 1230.
        Button button = Button(panel, name, name == "Audio" ? 1130 : 1230, 500, action);
        SpriteSwap swap = button.gameObject.AddComponent<SpriteSwap>();
        swap.state1 = new Sprite { name = name + " on" };
        swap.state2 = new Sprite { name = name + " off" };
        // The image starts on the "on" sprite. Screen prints this sprite's name as the switch
        // state.
        button.GetComponent<Image>().sprite = swap.state1;
        // Added after the given action, so on each click the action runs before the sprite swap.
        button.onClick.AddListener(swap.aChangeState);
    }

    static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
    {
        GameObject go = new GameObject(name);
        // Uses Unity's object truth test, so a null parent leaves the object at the root.
        if (parent)
            go.transform.parent = parent.transform;
        // Set after parenting, so the coordinates are world positions, not offsets from the
        // parent.
        go.transform.position = new Vector3(x, y, z);
        if (register && !named.ContainsKey(name))
            named[name] = go;
        return go;
    }

    static RectTransform Ui(string name, GameObject parent, float x, float y)
    {
        // Builds a plain object and adds a RectTransform to it. Ui returns that RectTransform so
        // callers can position it or reach its GameObject.
        return Obj(name, parent, x, y).AddComponent<RectTransform>();
    }

    static Text Label(string name, GameObject parent, float x, float y, string text)
    {
        Text label = Ui(name, parent, x, y).gameObject.AddComponent<Text>();
        label.text = text;
        return label;
    }

    static Button Button(GameObject parent, string name, float x, float y, UnityAction action)
    {
        RectTransform rect = Ui(name, parent, x, y);
        // The Image goes on before the Button, so each button has a graphic. SwitchButton later
        // swaps this Image's sprite.
        rect.gameObject.AddComponent<Image>();
        Button button = rect.gameObject.AddComponent<Button>();
        button.onClick.AddListener(action);
        return button;
    }

    static BoxCollider2D Box(GameObject go, float width, float height, bool trigger = false)
    {
        BoxCollider2D box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        // Trigger boxes report overlaps instead of blocking.
        box.isTrigger = trigger;
        return box;
    }

    static AudioClip Clip(string name, float seconds = 0.5f)
    {
        // Mono at 44100 Hz: the default 0.5 seconds gives 22050 samples, and 120 seconds gives
        // 5,292,000.
        return AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);
    }

    /// <summary>
    /// Sets an inspector field, public or [SerializeField] private, as the scene file would.
    /// </summary>
    static void Set(object target, string field, object value)
    {
        // Walks up the base types because a NonPublic lookup does not return private fields
        // declared on a base class.
        for (Type type = target.GetType(); type != null; type = type.BaseType)
        {
            FieldInfo info = type.GetField(field, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            if (info != null)
            {
                info.SetValue(target, value);
                return;
            }
        }
        // Reached only when no type in the chain declares the field.
        throw new MissingFieldException(target.GetType().Name, field);
    }
}
