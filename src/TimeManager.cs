/*
 * Exposes a public speedDOWN method whose body is empty, so calling it changes nothing.
 */
using UnityEngine;

public class TimeManager : MonoBehaviour {

    float currentTime;


    void Start () {
	
	}
	
    

    public void speedDOWN()
    {
    }
}
