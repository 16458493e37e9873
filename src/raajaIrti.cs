/*
 * Detaches a limb from its joint, ignoring torsos and live heads. A call while the joint is
 * enabled breaks it with effect, sound and a head sprite swap, and can schedule removal. With the
 * joint already off, removal is scheduled 6 to 19 seconds later; the part then moves to height 32
 * and deactivates.
 */
using UnityEngine;

public class raajaIrti : MonoBehaviour {

	public HingeJoint2D irrotettava;
	public bool isTorso;
	public bool putToEternalSleep;
	public bool isHead;
	public Sprite HeadSprite;
	public bool isLive;
	restInPeace rip;

	void Start () {
		rip = GetComponent<restInPeace> ();
	}

	public void irrota () {
		if (isHead == true && isLive == true) {
			return;
		}
		if (isTorso) {
			return;
		}
		if (irrotettava.enabled == false) {
			int random = Random.Range (6, 20);
			Invoke ("_putToEternalSleep", random);
			
			return;
		}
		irrotettava.enabled = false;
		GameManager.Instance.useJointBreak(transform.position);

		if (rip != null)
			Destroy (rip);
		if (transform.parent != null) {
			transform.parent = null;
		}
		GameManager.Instance.audioJointBreak ();
		if (isHead) {
			GetComponent<SpriteRenderer>().sprite = HeadSprite;
		}
		if (putToEternalSleep) {
			int random = Random.Range(6,20);
			Invoke("_putToEternalSleep", random);
		}


	}

    void _putToEternalSleep()
    {
		transform.position = Vector3.up * 32f;
        gameObject.SetActive(false);
    }
}
