using UnityEngine;

/// <summary>
/// This class holds no logic, so adding it to an object changes nothing.
/// </summary>
public class HideENDSCREEN : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
