using UnityEngine;

/// <summary>
/// Sets gravity scale back to 1 for the body of anything entering the trigger except DeadSwipper.
/// </summary>
public class Normalize : MonoBehaviour {


    // Use this for initialization
    void Start()
    {

    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.name != "DeadSwipper")
            col.attachedRigidbody.gravityScale = 1;

    }


    
}
