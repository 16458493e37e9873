/*
 * Calls Foul on the current runner's moveParts when this object collides with anything not on
 * layer 13, unless the runner state is 2. _setRunner replaces the runner.
 */
using UnityEngine;

public class Referee : MonoBehaviour {


    moveParts cMoveParts;
	// Use this for initialization
	void Start () {


        // The first runner is taken from the current torso's parent object.
        cMoveParts = GameManager.Instance.getCurrentTorsoManager().transform.parent.GetComponent<moveParts>();


	}
	
    public void _setRunner(moveParts currentRunner)
    {
        cMoveParts = currentRunner;
    }

    
    void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.layer == 13)
            return;


        if(GameManager.Instance.getRunnerState() != 2)
            cMoveParts.Foul();


    }
}
