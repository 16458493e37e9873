/*
 * Cycles a UI Image through three colours: state1 picks a random shade every time seconds by
 * invoking itself again, and Update keeps cross-fading toward that shade.
 */
using UnityEngine;
using UnityEngine.UI;

public class JuiceColorPlay : MonoBehaviour {


    Image sprite;

    [SerializeField]
    float time;

    public Color shade1, shade2, shade3;
    int state;

	// Use this for initialization
	void Awake () {
        sprite = GetComponent<Image>();
        // state starts at 0, so shade1 shows until the first pick.
        Invoke("state1", time);
	}


    void state1()
    {
     
       // The upper bound is excluded, so state is 0, 1 or 2, and it may repeat.
       state = Random.Range( 0, 3);
       
        Invoke("state1", time);

    }
	// Update is called once per frame
	void Update () {

        if(state == 0)
            sprite.CrossFadeColor(shade1, time, true, true);
        if (state == 1)
            sprite.CrossFadeColor(shade2, time, true, true);
        if (state == 2)
            sprite.CrossFadeColor(shade3, time, true, true);
    }
}
