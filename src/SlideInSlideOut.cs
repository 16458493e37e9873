/*
 * Eases a UI panel each frame toward endScreenOut in state 0 or EndScreenIn in state 1, and holds
 * it still for any other state. The public methods only set state.
 */
using UnityEngine;
using UnityEngine.UI;
public class SlideInSlideOut : MonoBehaviour
{
    RectTransform preTransform;

    public RectTransform endScreenOut, EndScreenIn;

    int state;
    public int startState;

    Button nextButton;

    public	float speed;
    // Use this for initialization
    void Start()
    {
        preTransform = GetComponent<RectTransform>();
        state = startState;


    }


    void Update()
    {
        // Each frame covers a fraction of the remaining gap; speed 5 at 0.02 s covers 10%, so the
        // panel approaches the anchor without quite reaching it.
        if (state == 0) preTransform.position = Vector3.Lerp(preTransform.position, endScreenOut.position, Time.deltaTime * speed);
        else if (state == 1) preTransform.position = Vector3.Lerp(preTransform.position, EndScreenIn.position, Time.deltaTime * speed);


    }

    public void SlideIn()
    {
        state = 1;

    }

    public void SlideOut()
    {
        state = 0;

    }

    public void toggle()
    {
        if (state == 0)
            state = 1;
        else if (state == 1)
            state = 0;

    }
}
