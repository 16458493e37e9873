/*
 * Controls one runner. Held keys or autoplay push the body with impulses and speed up the run
 * animation, and a released touch or a space press checks whether the leading foot is over a jump
 * pad. A pad hit launches the detached torso, head and limbs and destroys this root. Crossing x
 * 67, or the root touching sand while running, calls Foul, which trips the ragdoll instead. Both
 * paths set disabled and end in Destroy, while GameManager holds the shared runner state, forces
 * and power meter.
 */
using UnityEngine;

public class moveParts : MonoBehaviour {

    public Transform VasenPonnistusJalka;
    public Transform OikeaPonnistusJalka;
    public LayerMask mask;
    public LayerMask mask2;
    float rayLenght = -2.75f;
    GameObject Torso;
    bool mobileControls;
    bool disabled;
    Vector2 jumpForce;
    Animator anim;
    int state;
    TorsoManager torsoManager;
    float animSpeed;
	private Rigidbody2D _rigidbody;
	private Rigidbody2D torsoRigidBody;
    bool jump;

	void Awake(){
		Torso = transform.FindChild ("Torso").gameObject;
		anim =  Torso.GetComponent<Animator>();
		torsoManager = Torso.GetComponent<TorsoManager>();
		_rigidbody = GetComponent<Rigidbody2D> ();
		torsoRigidBody = transform.FindChild("Torso").GetComponent<Rigidbody2D> ();
	}

    void Start() {
       
        // Size varies by up to 14 percent per runner. The two 1 in 4000 rolls are independent, so
        // both can apply.
        transform.localScale = transform.localScale * Random.Range(0.86f, 1.14f);
        if (Random.Range(0, 4000) == 39) {
            GameManager.Instance.audioRandomEffect();
            transform.localScale = transform.localScale * 2f;
        }
        if (Random.Range(0, 4000) == 2443) {
            transform.localScale = transform.localScale * 0.2f;
            GameManager.Instance.audioRandomEffect();
        }

        StatisticsManager.Instance.increaseValueByOne_Int("Total number of jumpers");
    }


    void Update() {
        if (!PauseManager.paused && !GameManager.Instance.menuOpen) {
            if (transform.position.x > 67) {
                Foul();

            }

			if (Input.touchCount > 0 && Input.GetTouch (0).phase == TouchPhase.Ended) {
				CheckIfIsPad ();
                jump = true;
            }

			if(Input.GetKeyDown("space")){
                jump = true;
                CheckIfIsPad();
				
			}
			



 		}
	}

	void FixedUpdate () {
        
        // Tästä se ajaminen lähtee
        if (GameManager.Instance.autoPlay || jump) {
        CheckIfIsPad();

        }
        anim.SetFloat("Speed", _rigidbody.velocity.x);

        if (GameManager.Instance.autoPlay){
            if (GameManager.Instance.getRunnerState() != 1){
                GameManager.Instance.setRunnerState(1);
			}
            _rigidbody.AddForce(GameManager.Instance.moveForce, ForceMode2D.Impulse);
            GameManager.Instance.powerMeter.increasePower();

            animSpeed += 0.02f;
            anim.speed = animSpeed;
        }
		// Any state of 2 or higher is put back to 1 here, so the state 2 set by a pad hit lasts
		// only until the next physics step.
		if (GameManager.Instance.getRunnerState() >= 2) {
			GameManager.Instance.setRunnerState (1);
		}
        keyBoard();
    }


    /// <summary>
    /// Turns isKinematic off on every body part so the ragdoll can fall freely.
    /// </summary>
    void disableKinematicBody()
    {

        torsoManager.Torso.isKinematic = false;
        torsoManager.Head.isKinematic = false;
        foreach (Rigidbody2D body in torsoManager.BodyParts) {
            body.isKinematic = false;
        }
    }

    void keyBoard(){
		if (!GameManager.Instance.menuOpen) {

			if (GameManager.Instance.getRunnerState () <= 1) { 
				// Input.anyKey is true while any key is held, so each physics step with a key down
				// adds one impulse and raises the power meter.
				if (Input.anyKey) {
					if (GameManager.Instance.getRunnerState () != 1) {
						GameManager.Instance.setRunnerState (1);
					}
					_rigidbody.AddForce (GameManager.Instance.moveForce, ForceMode2D.Impulse);
					GameManager.Instance.powerMeter.increasePower ();

					animSpeed = animSpeed + 0.02f;
					anim.speed = animSpeed;
				}
			}
		}
    }

