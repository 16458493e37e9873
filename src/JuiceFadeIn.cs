using UnityEngine;
using UnityEngine.UI;

public class JuiceFadeIn : MonoBehaviour {


    public bool fade;
    public float time;
    Image image;

    public float startAlpha, endAlpha;
	// Use this for initialization

	void Start ()
    {
        image = GetComponent<Image>();
        image.enabled = true;
        // Sets alpha to zero at once, so the image starts hidden even though it is enabled.
        image.CrossFadeAlpha(0f, 0f, false);
	}
	
	// Update is called once per frame
	void Update ()
    {
        // Setting fade starts one fade to endAlpha over time seconds. startAlpha is never read.
        if (fade)
        {
            image.CrossFadeAlpha(endAlpha, time, false);
            fade = false;
        }

	}
}
