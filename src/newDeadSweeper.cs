/*
 * Knocks ragdoll parts on layer 13 away with a bounceForce impulse when they enter its trigger,
 * and pushes itself by boost as a continuous force. The bounce sound plays only for parts with no
 * parent.
 */
using UnityEngine;

public class newDeadSweeper : MonoBehaviour {

    [SerializeField]
    private Vector2 bounceForce;
    [SerializeField]
    private Vector2 boost;
    private Rigidbody2D _rigidbody;

    void Awake() {
        _rigidbody = transform.GetComponent<Rigidbody2D>();
        bounceForce *= Random.Range(1, 2);
    }

    void OnTriggerEnter2D(Collider2D col){
        if (col.gameObject.layer == 13){
            if (col.transform.parent == null){
                GameManager.Instance.audioDeadBounce();
            }
            col.attachedRigidbody.AddForce(bounceForce, ForceMode2D.Impulse);
            _rigidbody.AddForce(boost);
        }
    }

}