    void CheckIfIsPad(){
        RaycastHit2D hit;
        Ray2D ray;
        ray = new Ray2D();
        ray.direction = Vector2.up;
		// The ray starts at whichever take-off foot is further along x, so the leading foot
		// decides the pad.
		if (VasenPonnistusJalka.position.x > OikeaPonnistusJalka.position.x) {
			ray.origin = VasenPonnistusJalka.position;
		} else
			ray.origin = OikeaPonnistusJalka.position;

		hit = Physics2D.Raycast(ray.origin, ray.direction, rayLenght, mask);

        if (hit) {
            // The pad type is read from the hit object's z scale. A value of 1 plays the normal
            // sound with no boost, 2 gives 1.2, and 3 plays the critical sound and gives 1.4. Any
            // other value launches with 1.0 and no sound.
            float multiply = hit.transform.localScale.z;
            float padBoost = 1.0f;

            if (multiply == 1.0f)
            {
                GameManager.Instance.audioNormaJump();
            }
            if (multiply == 2.0f)
            {
                padBoost = 1.2f;
            }
            if (multiply == 3.0f)
            {
                 GameManager.Instance.audioCriticalJump();
                 padBoost = 1.4f;
            }
            disable(padBoost);
            GameManager.Instance.setRunnerState(2);
			torsoManager._enableCollideWhitBodyParts ();

        }
    }

    void OnCollisionEnter2D(Collision2D col){
		if (col.gameObject.tag == "Hiekka" && disabled == false && col.transform.name == "Sand") {
			if (GameManager.Instance.getRunnerState () == 1 && GameManager.Instance._foul == false) {
				Foul ();
			}
		}
    }

    public void Foul() {
        // The manager's foul flag makes a second call, from a foot or the x check, do nothing.
        if (GameManager.Instance._foul == true)
            return;

        GameManager.Instance.setFoul();
        disabled = true;
        GameManager.Instance.changeFace(1);
        Torso.transform.parent = null;
        anim.enabled = false;
        disableKinematicBody();
        torsoRigidBody.isKinematic = false;
        Vector2 tripForceRandom = _rigidbody.velocity;
        // Each axis is picked between half and one and a half times trip. For example, trip (4, 2)
        // gives x from 2 to 6 and y from 1 to 3, which are added to the current velocity.
        Vector2 tripForceBoost = new Vector2(Random.Range(GameManager.Instance.trip.x * 0.5f, GameManager.Instance.trip.x* 1.5f), Random.Range(GameManager.Instance.trip.y * 0.5f, GameManager.Instance.trip.y * 1.5f));
        tripForceRandom += tripForceBoost;
        torsoRigidBody.AddForce(tripForceRandom, ForceMode2D.Impulse);
        if (GameManager.Instance.isTutorial == false)
            torsoManager._enableCollideWhitBodyParts();

        Destroy(gameObject);

    }

    void disable(float padBoost) {
        // This flag makes the launch happen once, even though FixedUpdate may call CheckIfIsPad on
        // several steps before Destroy takes effect at the end of the frame.
        if (disabled == false) {
            disabled = true;
            Torso.transform.parent = null;
            torsoRigidBody.isKinematic = false;
            anim.enabled = false;
            disableKinematicBody();
            jumpForce = _rigidbody.velocity;
			Vector2 boost = GameManager.Instance.jumpForce;
			// Below a meter scale of 1.5 the limbs get half the launch force. With jumpForce (10,
			// 20), padBoost 1.4 and a bonus of 1, they gain (7, 14). Torso and head always get the
			// full force plus an upward 29.
			if (GameManager.Instance.powerMeter.getScale () < 1.5f) {
				boost /= 2f;
			}

			foreach (Rigidbody2D body in torsoManager.BodyParts)
				body.AddForce (jumpForce + boost * padBoost * GameManager.Instance.getPlayerCountBonus(), ForceMode2D.Impulse);

			Vector2 hypeLift = new Vector2 (0, 29);
			torsoManager.Torso.AddForce (jumpForce + GameManager.Instance.jumpForce * padBoost * GameManager.Instance.getPlayerCountBonus()+ hypeLift, ForceMode2D.Impulse);
			torsoManager.Head.AddForce (jumpForce + GameManager.Instance.jumpForce * padBoost * GameManager.Instance.getPlayerCountBonus() + hypeLift, ForceMode2D.Impulse);

            Destroy(gameObject);
        }
    }


}
