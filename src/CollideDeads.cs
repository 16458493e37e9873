using UnityEngine;

/// <summary>
/// Sits on a child object and pushes its parent's Rigidbody2D, so it needs a parent that has one.
/// </summary>
public class CollideDeads : MonoBehaviour {


    [SerializeField]
    private Vector2 bounceForce;

    private Rigidbody2D _rigidbody;

    private void Awake()
    {
        _rigidbody = transform.parent.GetComponent<Rigidbody2D>();	
    }
    // arms with collider can bounce other things.        //if this has collider , this will be inactive
    // this causes lots of things interacting too with other stuff

    private void OnTriggerEnter2D(Collider2D col)
    {
        if(col.gameObject.layer == 13)
        {
            // The bounce sound plays only for unparented hits on layer 13, while the push is
            // applied to every such hit.
            if(col.transform.parent == null)
            {
                GameManager.Instance.audioDeadBounce();
            }
            col.attachedRigidbody.AddForce(bounceForce, ForceMode2D.Impulse);
            // The own body gets a tenth of the force as a normal (non-impulse) force.
            _rigidbody.AddForce(bounceForce / 10);
        }
    }
}
