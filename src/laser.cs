/*
 * Removes this object on the first physics step after tutorial mode ends.
 */
using UnityEngine;

public class laser : MonoBehaviour {
	

	void FixedUpdate () {
		if (GameManager.Instance.isTutorial == false) 
			Destroy (gameObject);
	}
}
