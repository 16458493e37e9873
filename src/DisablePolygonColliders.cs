/*
 * Pressing B turns off the PolygonCollider2D on every direct child, and Invoke turns them back on
 * one second later.
 */
using UnityEngine;

public class DisablePolygonColliders : MonoBehaviour {

	// Use this for initialization
    PolygonCollider2D[] colliders;

	void Start () {
	
	}

    void Update()
    {
      
        if (Input.GetKeyDown(KeyCode.B))
        {
            Disable();
        }
    }

    void Disable()
    {
        // Only direct children are visited, and each one needs a PolygonCollider2D.
        foreach (Transform child in transform)
        {
            child.GetComponent<PolygonCollider2D>().enabled = false;
        }

        Invoke("Enable", 1f);
    }
    void Enable()
    {
        foreach (Transform child in transform)
        {
            child.GetComponent<PolygonCollider2D>().enabled = true;
        }
    }
}
