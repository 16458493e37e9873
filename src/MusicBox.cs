using UnityEngine;

public class MusicBox : MonoBehaviour {

    public AudioSource _audioSource;

    public AudioClip mainTheme;

	// Awake, so the theme is already playing when AudioManager applies a saved music-off switch.
	void Awake () {
        _audioSource.clip  = mainTheme;
        _audioSource.Play();
	}

    /// <summary>
    /// 1 plays and 0 stops. Any other value does nothing.
    /// </summary>
    public void toggle(int state)
    {
        if (state == 1)
            _audioSource.Play();
        if (state == 0)
            _audioSource.Stop();
    
    }

    public void resetToMainTheme()
    {
        // Stopping first makes the theme restart from its beginning.
        _audioSource.Stop();
       
        _audioSource.clip = mainTheme;

        _audioSource.Play();

    }
	// Update is called once per frame
	void Update () {
	
	}
}
