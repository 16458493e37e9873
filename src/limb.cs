/*
 * Randomises one ragdoll part's size, mass and gravity when it starts, unless the manager turns
 * randomising off. It also keeps the part's hinge joint so that a foul event can switch the joint
 * on.
 */
using UnityEngine;

public class limb : MonoBehaviour {

    private HingeJoint2D hj;
    private bool isHingeJoint;
    private Rigidbody2D _rigidbody;

    void Awake() {
        _rigidbody = GetComponent<Rigidbody2D>();
    }

    void Start() {

        if (!GameManager.Instance.doNotRandomize)
        {
            // Integer Random.Range excludes its upper bound, so each such check hits with a chance
            // of one in the range size, here 1 in 2048.
            if (Random.Range(0, 2048) == 1099)
            {
                // Parts on layer 19 shrink instead of grow, and skip every other randomisation
                // for them; their hinge is still registered below.
                if (gameObject.layer == 19)
                {
                    transform.localScale = transform.localScale * 0.3f;
                    GameManager.Instance.audioRandomEffect();
                    goto hinge;
                }
                else
                {
                    transform.localScale = transform.localScale * 5;
                    GameManager.Instance.audioRandomEffect();

                }
            }

            if (Random.Range(0, 1548) == 1099)
            {
                transform.localScale = transform.localScale * 0.01f;
                GameManager.Instance.audioRandomEffect();
            }

            // The rare gravity overrides below run in order, so a later hit wins: a 1 in 7758 roll
            // to -10 replaces any earlier value.
            _rigidbody.mass = Random.Range(0.7f, 1.4f);
            _rigidbody.gravityScale = Random.Range(0.3f, 2.0f);
            if (Random.Range(0, 255) == 9)
            {
                _rigidbody.gravityScale = Random.Range(-5.0f, 5f);
            }
            if (Random.Range(1, 30) == 22)
            {
                _rigidbody.fixedAngle = true;
            }

            if (Random.Range(19, 1055) == 45)
            {
                GameManager.Instance.audioRandomEffect();
                _rigidbody.gravityScale = -5.0f;
            }

            if (Random.Range(19, 7777) == 45)
            {
                GameManager.Instance.audioRandomEffect();
                _rigidbody.gravityScale = -10.0f;
            }
        }
       hinge:
       if (Random.Range(1, 2222) != 4 && GetComponent<HingeJoint2D>()) {
            hj = GetComponent<HingeJoint2D>();
            isHingeJoint = true;

        }
        
    }

    private void OnEnable() {
        // Subscribing while enabled and unsubscribing in OnDisable keeps the static event from
        // calling into disabled or destroyed parts.
        FoulEvetSystem.Foul += enableHingeJoint;    

    }

    private void OnDisable() {
        FoulEvetSystem.Foul -= enableHingeJoint;

    }

    private void enableHingeJoint() {
        if (isHingeJoint) {
            hj.enabled = true;
        }
    }
}
