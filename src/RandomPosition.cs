/*
 * Moves the object at start to a random whole-number x from 80 to 149, keeping its y and z.
 */
using UnityEngine;

public class RandomPosition : MonoBehaviour {

	// Use this for initialization
	void Start () {
        Vector3 pos = transform.position;

        pos.x = Random.Range(80, 150);

        transform.position = pos;
	
	}

}
