/*
 * Makes the spotlight follow the torso and switches between the directional light and the
 * spotlight for spins. Following pauses while GameManager.spin is set. reset reads the torso again
 * from GameManager.
 */
using UnityEngine;

public class LightMaster : MonoBehaviour {



    Transform torso;

    Light directianalLight;

    Transform spotlightTransform;

    Light spotLight;




	// Use this for initialization
	void Start () {
        torso = GameManager.Instance.GetTorso().transform;
        // Both lights are found by exact object name at start.
        directianalLight = GameObject.Find("Directional light").GetComponent<Light>();
        spotlightTransform = GameObject.Find("Spotlight").transform;
        spotLight = spotlightTransform.GetComponent<Light>();
        spotLight.enabled = false;
        
    }
	
	// Update is called once per frame
	void Update () {
        if (GameManager.Instance.spin)
            return;

        // z comes from this object, and x and y come from the torso.
        Vector3 pos = transform.position;
        pos.x = torso.position.x;
        pos.y = torso.position.y;
        spotlightTransform.position = pos;
	}

    public void reset()
    {

        torso = GameManager.Instance.GetTorso().transform;
    }

    public void spinStart()
    {
        spotLight.enabled = true;
        directianalLight.enabled = false;
    }

    public void spinEnd()
    {
        directianalLight.enabled = true;
        spotLight.enabled = false;
    }
}
