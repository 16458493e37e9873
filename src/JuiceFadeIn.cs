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
        // The fade is restarted every frame for as long as fade is set. startAlpha and time are
        // never read.
        if (fade)
            image.CrossFadeAlpha(endAlpha, 100f, false);

	}
}
