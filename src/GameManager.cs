/*
 * Runs one jump session of a ragdoll game as a scene-wide singleton. Awake and Start look up scene
 * objects by name, and other code reaches the manager through the static Instance. A runner state
 * number drives the flow: setRunnerState moves it forward, and Update reads it to accept boost
 * input from a touch or the Space key and to count down a three-second timer that calls
 * startEndScreen once the torso's forward speed stays under 1. useDeadBounce and useSandBounce
 * take a hit position, change body velocities, spend or refund boosts and fire pooled effects.
 * CreateNewPlayer saves the distance to the record holders, resets per-run state, spawns a fresh
 * body at the first torso's start position and points the camera, meters, referee and background
 * scrollers at it. The boost icon row shows the boosts left: changeIconState sets how many slots
 * exist, and setIconState enables one icon per unused boost.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    public GameObject spinEffect;
    /// <summary>
    /// Set in Awake to the first GameManager that wakes; read through Instance, including by
    /// UseBoost on itself.
    /// </summary>
    static private GameManager instance;


    /// <summary>
    /// When true, the end-screen timer drops twice per frame, the end screen is never slid in,
    /// jumps also count toward "Auto Jumps", and CreateNewPlayer leaves the records panel open.
    /// setAutoPlay toggles it.
    /// </summary>
    public bool autoPlay;
    public float tripTorque;
    public float jumpTorque;
    public float cameraSpeed;
    public float lateTorqueTime;
    /// <summary>
    /// Set by UseBoost and cleared by LupaBoostata; while it is true, CreateNewPlayer only sets
    /// newPlayerHetiKoKerkee, and Update retries once spin is false.
    /// </summary>
    public bool spin;
    public float breakSpeed;
    public Color deadColor;
    [Range(0f, 3)]
    public float numberOfBonusPerJumpper;
    [Range(0f, 3)]
    public float maxJumpBonusPerJumpper;
    /// <summary>
    /// Seconds the torso must stay slower than 1 on x before the end screen starts; CreateNewPlayer
    /// puts it back to 3.
    /// </summary>
    float timeToEndScreen = 3f;
    [Range(0f, 3)]
    public float bounce;
    [Range(0f, 3)]
    public float deadBodyBounciness;
    [Range(0f, 10)]
    public float sandFriction;
    public float headMotorRange;
    public float minVelocityX;
    AudioManager audioManager;
    public Vector2 jumpForce;
    public Vector2 BoostForce;
    public Vector2 negativeBoostForce;
    public Vector2 trip;
    public Vector2 lintuBonus;
    public Vector2 supportForce;
    public Vector2 moveForce;
    public Vector2 hingeJointsMotorRange_min_max;
    public bool useMotors;
    /// <summary>
    /// Set by setFoul and cleared only by CreateNewPlayer; while it is set, getRunnerState reports
    /// 10 and Update calls Foul on the parent's moveParts every frame.
    /// </summary>
    public bool _foul;
    public int jumpCount;

    public GameObject player;
    public bool deadBounce;
    public bool sandBounce;



    public bool menuOpen;
    //Boostata
    public bool lupaBoostata;
    //torso
    GameObject currentTorso;
    TorsoManager currentTorsoManager;
    //Iconit
    [SerializeField]
    Image[] arrayOfBoostIcon;

    //New player creation
    GameObject newPlayer;
    /// <summary>
    /// Delay in seconds before resetDeadBounce clears deadBounce, so only one dead bounce is
    /// handled per window.
    /// </summary>
    public float ResetDeadBounceTime;
    /// <summary>
    /// Set by UseBoost and cleared only by LupaBoostata, so a second boost is refused until that
    /// runs, even if two inputs arrive in the same frame.
    /// </summary>
    bool varaTuplaBoostinEsto = false;

    /// <summary>
    /// Progress of the current runner: 0 before the run, 1 running, 2 after the jump starts, 4 once
    /// the end screen starts, 10 after a foul; Update accepts boosts only at 2 and 3.
    /// </summary>
    int runnerState = 0;
    /// <summary>
    /// Start position of the first torso, captured in initialize; every spawned runner is placed
    /// here.
    /// </summary>
    Vector3 alku;



    CameraChase cameraChase;

    //Kaukomittari

    Distance distanceMeter;
    Distance distanceMeter2;
    FoulEvetSystem foulEventSystem;
    public powerMeterEnd powerMeter;

    //Tehojen maskit
    public LayerMask riseMask;

    /// <summary>
    /// Cleared by startEndScreen so the countdown runs only once per runner; CreateNewPlayer sets
    /// it again.
    /// </summary>
    bool checkForEndScreen = true;
    //player counter
    int jumpperCount = 0;
    int totalJumpperCount = 0;


    bool IsDead;
    Head head;
    Referee referee;

    //end screen
    EndScreen endScreen;
    EndScreen recordsSceen;

    /// <summary>
    /// The record holders get the distance meter's reading both when the end screen starts and when
    /// CreateNewPlayer replaces a runner.
    /// </summary>
    todaysBest todaysBest;
    AllTimeBest allTimeBest;

    /// <summary>
    /// Read through PartBonus, which halves it on every read; CreateNewPlayer assigns hundred back
    /// to it.
    /// </summary>
    Vector2 partBonus = new Vector2(100, 100);
    Vector2 hundred = new Vector2(100, 100);

    private Rigidbody2D TorsoRigidbody;
    private Rigidbody2D HeadRigidbody;

    /// <summary>
    /// Grows by 2% on every read of DeadBounceBonus, capped at 2. From 1.5 it takes 15 reads to
    /// reach the cap, since 1.5 × 1.02^15 ≈ 2.02.
    /// </summary>
    float deadBounceBonus = 1.5f;
    /// <summary>
    /// Lowered by 0.1 on every read of SandBounceBonus; CreateNewPlayer sets it to 1.1.
    /// </summary>
    float sandBounceBonus = 1.2f;
    Text playerCount;

    /// <summary>
    /// Boosts spent from the current icon row. UseBoost and Update compare it against
    /// activeBoostIconLenght, and setIconState uses it to decide how many icons stay lit.
    /// </summary>
    int boostCount = 1;
    /// <summary>
    /// Multiplies jumpForce in UseBoost; starts at 1 and grows per runner through
    /// numberOfBonusPerJumpper.
    /// </summary>
    float playerCountBonus = 1;

    //records manager jotta pystyy manipuloimaan recordseja
    RecordsManager recordsManager;
    RecordName records;

    /// <summary>
    /// A CreateNewPlayer request that arrived during a spin; Update replays it once spin is false.
    /// </summary>
    bool newPlayerHetiKoKerkee = false;
    public GameObject Ginger;
    /// <summary>
    /// Bodies checked by the sleep passes; only bodies listed here are ever put to sleep by this
    /// class.
    /// </summary>
    public List<Rigidbody2D> allRigidBodiesInScene;
    /// <summary>
    /// Cleared whenever createNewTorso spawns a body and set only by customTorso.
    /// </summary>
    public bool doNotRandomize;
    simpleBgScroll bgScroll;

    BonusManager bonusManager;

    /// <summary>
    /// The three pools are filled in Start and used by dead bounces and useBomb, sand bounces, and
    /// useBlast/useJointBreak.
    /// </summary>
    BombPool bombPool;
    BombPool sandPool;
    BombPool blastPool;

    GameObject iconAnimation;
    public int startIconstate;

    /// <summary>
    /// Half the visible width in world units (orthographicSize × aspect), set in Start; a size of 5
    /// at 16:9 gives about 8.89. The sleep pass leaves bodies within this distance of the torso
    /// awake.
    /// </summary>
    public float distanceOutOFscreen;

    /// <summary>
    /// Number of icon slots shown, from 0 to 5, set by changeIconState; a boost is allowed only
    /// while BoostCount is below it.
    /// </summary>
    int activeBoostIconLenght = 1;

    /// <summary>
    /// Icon layout code from -3 to 2, giving 0 to 5 slots; any other value makes setIconState fall
    /// back to the three-slot layout.
    /// </summary>
    public int boostState = -1;
    int currentEmptyBoostIconContainer = 0;
    BoostSoulManager boostsoulmanager;

    /// <summary>
    /// Allows one boost refund from a dead bounce. useDeadBounce clears it, UseBoost does nothing
    /// while it is false, and resetCanGetBoost and CreateNewPlayer set it again.
    /// </summary>
    bool canGetMoreBoost = true;

    public bool isTutorial;

    Tutorial tutorial;


    public int TestJumpCount;
    
    
    
    /// <summary>
    /// The setter checks the stored value before writing the new one. The end screen therefore
    /// starts on the first assignment after the timer is already at or below zero, and the incoming
    /// value is what ends up stored. Assigning 3 also triggers it when the old value was spent.
    /// </summary>
    public float TimeToEndScreen
    {
        get
        {
            return timeToEndScreen; 
        }
        set
        {
            if (timeToEndScreen <= 0) { startEndScreen(); timeToEndScreen = 3; }
            timeToEndScreen = value; 
        }
    }

    public static GameManager Instance
    {
        get { return instance; }
    }
    /// <summary>
    /// Each read halves the stored vector and returns the result, so successive reads from
    /// (100,100) give (50,50), (25,25), (12.5,12.5).
    /// </summary>
    public Vector2 PartBonus
    {
        get
        {
            partBonus = partBonus / 2;
            return partBonus;
        }
    }
    /// <summary>
    /// Each read raises the bonus by 2% before returning it: 1.5 reads as 1.53, then 1.5606, and it
    /// stops at 2.
    /// </summary>
    public float DeadBounceBonus
    {
        get
        {
            deadBounceBonus *= 1.02f;
            if (deadBounceBonus >= 2)
            {
                deadBounceBonus = 2;
            }
            return deadBounceBonus;
        }
    }

    /// <summary>
    /// Each read lowers the bonus by 0.1 before returning it, with no lower bound in the getter:
    /// from 1.2 it returns 1.1, 1.0, 0.9.
    /// </summary>
    public float SandBounceBonus
    {
        get
        {
            sandBounceBonus -= 0.1f;
            return sandBounceBonus;

        }
    }


    /// <summary>
    /// Loads the scene at build index 1 through the old Application.LoadLevel API.
    /// </summary>
    public  void loadTutorial()
    {
        Application.LoadLevel(1);
    }

    public void resetCanGetBoost()
    {
        canGetMoreBoost = true;
    }

    /// <summary>
    /// The field changes at once, so Update's checks see the new count right away, but the icon
    /// refresh is delayed by boostsoulmanager.speed seconds through a string-based Invoke.
    /// </summary>
    public int BoostCount
    {
        get { return boostCount; }
        set { boostCount = value; Invoke("setIconState", boostsoulmanager.speed ); }
    }

    
    
    /// <summary>
    /// initialize is called in both branches, so a duplicate also runs its lookups before Unity
    /// removes it at the end of the frame.
    /// </summary>
    void Awake()
    {
        // The first object is the instance; a later one is destroyed while it exists.
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(this.gameObject);
        }
        initialize();
    }
    
    

    /// <summary>
    /// Finds objects by exact scene name or tag; if any name is missing, the chained GetComponent
    /// throws. "Torso" must be found first, because the start position, torso manager and torso
    /// rigidbody are all read from it. setIconState runs here with the default boostState of -1 and
    /// boostCount of 1, lighting icon 0 and dimming icon 1, before Start applies the real layout.
    /// </summary>
    void initialize()
    {
        //preventDevicetimeOut
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        currentTorso = GameObject.Find("Torso");

        records = GameObject.Find("TITLE").GetComponent<RecordName>();

        todaysBest = GameObject.Find("tbs").GetComponent<todaysBest>();
        allTimeBest = GameObject.Find("atb").GetComponent<AllTimeBest>();

        audioManager = GetComponent<AudioManager>();
        referee = GameObject.Find("Tuomari").GetComponent<Referee>();
        
        HeadRigidbody = GameObject.Find("Head").GetComponent<Rigidbody2D>();

        endScreen = GameObject.Find("EndScreen").GetComponent<EndScreen>();

        currentTorsoManager = currentTorso.GetComponent<TorsoManager>();
        head = GameObject.Find("Head").GetComponent<Head>();
        distanceMeter = GameObject.Find("Distance").GetComponent<Distance>();
        distanceMeter2 = GameObject.Find("Distance2").GetComponent<Distance>();
        foulEventSystem = GetComponent<FoulEvetSystem>();
        alku = currentTorso.transform.position;
        cameraChase = Camera.main.GetComponent<CameraChase>();

        TorsoRigidbody = currentTorso.GetComponent<Rigidbody2D>();
        playerCount = GameObject.Find("PlayerCount").GetComponent<Text>();

        setIconState();
        bonusManager = GameObject.Find("BonusManager").GetComponent<BonusManager>();

        iconAnimation = GameObject.Find("BoostIcon6");
        iconAnimation.SetActive(false);

        boostsoulmanager = GameObject.Find("BoostSoulManager").GetComponent<BoostSoulManager>();

        // GetInt returns 0 for a key that was never stored, so only the first launch starts in
        // tutorial mode; writing 1 makes later launches skip it. Both branches fetch the Tutorial,
        // so the tutorial reference is normally set even outside tutorial mode.
        if (PlayerPrefs.GetInt("FirstTime") == 0)
        {
            tutorial = GameObject.FindWithTag("Tutorial").GetComponent<Tutorial>();
            isTutorial = true;
            tutorial.gameObject.SetActive(true);

            PlayerPrefs.SetInt("FirstTime", 1);

        }
        else
        {
            tutorial = GameObject.FindWithTag("Tutorial").GetComponent<Tutorial>();
            isTutorial = false;
            tutorial.gameObject.SetActive(false);
        }
    }



    /// <summary>
    /// Runs after every Awake. It needs Camera.main and the named pools and panels.
    /// </summary>
    void Start()
    {
        distanceOutOFscreen = Camera.main.orthographicSize * Camera.main.aspect;

        recordsSceen = GameObject.Find("Hall of Fame").GetComponent<EndScreen>();
        bgScroll = GameObject.Find("Plane 2").GetComponent<simpleBgScroll>();

        bombPool = GameObject.Find("BombPool").GetComponent<BombPool>();
        bombPool.InitializeBombs();

        sandPool = GameObject.Find("SandPool").GetComponent<BombPool>();
        sandPool.InitializeBombs();

        blastPool = GameObject.Find("BlastGlowPool").GetComponent<BombPool>();
        blastPool.InitializeBombs();

        // changeIconState resets boostCount to 0, and the next steps set it to 1. With
        // startIconstate 0 this gives 3 slots, icons 0 and 1 lit, and two boosts left, because
        // Update needs BoostCount < 3.
        activeBoostIconLenght = 0;
        changeIconState(startIconstate);
        boostCount = 1;
        setIconState();
        // The first pass runs after 1 second and then every 5 seconds, until the object is
        // disabled or destroyed.
        InvokeRepeating("putAllRigidBodiesToSleepBehindPlayer", 1, 5);

        

    }




    void Update()
    {
        
        // runnerState and the tutorial notice change only once per foul, but the parent's Foul
        // call repeats every frame while _foul stays set.
        if (_foul)
        {
            if (transform.parent != null) { transform.parent.GetComponent<moveParts>().Foul(); }
            
            if (runnerState != 10)
            {
                if (isTutorial) { tutorial._foul(); }
                runnerState = 10;
        }
            
        }

        if (runnerState <= 1)
        {
            // A runner that is still at state 0 or 1 after passing x = 50 has not jumped in time
            // and is fouled; the runner's own Foul also lets the body go limp.
            if (TorsoRigidbody.transform.position.x  > 50){ currentTorso.transform.parent.GetComponent<moveParts>().Foul(); }
            
            }
        
            

        // Replays a new-player request that CreateNewPlayer deferred because the body was still
        // spinning.
        if (newPlayerHetiKoKerkee && !spin)
        { newPlayerHetiKoKerkee = false; CreateNewPlayer(); }

        if (runnerState > 1)
        {
            if (lupaBoostata)
            {
                if (runnerState == 2 || runnerState == 3)
                    {
                    if (Input.touchCount > 0)
                    {
                        // Only the first touch's release counts, and not while a menu is open; the
                        // Space key below ignores menuOpen.
                        if (Input.GetTouch(0).phase == TouchPhase.Ended && BoostCount < activeBoostIconLenght && !menuOpen)
                        {
                            UseBoost();
                        }

                    }
                    if (Input.GetKeyDown(KeyCode.Space) && BoostCount < activeBoostIconLenght)
                    {
                        UseBoost();
                    }

                }
                }
            // getRunnerState returns 10 during a foul, so the countdown also runs then, but
            // startEndScreen returns at once for fouls and tutorials. A speed of 1 or more puts
            // the timer back at 3, so only continuous slowness for 3 seconds ends the run, or 1.5
            // seconds in autoPlay.
            if (checkForEndScreen)
            {
                if (getRunnerState() >= 2) 
                    {
                    if (TorsoRigidbody.velocity.x < 1)
                    {
                        if (autoPlay)
                        {
                            TimeToEndScreen -= Time.deltaTime;
                        }
                        TimeToEndScreen -= Time.deltaTime;
                    }
                        
                    else { TimeToEndScreen = 3; }
                    }
                }
        }
    }
    

    /// <summary>
    /// Maps newState -3 to 2 onto 0 to 5 visible icon containers by toggling each icon's parent,
    /// then resets boostCount to 0 so all shown icons light up. An unknown value prints "Default"
    /// and leaves the slot count and boost count as they were. arrayOfBoostIcon needs at least five
    /// entries.
    /// </summary>
    public void changeIconState(int newState)
    {
        boostState = newState;

        switch (boostState)
        {

            case -3:
                arrayOfBoostIcon[0].transform.parent.gameObject.SetActive(false);
                arrayOfBoostIcon[1].transform.parent.gameObject.SetActive(false);
                arrayOfBoostIcon[2].transform.parent.gameObject.SetActive(false);
                arrayOfBoostIcon[3].transform.parent.gameObject.SetActive(false);
                arrayOfBoostIcon[4].transform.parent.gameObject.SetActive(false);
                boostCount = 0;
                activeBoostIconLenght = 0;
                break;

            case -2:
                arrayOfBoostIcon[0].transform.parent.gameObject.SetActive(true);
                arrayOfBoostIcon[1].transform.parent.gameObject.SetActive(false);
                arrayOfBoostIcon[2].transform.parent.gameObject.SetActive(false);
                arrayOfBoostIcon[3].transform.parent.gameObject.SetActive(false);
                arrayOfBoostIcon[4].transform.parent.gameObject.SetActive(false);
                boostCount = 0;
                activeBoostIconLenght = 1;
                break;

            case -1:
                arrayOfBoostIcon[0].transform.parent.gameObject.SetActive(true);
                arrayOfBoostIcon[1].transform.parent.gameObject.SetActive(true);
                arrayOfBoostIcon[2].transform.parent.gameObject.SetActive(false);
                arrayOfBoostIcon[3].transform.parent.gameObject.SetActive(false);
                arrayOfBoostIcon[4].transform.parent.gameObject.SetActive(false);
                boostCount = 0;
                activeBoostIconLenght = 2;
                break;

            case 0:
                arrayOfBoostIcon[0].transform.parent.gameObject.SetActive(true);
                arrayOfBoostIcon[1].transform.parent.gameObject.SetActive(true);
                arrayOfBoostIcon[2].transform.parent.gameObject.SetActive(true);
                arrayOfBoostIcon[3].transform.parent.gameObject.SetActive(false);
                arrayOfBoostIcon[4].transform.parent.gameObject.SetActive(false);
                boostCount = 0;
                activeBoostIconLenght = 3;
                break;

            case 1:
                arrayOfBoostIcon[0].transform.parent.gameObject.SetActive(true);
                arrayOfBoostIcon[1].transform.parent.gameObject.SetActive(true);
                arrayOfBoostIcon[2].transform.parent.gameObject.SetActive(true);
                arrayOfBoostIcon[3].transform.parent.gameObject.SetActive(true);
                arrayOfBoostIcon[4].transform.parent.gameObject.SetActive(false);
                boostCount = 0;
                activeBoostIconLenght = 4;
                break;

            case 2:
                arrayOfBoostIcon[0].transform.parent.gameObject.SetActive(true);
                arrayOfBoostIcon[1].transform.parent.gameObject.SetActive(true);
                arrayOfBoostIcon[2].transform.parent.gameObject.SetActive(true);
                arrayOfBoostIcon[3].transform.parent.gameObject.SetActive(true);
                arrayOfBoostIcon[4].transform.parent.gameObject.SetActive(true);
                boostCount = 0;
                activeBoostIconLenght = 5;
                break;

            default:
                print("Default");
                break;

        }

        setIconState();
    }

    /// <summary>
    /// Applies the layout chosen by boostState, turning off icons from the highest index down as
    /// boosts are spent; an unknown state uses the three-slot layout.
    /// </summary>
    void setIconState()
    {
        switch (boostState)
        {

            case -3:
                iconStateMinus3();
                break;

            case -2:
                iconStateMinus2();
                break;

            case -1:
                iconStateMinus1();
                break;

            case 0:
                iconState0();
                break;

            case 1:
                iconState1();
                break;

            case 2:
                iconState2();
                break;

            default:
                iconState0();
                break;
          }
    }


    /// <summary>
    /// Lit icons equal slots minus spent boosts; a boostCount with no matching branch leaves the
    /// icons as they were.
    /// </summary>
    void iconStateMinus3()
    {
        if (boostCount == 0)
        {
            arrayOfBoostIcon[0].enabled = false;
        }
    }
    void iconStateMinus2()
    {
        if (boostCount == 0)
        {
            arrayOfBoostIcon[0].enabled = true;
        }
        else if (boostCount == 1)
        {
            arrayOfBoostIcon[0].enabled = false;
        }
    }
    void iconStateMinus1()
    {
        if (boostCount == 0)
        {
            arrayOfBoostIcon[0].enabled = true;
            arrayOfBoostIcon[1].enabled = true;
        }
        else if (boostCount == 1)
        {
            arrayOfBoostIcon[0].enabled = true;
            arrayOfBoostIcon[1].enabled = false;
        }
        else if (boostCount == 2)
        {
            arrayOfBoostIcon[0].enabled = false;
            arrayOfBoostIcon[1].enabled = false;
        }
    }
    void iconState0()
    {
        if (boostCount == 0)
        {
            arrayOfBoostIcon[0].enabled = true;
            arrayOfBoostIcon[1].enabled = true;
            arrayOfBoostIcon[2].enabled = true;
        }
        else if (boostCount == 1)
        {
            arrayOfBoostIcon[0].enabled = true;
            arrayOfBoostIcon[1].enabled = true;
            arrayOfBoostIcon[2].enabled = false;
        }
        else if (boostCount == 2)
        {
            arrayOfBoostIcon[0].enabled = true;
            arrayOfBoostIcon[1].enabled = false;
            arrayOfBoostIcon[2].enabled = false;
        }
        else if (boostCount == 3)
        {
            arrayOfBoostIcon[0].enabled = false;
            arrayOfBoostIcon[1].enabled = false;
            arrayOfBoostIcon[2].enabled = false;
        }
    }

    /// <summary>
    /// Example: with 4 slots and 2 boosts spent, icons 0 and 1 stay lit and icons 2 and 3 are off.
    /// </summary>
    void iconState1()
    {
        if (boostCount == 0)
        {
            arrayOfBoostIcon[0].enabled = true;
            arrayOfBoostIcon[1].enabled = true;
            arrayOfBoostIcon[2].enabled = true;
            arrayOfBoostIcon[3].enabled = true;
        }
        else if (boostCount == 1)
        {
            arrayOfBoostIcon[0].enabled = true;
            arrayOfBoostIcon[1].enabled = true;
            arrayOfBoostIcon[2].enabled = true;
            arrayOfBoostIcon[3].enabled = false;
        }  
        else if (boostCount == 2)
        {
            arrayOfBoostIcon[0].enabled = true;
            arrayOfBoostIcon[1].enabled = true;
            arrayOfBoostIcon[2].enabled = false;
            arrayOfBoostIcon[3].enabled = false;
        } 
        else if (boostCount == 3)
        {
            arrayOfBoostIcon[0].enabled = true;
            arrayOfBoostIcon[1].enabled = false;
            arrayOfBoostIcon[2].enabled = false;
            arrayOfBoostIcon[3].enabled = false;
        }
        else if (boostCount == 4)
        {
            arrayOfBoostIcon[0].enabled = false;
            arrayOfBoostIcon[1].enabled = false;
            arrayOfBoostIcon[2].enabled = false;
            arrayOfBoostIcon[3].enabled = false;
        }
    }

    void iconState2()
    {
        if (boostCount == 0)
        {
            arrayOfBoostIcon[0].enabled = true;
            arrayOfBoostIcon[1].enabled = true;
            arrayOfBoostIcon[2].enabled = true;
            arrayOfBoostIcon[3].enabled = true;
            arrayOfBoostIcon[4].enabled = true;
        }
        else if (boostCount == 1)
        {
            arrayOfBoostIcon[0].enabled = true;
            arrayOfBoostIcon[1].enabled = true;
            arrayOfBoostIcon[2].enabled = true;
            arrayOfBoostIcon[3].enabled = true;
            arrayOfBoostIcon[4].enabled = false;
        }
        else if (boostCount == 2)
        {
            arrayOfBoostIcon[0].enabled = true;
            arrayOfBoostIcon[1].enabled = true;
            arrayOfBoostIcon[2].enabled = true;
            arrayOfBoostIcon[3].enabled = false;
            arrayOfBoostIcon[4].enabled = false;
        }
        else if (boostCount == 3)
        {
            arrayOfBoostIcon[0].enabled = true;
            arrayOfBoostIcon[1].enabled = true;
            arrayOfBoostIcon[2].enabled = false;
            arrayOfBoostIcon[3].enabled = false;
            arrayOfBoostIcon[4].enabled = false;
        }
        else if (boostCount == 4)
        {
            arrayOfBoostIcon[0].enabled = true;
            arrayOfBoostIcon[1].enabled = false;
            arrayOfBoostIcon[2].enabled = false;
            arrayOfBoostIcon[3].enabled = false;
            arrayOfBoostIcon[4].enabled = false;
        }
        else if (boostCount == 5)
        {
            arrayOfBoostIcon[0].enabled = false;
            arrayOfBoostIcon[1].enabled = false;
            arrayOfBoostIcon[2].enabled = false;
            arrayOfBoostIcon[3].enabled = false;
            arrayOfBoostIcon[4].enabled = false;
        }
    }
    /// <summary>
    /// Sleeps every awake listed body below y = -5, wherever it is on x; CreateNewPlayer runs this
    /// before spawning.
    /// </summary>
    void putAllRigidBodiesToSleep()
    {
        foreach (Rigidbody2D rb in allRigidBodiesInScene)
        {
            if (!rb.IsSleeping())
                {
                if (rb.transform.position.y < -5)
                {
                    rb.Sleep();
                }
            }
        }
    }

    /// <summary>
    /// Skips bodies within distanceOutOFscreen of the current torso on x and sleeps the rest below
    /// y = -5. With the torso at x 100 and a distance of 8.89, a body at x 95 is skipped, while one
    /// at x 85 and y -6 is put to sleep.
    /// </summary>
    void putAllRigidBodiesToSleepBehindPlayer()
    {
        
        foreach (Rigidbody2D rb in allRigidBodiesInScene)
        {

            if (!rb.IsSleeping())
            {
                if (!(rb.transform.position.x < GetTorso().position.x - distanceOutOFscreen))
                {
                    if (!(rb.transform.position.x > GetTorso().position.x + distanceOutOFscreen)) {
                        continue;
                    }
                }
                if (rb.transform.position.y < -5)
                {
                    rb.Sleep();
                }
            }
        }

    }
    /// <summary>
    /// Reopens boosting and ends the spin, which also lets a deferred CreateNewPlayer run on the
    /// next Update; the effect is moved to (0,2,0) and hidden.
    /// </summary>
    void LupaBoostata()
    {
        lupaBoostata = true;
        spin = false;
        varaTuplaBoostinEsto = false;
        //effect
        
    
        spinEffect.transform.position = Vector3.up * 2;
        spinEffect.SetActive(false);
        

    }
    /// <summary>
    /// Invoked 0.5 seconds after state 2 starts, and called at the end of a dead bounce, so a
    /// refunded boost can be used again.
    /// </summary>
    void LupaBoostataJumpStart()
    {
        lupaBoostata = true;
    }

    public void iconAnimationActive()
    { iconAnimation.SetActive(true); }
    /// <summary>
    /// Runs at most once until LupaBoostata clears varaTuplaBoostinEsto, and never after a refund
    /// has been taken. Setting TimeToEndScreen keeps a boosted body from ending the run.
    /// </summary>
    void UseBoost()
    {

        if (!canGetMoreBoost) { return; }
        
        if (!varaTuplaBoostinEsto)
        {
            varaTuplaBoostinEsto = true;
            spin = true;

            if (isTutorial) { tutorial._usedBoost(); }
            //Effect

            TimeToEndScreen = 3;

            Vector2 extraPush = new Vector2(17, 0);

            spinEffect.transform.position = currentTorso.transform.position;
            spinEffect.SetActive(true);

            // A falling torso has its vertical speed mirrored upward, and the extra push becomes
            // (3,4) instead of (17,0). With jumpForce (10,20), a bonus of 1.5 and a falling torso,
            // the impulse is (15,30) + (3,4) = (18,34).
            if (TorsoRigidbody.velocity.y < 0)
            {
                Vector2 mirrored = TorsoRigidbody.velocity;
                mirrored.y = -mirrored.y;
                TorsoRigidbody.velocity = mirrored;
                extraPush = new Vector2(3, 4);
            }

            // The same impulse goes to every listed body part and then to the torso rigidbody.
            addForceToAllBodyParts(jumpForce * Instance.getPlayerCountBonus() + extraPush);
            TorsoRigidbody.AddForce(jumpForce * Instance.getPlayerCountBonus() + extraPush, ForceMode2D.Impulse);
            currentTorsoManager.randomEffects();
            audioBoostJump();
            // Goes through the property, so the icon refresh follows after the soul animation
            // delay.
            BoostCount++;
            lupaBoostata = false;

            currentTorsoManager.spin();



        }

    }

    /// <summary>
    /// Adds the force as an impulse to each rigidbody in the current TorsoManager's BodyParts.
    /// </summary>
    public void addForceToAllBodyParts(Vector2 Force)
    {
        foreach (Rigidbody2D rb in currentTorsoManager.BodyParts)
        {
            rb.AddForce(Force, ForceMode2D.Impulse);
        }
    }

    /// <summary>
    /// Raises each body part's and the torso's horizontal speed to 100 where it is lower and keeps
    /// vertical speed: x 40 becomes 100, and x 120 is left alone.
    /// </summary>
    public void setPartsVelocity(Vector2 velocity)
    {
        foreach (Rigidbody2D rb in currentTorsoManager.BodyParts)
        {
            if (rb.velocity.x < 100)
            {
                Vector2 newV = rb.velocity;
                newV.x = 100f;
                rb.velocity = newV;
            }
        }
        if (TorsoRigidbody.velocity.x < 100)
        {
            Vector2 newV = TorsoRigidbody.velocity;
            newV.x = 100f;
            TorsoRigidbody.velocity = newV;
        }
    }
    /// <summary>
    /// Ignored during a foul, and at most once per ResetDeadBounceTime window because of
    /// deadBounce.
    /// </summary>
    public void useDeadBounce(Vector3 pos)
    {
        if (_foul) { return; }

        if (!deadBounce)
        {
            deadBounce = true;

            // Refunds one spent boost when boosting is open and the refund is unused. The icon
            // index is slots minus remaining spent count minus 1: with 3 slots and the count going
            // from 2 to 1, the index is 1, the highest icon iconState0 lights at count 1. The soul
            // flies from the hit to that icon.
            if (BoostCount != 0 && lupaBoostata && canGetMoreBoost)
            {
                // Tests the Tutorial reference, not isTutorial, so the call happens whenever the
                // component was found.
                if (tutorial) { tutorial._hit3(); }
                canGetMoreBoost = false;
               
                BoostCount--;

                currentEmptyBoostIconContainer = activeBoostIconLenght - boostCount - 1;

                boostsoulmanager.useBoost(pos, arrayOfBoostIcon[currentEmptyBoostIconContainer].rectTransform.position);
            }

            bombPool.UseBomb(pos);

            Invoke("resetDeadBounce", ResetDeadBounceTime);

            audioDeadBounce();
            RandomizeTorso();

            // Read once per bounce, which also raises the stored bonus for the next bounce.
            float bonus = DeadBounceBonus;

            // Each part keeps at least 20 forward speed and has its vertical speed flipped.
            foreach (Rigidbody2D rb in currentTorsoManager.BodyParts)
            {
                Vector2 MiloIndika = rb.velocity;
                if (rb.velocity.x < 20)
                {
                    MiloIndika.x = 20;
                }
                MiloIndika.y = -MiloIndika.y;
                rb.velocity = MiloIndika;
            }
            Vector2 bounceVelocity = TorsoRigidbody.velocity;

            if (bounceVelocity.x < 20)
            {
                bounceVelocity.x = 20;
            }
            // The torso is mirrored upward with 20 more, and its forward speed is scaled then
            // raised by 40; with x = 20 and bonus = 1.53 this gives 70.6.
            bounceVelocity.y = -bounceVelocity.y + 20;
            bounceVelocity.x = bounceVelocity.x * bonus + 40;

            TorsoRigidbody.velocity = bounceVelocity;

            // The head gets an impulse equal to its own velocity with x scaled by the bonus: a
            // velocity of (10,-5) with a bonus of 1.53 gives an impulse of (15.3,-5).
            bounceVelocity = HeadRigidbody.velocity;

            bounceVelocity.x = bounceVelocity.x * bonus;
            HeadRigidbody.AddForce(bounceVelocity, ForceMode2D.Impulse);


            LupaBoostataJumpStart();
        }

    }
    public void useBlast(Vector3 pos)
    {
        blastPool.UseBomb(pos);
    }

    public void useBomb(Vector3 pos)
    {
        bombPool.UseBomb(pos);
    }
    public void useJointBreak(Vector3 pos)
    {
        useBlast(pos);
    }
    /// <summary>
    /// Skipped after the end screen starts, when the torso moves slower than 2 on x, or when it is
    /// above y = -5. Otherwise it plays one sand effect and sound per 0.5-second window; velocities
    /// are left unchanged.
    /// </summary>
    public void useSandBounce(Vector3 pos)
    {
        if (getRunnerState() == 4) { return; }

        if (TorsoRigidbody.velocity.x < 2 || currentTorso.transform.position.y > -5) { return; }

        if (!sandBounce)
        {
            sandPool.UseBomb(pos);
            
            sandBounce = true;
            audioSandBounce();
            Invoke("resetSandBounce", 0.5f);
        }
        if (_foul) { return; }



    }
    void resetDeadBounce()
    {
        deadBounce = false;
    }
    void resetSandBounce()
    {
        sandBounce = false;
    }
    /// <summary>
    /// Shows the new count, offers it to the statistics for the best count in one game, and lets
    /// BonusManager check for a bonus.
    /// </summary>
    void increasePlayerCount()
    {
        jumpperCount++;
        playerCount.text = jumpperCount.ToString();
        StatisticsManager.Instance.checkIfIsBetter_Int("Max jumpper count in one game", jumpperCount);
        bonusForJumppers();
    }

    /// <summary>
    /// Uses the inspector value TestJumpCount as the runner count and runs the bonus check.
    /// </summary>
    void TestBonusForJumpper()
    {
        jumpperCount = TestJumpCount;
        bonusForJumppers();
    }

    void bonusForJumppers()
    {
        bonusManager.checkForBonus(); // checkForBonus bonus every jumpper
    }

    /// <summary>
    /// During states 2 and 3 it returns before any counting while the torso is still short of x 46.
    /// At state 2 or higher a spinning body defers the request; otherwise the old run is recorded
    /// and reset and a new body replaces it. increasePlayerCount runs after that block whenever no
    /// earlier return was taken.
    /// </summary>
    public void CreateNewPlayer()
    {
        if (isTutorial) { tutorial.enableTexts(); }
        if (runnerState == 2 || runnerState == 3)
        {
            //underHill
            if (currentTorso.transform.position.x < 46f) { return; }
        }
        if (menuOpen && !autoPlay) { zzzzzzDisableRecordsScreen(); }
        if (runnerState >= 2)
        {
            
                if (spin)
                {
                    newPlayerHetiKoKerkee = true;
                    return;
                }

                this.todaysBest.setCurrentBest(distanceMeter.getDistanceMeter());
                allTimeBest.setAllTimeBest(distanceMeter.getDistanceMeter());

                newPlayerHetiKoKerkee = false;

                if (tutorial) { tutorial._useNextJumpper(); }

                canGetMoreBoost = true;
                lupaBoostata = false;
                // Vector2 is a struct, so this copies (100,100) and later halving through
                // PartBonus leaves hundred unchanged.
                partBonus = hundred;
                timeToEndScreen = 3;
                powerMeter.reset();
                setIconState();
                spinEffect.transform.position = Vector3.up * 10;

                
                if (playerCountBonus < maxJumpBonusPerJumpper)
                {
                    playerCountBonus += numberOfBonusPerJumpper;
                }
                
                endScreen.SlideOut();

                IsDead = true;
                foulEventSystem.RestInPeacex();


                sandBounceBonus = 1.1f;
                checkForEndScreen = true;

                runnerState = 0;
                _foul = false;

                putAllRigidBodiesToSleep();

                // The new prefab must contain a child at "Torso" and one at "Torso/Head"; every
                // cached reference is switched to them before the camera, meters and scrollers are
                // retargeted.
                createNewTorso();

                referee._setRunner(newPlayer.GetComponent<moveParts>());
           
                currentTorso = newPlayer.transform.FindChild("Torso").gameObject;
                TorsoRigidbody = currentTorso.GetComponent<Rigidbody2D>();
                currentTorsoManager = newPlayer.transform.FindChild("Torso").GetComponent<TorsoManager>();
                head = newPlayer.transform.FindChild("Torso/Head").GetComponent<Head>();
                HeadRigidbody = head.GetComponent<Rigidbody2D>();
                cameraChase.setNewTarget(currentTorso.transform);

                distanceMeter.ChangeTarget(currentTorso.transform);
                distanceMeter2.ChangeTarget(currentTorso.transform);

                bgScroll.reset(TorsoRigidbody);
                FindObjectOfType<BackgroundScroll>().reset(TorsoRigidbody);
                FindObjectOfType<MasterBGscroller>().newPlayer(TorsoRigidbody, newPlayer.GetComponent<Rigidbody2D>());
                FindObjectOfType<LightMaster>().reset();
                

                audioManager.reset();

                if (menuOpen && autoPlay)
                {
                    records._UpdateCurrentRecord();
                }
            }
            increasePlayerCount();

        // Runs on every call, including calls that spawn nothing.
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    /// <summary>
    /// Random.Range with int bounds excludes the upper bound, so this picks 0 or 1 with equal
    /// chance and spawns the player or Ginger prefab at alku.
    /// </summary>
    void createNewTorso()
    {
        if (UnityEngine.Random.Range(0, 2) == 0)
        {
            //weak
            newPlayer = (GameObject)Instantiate(player, alku, Quaternion.identity);
        }
        else
        {
            //ginger
            newPlayer = (GameObject)Instantiate(Ginger, alku, Quaternion.identity);
        }

        doNotRandomize = false;
    }

    void customTorso()
    {
        doNotRandomize = true;
    }

    /// <summary>
    /// State 1 starts running sounds and animation. State 2 stops the run sound, opens boosting 0.5
    /// seconds later and either starts the foul broadcast or, on one value out of 10000, plays the
    /// random effect and changes the face instead.
    /// </summary>
    public void setRunnerState(int newstate)
    {
        // State only moves forward; equal or lower states are ignored, but 0 is taken back, as
        // closing the settings panel during the run does.
        if (newstate < runnerState && newstate != 0) { return; }

        if (newstate == runnerState) { return; }

        runnerState = newstate;

        if (runnerState == 1)
        {
            currentTorsoManager.setRun();
            if (tutorial) { tutorial._startRun(); }
            runSound(1);

        }

        if (runnerState == 2)
        {
            if (tutorial) { tutorial._jump(); }
            
            Invoke("LupaBoostataJumpStart", 0.5f);
            runSound(0);

            if (UnityEngine.Random.Range(0, 10000) == 666)
            {
                audioRandomEffect();
                head.changeSprite(1);
                
            }
            else
            {
               
                foulEventSystem.startBroadCast();
            }
        }





    }

    public TorsoManager getCurrentTorsoManager()
    {
        return currentTorsoManager;
    }

    /// <summary>
    /// Applies random effects only while runnerState is 3 or lower, so not after the end screen or
    /// a recorded foul.
    /// </summary>
    public void RandomizeTorso()
    {
        if (runnerState <= 3)
        {
            currentTorsoManager.trueRandomEffects();
        }
    }
    /// <summary>
    /// Returns the torso of the current runner; CreateNewPlayer replaces the reference.
    /// </summary>
    public Rigidbody2D GetTorso()
    {
        return TorsoRigidbody;
    }

   

    /// <summary>
    /// The state reads as 10 while a foul is set; Update stores it on the transition.
    /// </summary>
    public int getRunnerState() {if (_foul) { return 10; } return runnerState; }

    /// <summary>
    /// Reloads the active scene, which runs Awake and Start again for the new scene objects.
    /// </summary>
    public void RestartScene()
    {
        Application.LoadLevel(Application.loadedLevel);
    }

    /// <summary>
    /// Stops the run sound and counts the foul. In tutorial mode it schedules a new runner after 2
    /// seconds. Update moves runnerState to 10 on the next frame.
    /// </summary>
    public void setFoul() {runSound(0); audioFoulBounce(); if (isTutorial) { Invoke("CreateNewPlayer", 2); } _foul = true; foulEventSystem.startBroadCast(); }

    public void changeFace(int face)
    {
        head.changeSprite(face);
    }

    public bool isPlayerDead() { return IsDead; }
    
    public float getPlayerCountBonus() { return playerCountBonus; }

    public int getJumpperCount()
    {
        return jumpperCount;
    }
    public EndScreen getEndscreen()
    {
        return endScreen;
    }

    /// <summary>
    /// Refuses during tutorials and fouls; otherwise it stops further countdowns, records the
    /// distance, moves to state 4 and slides in the end screen unless autoPlay is on or a menu is
    /// open.
    /// </summary>
    public void startEndScreen()
    {
        if (isTutorial || _foul) { return; }
        checkForEndScreen = false;

        this.todaysBest.setCurrentBest(distanceMeter.getDistanceMeter());
        allTimeBest.setAllTimeBest(distanceMeter.getDistanceMeter());

        setRunnerState(4);
        if (!autoPlay)
        {
            if (!menuOpen)
            {
                endScreen.SlideIn();
            }
        }
    }

    public void setAutoPlay()
    {
        autoPlay = !autoPlay;
    }

    public void PUBLIC_exit()
    {
        //Bye Bye!
        Application.Quit();
    }

    /// <summary>
    /// If the records panel is already shown, it is closed first, which can slide the end screen
    /// back in at state 4; the end screen is then slid out again after the panel opens.
    /// </summary>
    public void zzzzzzEnableRecordsScreen()
    {
        if (recordsSceen.isEnabled())
        {
            zzzzzzDisableRecordsScreen();
        }
        menuOpen = true;
        recordsSceen.SlideIn();
        records._UpdateFirstRecord();
        endScreen.SlideOut();

    }

    /// <summary>
    /// Restores the end screen only if the runner already reached state 4.
    /// </summary>
    public void zzzzzzDisableRecordsScreen()
    {
        recordsSceen.SlideOut();
        if (runnerState == 4) { endScreen.SlideIn(); }
        menuOpen = false;
    }

    #region AUDIO

    /// <summary>
    /// 1 starts and 0 stops the run sound; any other value does nothing.
    /// </summary>
    public void runSound(byte state) {

        if (state == 1){ audioManager.PlayRunSound(); }
        if (state == 0) { audioManager.StopRunSound(); }
    }


    public void audioFoulBounce()
    {
        StatisticsManager.Instance.increaseValueByOne_Int("Fouls");
        audioManager.Play(audioManager.foulJump);
    }


    public void audioBonus()
    {
        audioManager.Play(audioManager.bonusSound);
    }


    public void audioJointBreak()
    {
        StatisticsManager.Instance.increaseValueByOne_Int("Joints Broken");
        audioManager.Play(audioManager.jointBreak);
    }


    public void audioBirdBounce()
    {
        StatisticsManager.Instance.increaseValueByOne_Int("Bird Boosts");
        audioManager.Play(audioManager.birdJump);
    }


    public void audioSecondChange()
    {
        StatisticsManager.Instance.increaseValueByOne_Int("Second Chances");
        audioManager.Play(audioManager.criticalJump);
    }


    public void audioDeadBounce()
    {
        StatisticsManager.Instance.increaseValueByOne_Int("Dead Bounces");
        audioManager.Play(audioManager.deadBounce);
    }
    /// <summary>
    /// The counter rises even after the end screen starts, but the sound is skipped at state 4; the
    /// jump and boost methods below follow the same rule.
    /// </summary>
    public void audioSandBounce()
    {
        StatisticsManager.Instance.increaseValueByOne_Int("Sand Bounces");
        if (getRunnerState() != 4)
        {
            audioManager.Play(audioManager.sandBounce);
        }
    }
    public void audioBoostJump()
    {
        StatisticsManager.Instance.increaseValueByOne_Int("Used Boosts");
        if (getRunnerState() != 4)
        {
            audioManager.Play(audioManager.boostJump);
        }
    }
    public void audioNormaJump()
    {
        if (autoPlay) { StatisticsManager.Instance.increaseValueByOne_Int("Auto Jumps"); }
        StatisticsManager.Instance.increaseValueByOne_Int("Jumps");
        if (getRunnerState() != 4)
        {
            audioManager.Play(audioManager.normalJump);
        }
    }
    public void audioCriticalJump()
    {
        if (autoPlay) { StatisticsManager.Instance.increaseValueByOne_Int("Auto Jumps"); }
        StatisticsManager.Instance.increaseValueByOne_Int("Perfect Jumps");
        if (getRunnerState() != 4)
        {
            audioManager.Play(audioManager.criticalJump);
        }
    }
    public void audioGreatJump()
    {
        if (autoPlay) { StatisticsManager.Instance.increaseValueByOne_Int("Auto Jumps"); }
        StatisticsManager.Instance.increaseValueByOne_Int("Great Jumps");
        if (getRunnerState() != 4)
        {
            audioManager.Play(audioManager.greatJump);
        }
    }

    public void audioCustomBody()
    {
        StatisticsManager.Instance.increaseValueByOne_Int("Custom suits");
        audioManager.Play(audioManager.criticalJump);
    }

    /// <summary>
    /// The "?" counter always rises; the effect music plays only while music is on.
    /// </summary>
    public void audioRandomEffect()
    {
        StatisticsManager.Instance.increaseValueByOne_Int("?");
        if (!audioManager.getMusicOFF())
        {
            
            audioManager.playRandomEffectMusic();

        }
    }

    public void audioMute()
    {
        audioManager.MUTE();
    }
    public void audioEnMute()
    {
        audioManager.EnMUTE();
    }

    #endregion
}
