using UnityEngine;

/// <summary>
/// Sets gravity scale back to 1 for anything entering the trigger except DeadSwipper. The entering
/// object must have a Rigidbody2D.
/// </summary>
public class Normalize : MonoBehaviour {


    // Use this for initialization
    void Start()
    {

    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.name != "DeadSwipper")
            col.GetComponent<Rigidbody2D>().gravityScale = 1;

    }


    
}
