using UnityEngine;

/// <summary>
/// Trigger zone that flips gravity upward for any body inside it. On exit gravity points down
/// again, whatever its sign was before; the magnitude set by limb randomisation is kept.
/// </summary>
public class lighting : MonoBehaviour {

    private bool _enabled;
    void Awake() {
    }

    private void OnEnable() {
        _enabled = true;
    }

    void OnTriggerEnter2D(Collider2D col) {
        if (_enabled == true) {
            // Needs a Rigidbody2D on the entering collider; attachedRigidbody is null otherwise.
            col.attachedRigidbody.gravityScale = -Mathf.Abs(col.attachedRigidbody.gravityScale);
        }
    }

    private void OnDisable() {
        _enabled = false;
    }

    void OnTriggerExit2D(Collider2D col) {
        if (_enabled == true) {
            col.attachedRigidbody.gravityScale = Mathf.Abs(col.attachedRigidbody.gravityScale);
        }
    }
}
