/*
 * Places copies of the bg object in a row to the right of this object, width apart, with bgPos
 * left at the last copy's position. FixedUpdate starts another, larger batch once the torso comes
 * within 200 units of bgPos.
 */
using UnityEngine;

public class GenerateBG : MonoBehaviour {

	public GameObject bg;

	public int bgNum = 3;
	public Vector3 bgPos;
	float distanceBetweenPlayerAndBgPosition;
	public float width = 10.4f;
	int i;

	bool genarating = true;

	// Use this for initialization
	void Start () {
		bg.transform.position = transform.position;
		generateMoreBg ();
	}
	
	void FixedUpdate () {
		
		distanceBetweenPlayerAndBgPosition = Vector3.Distance (GameManager.Instance.GetTorso ().transform.position,bgPos);

		if (distanceBetweenPlayerAndBgPosition < 200f && !genarating){
			genarating = true;
			generateMoreBg ();
		}


	}

	void generateMoreBg () {

		for (i = 1; i < bgNum; i++) {

			bgPos = bg.transform.position;
			// With bgNum 3 and width 10.4 the first call places copies at x + 10.4 and x + 20.8,
			// then raises bgNum to 103; each call restarts at i = 1.
			bgPos.x = bgPos.x + width * i;

			Instantiate (bg, bgPos, Quaternion.identity);

			if (i >= bgNum - 1){
				genarating = false;
				bgNum = bgNum + 100;
				break;
			}
 
		}

	}
}
