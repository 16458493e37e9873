/*
 * Writes to a UI Text the rounded distance from the tracked object to the pad. It shows "0" until
 * the object passes the pad on x and "Foul!" while GameManager flags a foul. getDistanceMeter
 * returns the last value worked out.
 */
using UnityEngine;
using UnityEngine.UI;

public class Distance : MonoBehaviour {

    Text t;
    public Transform pad;
    
    Transform player;
    float preText;
    float distance; // the distance
	// Use this for initialization
	void Start () {
        t = GetComponent<Text>();
        player = GameObject.Find("Torso").transform;	
	}
	
	// Update is called once per frame
	void Update () {

        if (player != null)
        {
            if (GameManager.Instance._foul == false)
            {

                if (player.position.x > pad.position.x)
                {
                    // The straight-line distance includes y, so a player at (12.6, 0) with the pad
                    // at (0, 0) reads 13.
                    distance = Mathf.Round(Vector3.Distance(player.position, pad.position));

                    // At runner state 4 the distance still updates, but the text keeps its last
                    // value.
                    if (GameManager.Instance.getRunnerState() != 4)
                    {
                        t.text = distance.ToString();

                    }

                }
                else
                {
                    t.text = "0";
                }
            }
            else
            {
                t.text = "Foul!";
            }
        }
	}

    public void ChangeTarget(Transform newTarget)
    {
        player = newTarget;
    }

    public float getDistanceMeter()
    {
        return distance;
    }

}
