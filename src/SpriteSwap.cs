/*
 * Toggles a UI Image between two sprites. On start, objects named Audio or Music flip once if the
 * saved SoundOff or MusicOff value is 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpriteSwap : MonoBehaviour {

    public Sprite state1,state2;

    Image image;
    bool state;

	// Use this for initialization
	void Start () {
        image = GetComponent<Image>();

        if(this.gameObject.name == "Audio")
        {
            if(PlayerPrefs.GetInt("SoundOff") == 1)
            {
                aChangeState();
            
            }
        }
        if (this.gameObject.name == "Music")
        {
            if (PlayerPrefs.GetInt("MusicOff") == 1)
            {
                aChangeState();

            }
        }
	}


    public void aChangeState()
    { 
    
    // state starts false, so the first call shows state2 and the next shows state1.
    state = !state;

    if (state == false)
        image.sprite = state1;

    if (state == true)
        image.sprite = state2;
    
    }

}
