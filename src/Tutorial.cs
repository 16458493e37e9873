/*
 * Drives a step-by-step tutorial panel. Input handlers advance a shared state from 0 to 4; each
 * marks its own text as done and moves the outline highlight to the next text. A foul before the
 * jump marks the run text wrong and shows the sixth text, until enableTexts restores the list and
 * sets the state back to 0. Using the boost starts a slide of the panel toward targetPosition. The
 * next _useNextJumpper call then hides the panel, ends tutorial mode and re-enables the objects
 * hidden in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class Tutorial : MonoBehaviour {
	
	/// <summary>
	/// The handlers index this array from 0 to 5, so it needs at least six entries.
	/// </summary>
	public Text[] texts;
	public Color right;
	public Color wrong;
	public float mLerpTime;
	private float uStartTime;
	public RectTransform targetPosition;
	private RectTransform startPosition;
	private RectTransform mRecttransform;
	private bool isLerpping;
	/// <summary>
	/// Steps reached: 0 none, 1 running started, 2 jumped, 3 next jumper used, 4 after _hit3. Each
	/// handler returns at once when its step is already reached.
	/// </summary>
	private int state;
	public Image image3;
	public Image image5;
	private bool once;
	public Color colorNormal;
	public Color alphaColor;
	public GameObject[] disableTheseGameObjects;
	private bool foul;
	private bool ready;

	void Start(){
		mRecttransform = gameObject.GetComponent<RectTransform> ();

		disableAll ();
	}
	
	private void disableAll() {
		foreach (GameObject item in disableTheseGameObjects) {
			if (item.GetComponent<Image>() != null) {
				item.GetComponent<Image> ().enabled = false;
			}
			if (item.GetComponent<Button>() != null) {
				item.GetComponent<Button> ().enabled = false;
			}
			if (item.GetComponent<Text>() != null) {
				item.GetComponent<Text> ().enabled = false;
			}
		}
	}

	private void enableAll() {
		foreach (GameObject item in disableTheseGameObjects) {
			if (item.GetComponent<Image>() != null) {
				item.GetComponent<Image> ().enabled = true;
			}
			if (item.GetComponent<Button>() != null) {
				item.GetComponent<Button> ().enabled = true;
			}
			if (item.GetComponent<Text>() != null) {
				item.GetComponent<Text> ().enabled = true;
			}
		}
	}

 	public void _startRun(){
		if (state >= 1)
			return;

		state = 1;
		texts [0].color = right;
		texts [0].GetComponent<Outline>().enabled = false;
		texts [1].GetComponent<Outline>().enabled = true;


	}

	public void _jump(){
		if (state >= 2)
			return;

		state = 2;
		texts [1].color = right;
		texts [1].GetComponent<Outline>().enabled = false;
		texts [2].GetComponent<Outline>().enabled = true;
		image3.enabled = true;
		image3.color = colorNormal;

	}

	public void _foul(){
		if (state >= 2)
			return;

		texts [1].color = wrong;
		texts [1].GetComponent<Outline>().enabled = false;
		texts [2].enabled = false;
		texts [3].enabled = false;
		texts [4].enabled = false;
		texts [5].enabled = true;
		foul = true;
	}

	/// <summary>
	/// Once the boost step sets ready, this call closes the tutorial instead of advancing a step.
	/// Otherwise the step only counts when the current jumper did not foul.
	/// </summary>
	public void _useNextJumpper(){
		if (ready) {
			disableTutorial ();
			return;
		}

		if (state >= 3)
			return;
		if (!GameManager.Instance._foul) {
			state = 3;
			texts [2].color = right;
			texts [2].GetComponent<Outline> ().enabled = false;
			texts [3].GetComponent<Outline> ().enabled = true;
		
		}

	}

	public void _hit3(){
		if (state >= 4)
			return;
		state = 4;
		texts [3].color = right;
		image5.color = colorNormal;
		image5.GetComponent<boostIconAnimation> ().enabled = true;
		texts [3].GetComponent<Outline> ().enabled = false;
		texts [4].GetComponent<Outline> ().enabled = true;
	}

	public void _usedBoost(){
		texts [4].color = right;
		texts [4].GetComponent<Outline> ().enabled = false;
		texts [5].color = right;
		cancelTutorial ();






	}

	public void cancelTutorial(){
		ready = true;
		isLerpping = true;
		startLerp ();

	}

	private void startLerp(){
		// Only the first call records the start time, so repeated cancels do not restart the
		// slide.
		if (!once) {
			once = true;
			startPosition = mRecttransform;
			uStartTime = Time.time;
			isLerpping = true;
		}
	}
	
	void FixedUpdate (){

		if (isLerpping) {
			float sinceRunStarted = Time.time - uStartTime;
			// This is the fraction of mLerpTime that has passed: with mLerpTime 2 and one second
			// gone it is 0.5. Vector3.Lerp clamps values above 1 to the target.
			float howMuchDone = sinceRunStarted / mLerpTime;
			mRecttransform.position = Vector3.Lerp(startPosition.position, targetPosition.position, howMuchDone);

				if (howMuchDone >= 1f) {
						ready = true;
				}
		}

	}

	public void enableTexts(){
		if (foul) {
			if (state >= 1) {
				texts [0].color = colorNormal;
				texts [0].GetComponent<Outline> ().enabled = true;
				texts [1].GetComponent<Outline> ().enabled = false;
				texts [2].enabled = true;
				texts [3].enabled = true;
				texts [4].enabled = true;
				texts [5].enabled = false;
				image5.enabled = true;
				image3.enabled = true;
				texts [1].color = alphaColor;
				state = 0;
				foul = false;
			}
		}
	}

	private void disableTutorial(){

		GameManager.Instance.isTutorial = false;
		isLerpping = false;
		gameObject.SetActive (false);
		enableAll ();
	}
}
