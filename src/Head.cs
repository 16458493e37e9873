/*
 * Randomizes a ragdoll head once when it spawns, and swaps its face sprite and face collider on
 * request. Start rolls several independent low chances that loosen or motorize hinge joints on the
 * parent, stretch or shrink the head, or change its rigidbody, and most rare effects also ask
 * GameManager to play its random-effect sound. Awake caches the rigidbody so Start can use it.
 * changeSprite picks one of three sprite and collider pairs by state.
 */
using UnityEngine;

public class Head : MonoBehaviour {
    public Sprite sad;
    public Sprite happy;
    public Sprite normal;

    public PolygonCollider2D sadP, happyP, normalP;

    GameObject torso;

    HingeJoint2D[] candidates;
    HingeJoint2D headHingeJoint;

    SpriteRenderer spriteRenderer;

    float hitCount;
    float maxHitCount;
    Rigidbody2D _rigidbody;

    void Awake()
    {
        _rigidbody = GetComponent<Rigidbody2D>();
    }
	void Start()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
        // Integer Random.Range excludes its upper bound, so this is a one-in-22 chance (5 out of 0
        // to 21); the later rolls work the same way.
        if (Random.Range(0, 22) == 5)
        {
            candidates = transform.parent.GetComponents<HingeJoint2D>();

            foreach (HingeJoint2D candidate in candidates)
            {
                // Only joints whose motor speed is exactly -222 change: one in ten gets a random
                // motor speed within plus or minus headMotorRange, and the rest lose their angle
                // limits.
                if (candidate.motor.motorSpeed == -222f)
                {
                    if (Random.Range(0, 10) == 0)
                    {

                        // JointMotor2D is a struct, so the copy is edited and then assigned back
                        // for the change to take effect.
                        JointMotor2D motor = candidate.motor;
                        motor.motorSpeed = Random.Range(-(GameManager.Instance.headMotorRange), GameManager.Instance.headMotorRange);
                        candidate.motor = motor;
                        candidate.useMotor = true;

                        
                    }
                    else candidate.useLimits = false;

                }

            }
        }
        if (Random.Range(0, 2048) == 1099)
        {
            transform.localScale = transform.localScale * 5;
            GameManager.Instance.audioRandomEffect();
        }
        // One in 1024 shrinks the head to 0.3 of its size and also sets face 1 through
        // GameManager.
        if (Random.Range(0, 1024) == 122)
        {
            transform.localScale = transform.localScale * 0.3f;
            GameManager.Instance.changeFace(1);
            GameManager.Instance.audioRandomEffect();
        }
        if (Random.Range(0, 1554) == 122)
        {
            Vector3 currentScale = transform.localScale;
            currentScale.y = transform.localScale.y * 4;
            transform.localScale = currentScale;
            GameManager.Instance.audioRandomEffect();
        }


        _rigidbody.angularDrag = Random.Range(0, 0.1f);
        _rigidbody.mass = Random.Range(0.7f, 1.4f);
        // One float argument selects the float overload, so gravity falls between -1 and 1, and
        // some heads drift upward.
        _rigidbody.gravityScale = Random.Range(-1, 1f);
        // Range(1, 60) yields 1 to 59, so this is a one-in-59 chance of a wider gravity of -5 to
        // 5.
        if (Random.Range(1, 60) == 4)
        {
            _rigidbody.gravityScale = Random.Range(-5, 5f);

        }
        if (Random.Range(1, 37) == 22)
        {

            // fixedAngle stops the body from rotating.
            _rigidbody.fixedAngle = true;

        }


        if (Random.Range(0, 630) == 2)
        {
            // This roll comes last, so a hit overrides any gravity set above.
            _rigidbody.gravityScale = -9;
            Debug.Log("RandomEffect", this);
            GameManager.Instance.audioRandomEffect();

            
        }

    }

    public void changeSprite(int state)
     {
        // Nothing changes while the current torso's ginger flag is set.
        if (GameManager.Instance.getCurrentTorsoManager().ginger)
            return;

        // Every face collider of the head and its children goes off; the chosen one comes back on
        // below.
        foreach (PolygonCollider2D child in GetComponentsInChildren<PolygonCollider2D>())
        {
            
            child.enabled = false;
        }

        // Only states 0, 1 and 2 set a sprite; any other value leaves every face collider off and
        // keeps the old sprite.
        if (state == 0)
        {
        
            spriteRenderer.sprite = normal;
            normalP.enabled = true;
            sadP.enabled = false;
            happyP.enabled = false;
        }
     
     	if(state == 1)
     	{
     		spriteRenderer.sprite = sad;
            sadP.enabled = true;
            normalP.enabled = false;
            happyP.enabled = false;
        }
     	
        if(state == 2)
     {
            happyP.enabled = true;
            sadP.enabled = false;
            normalP.enabled = false;
            spriteRenderer.sprite = happy;
        }
    
     }
   
  
    
}
