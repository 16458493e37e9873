using UnityEngine;

/// <summary>
/// This class holds no logic yet, and isSand is never read.
/// </summary>
public class PhysicsMaterialCustomizer : MonoBehaviour {

    public bool isSand;


	// Use this for initialization
	void Start () {
	
	}

    void ChangeValue()
    {
    }

}
