/*
 * Moves this object to the player's x each frame and publishes a velocity: the Runner's x velocity
 * while the runner state is 0, and the player's otherwise. initialize finds the Torso and Runner
 * bodies by name and records the bg0 and bg4 child positions as wrap limits; newPlayer replaces
 * both bodies.
 */
using UnityEngine;

public class MasterBGscroller : MonoBehaviour {


    [SerializeField]
    Sprite[] Images;
    public Sprite loopable;

    Rigidbody2D player;

    Rigidbody2D Runner;

    int scrolledBg;

    public float testSpeed;
	[Range(0f, 3f)]
    float adjuster;

    public float velocity;

    public Vector2 bg0position,bg4position;
    // Use this for initialization
    void Awake () {

        initialize();
	
	}

    

    void initialize()
    {
        player = GameObject.Find("Torso").GetComponent<Rigidbody2D>();
        Runner = GameObject.Find("Runner").GetComponent<Rigidbody2D>();
        
        // The limits are read once here, so later moves of bg0 or bg4 are not seen.
        bg0position = transform.FindChild("bg0").position;
        
        bg4position = transform.FindChild("bg4").position;
    }
	
    void Update()
    {

        Vector3 cameraPos = transform.position;
        cameraPos.x = player.position.x;
        transform.position = cameraPos;


        if (GameManager.Instance.getRunnerState() == 0)
        {
           
            velocity = Runner.velocity.x;
           

        }
        else
        {
            velocity = player.velocity.x;
        
        }
        
    }
    public void newPlayer( Rigidbody2D rb, Rigidbody2D runner)
    {
        Runner = runner;
        player = rb;

    }



    /// <summary>
    /// Moves the transform along x by speed and wraps it. With bg0 at -20 and bg4 at 20, x 19 plus
    /// speed 2 gives 21, so it jumps to bg0's full position.
    /// </summary>
    void movePositionX(Transform moveThisTransform, float speed )
    {

        Vector3 position = moveThisTransform.position;

        position.x = moveThisTransform.position.x + speed;

        if (position.x < bg0position.x)
        {
            moveThisTransform.position = bg4position;
            return;
        }
        else if (position.x > bg4position.x)
        {
            moveThisTransform.position = bg0position;
            return;
        }
        else
        {
            moveThisTransform.position = position;
        }



    }




  

}
