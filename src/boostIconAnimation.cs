/*
 * Spins a UI icon by targetRotation degrees on every physics step while rotating is on. Enabling
 * the component, as the tutorial does, restarts the spin, and _animStop pauses it.
 */
using UnityEngine;

public class boostIconAnimation : MonoBehaviour {
	
	private Vector3 startRotation;
	public Vector3 targetRotation;
	private bool isRotating;
	private float startLerpTime;
	public float RotationTime;
	private RectTransform reckTransform;

	// Use this for initialization
	void Start () {
		reckTransform = GetComponent<RectTransform> ();
		isRotating = true;

	}

	private void rotate(){
		reckTransform.Rotate (targetRotation);
	}

	public void _animPlay(){
		isRotating = true;

	}

	public void _animStop(){
		isRotating = false;
	}

	void OnEnable(){
		isRotating = true;
	}

	void OnDisable(){

	}

	void FixedUpdate(){
		if (isRotating)
			reckTransform.Rotate (targetRotation);
	}

}
