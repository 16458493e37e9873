/*
 * Eases its own RectTransform toward one of two points: its starting position (in) or the object
 * named "EndScreenOut" (out). State 0 heads out, so it starts leaving at once. SlideIn and
 * SlideOut only change the state, and isEnabled reports whether it is heading in.
 */
using UnityEngine;
using UnityEngine.UI;

public class EndScreen : MonoBehaviour {

    public RectTransform endScreen;
    RectTransform preTransform;

    public float speed;
    Vector3 endScreenOut;
    Vector3 EndScreenIn;

    int state = 0;

    Button nextButton;

	// Use this for initialization
	void Start () {
        preTransform = GetComponent<RectTransform>();
        EndScreenIn = preTransform.position;
        endScreenOut = GameObject.Find("EndScreenOut").GetComponent<RectTransform>().position;
	}
	
	// Update is called once per frame
	void Update () {
        if(state == 0)
        {

            // Lerping by Time.deltaTime * speed slows down near the target rather than arriving
            // exactly.
            preTransform.position = Vector3.Lerp(preTransform.position, endScreenOut, Time.deltaTime * speed);

        }
        if (state == 1)
        {
            preTransform.position = Vector3.Lerp(preTransform.position, EndScreenIn, Time.deltaTime * speed);

        }
	}

    public void SlideIn()
    {
        state = 1;
    }
    public void SlideOut()
    {
        state = 0;
    }

    public bool isEnabled()
    {
        if(state == 1)
        {
            return true;
        }

        else
        {
            return false;
        }
    }
}
