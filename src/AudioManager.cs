/*
 * Plays sound effects on temporary objects and controls the background music through a MusicBox
 * found by name, keeping the sound and music choices in PlayerPrefs. Each Play overload returns
 * null and plays nothing while sound is off. The shorter overloads fill in a volume and pitch of 1
 * and pass to one of two full overloads: one follows a Transform, the other stays at a fixed
 * point. The toggles flip the flags and save 1 or 0. The run sound uses this object's own
 * AudioSource.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class AudioManager : MonoBehaviour {

    [SerializeField]
    public AudioClip normalJump;
    [SerializeField]
    public AudioClip deadBounce;
    [SerializeField]
    public AudioClip sandBounce;

    [SerializeField]
    public AudioClip greatJump;
    [SerializeField]
    public AudioClip criticalJump;
    [SerializeField]
    public AudioClip boostJump;

    [SerializeField]
    public AudioClip foulJump;
    [SerializeField]
    public AudioClip birdJump;
    [SerializeField]
    public AudioClip RandomEffect;
    [SerializeField]
    public AudioClip bonusSound;
    [SerializeField]
    public AudioClip jointBreak;

    private bool soundOff = false;
    private bool musicOff = false;

    [SerializeField]
    public AudioClip MainTheme;
    [SerializeField]
    public AudioClip runSound;

    private MusicBox musicBox;

    private bool randomTheme;

   

    void Awake()
    {
        // Find returns null and this line throws if the scene has no object named MusicBox.
        // Because Awake runs before any Start, a saved music-off choice silences the music box
        // before play begins.
        musicBox = GameObject.Find("MusicBox").GetComponent<MusicBox>();
        if (PlayerPrefs.GetInt("SoundOff") == 1)
        {
            soundOff = true;
        }
        if (PlayerPrefs.GetInt("MusicOff") == 1)
        {
            musicOff = true;
            musicBox.toggle(0);
        }
    }

    public bool getMusicOFF()
    {
        return musicOff;
    }


    public AudioSource Play(AudioClip clip, Transform emitter)
    {
        if (soundOff)
            return null;
        return Play(clip, emitter, 1.0f, 1.0f);
    }

    public AudioSource Play(AudioClip clip)
    {
        if (soundOff)
            return null;
        // With no emitter given, the sound plays at the world origin, not at this object.
        return Play(clip, Vector3.zero, 1.0f, 1.0f);
    }

    public AudioSource Play(AudioClip clip, Transform emitter, float volume)
    {
        if (soundOff)
            return null;
        return Play(clip, emitter, volume, 1.0f);
    }

    public AudioSource Play(AudioClip clip, Transform emitter, float volume, float pitch)
    {
        if (soundOff)
            return null;
        //Create an empty game object
        GameObject go = new GameObject("Audio: " + clip.name);
        go.transform.position = emitter.position;
        // Parenting to the emitter makes the sound move with it, and destroying the emitter also
        // destroys the sound object.
        go.transform.parent = emitter;

        //Create the source
        AudioSource source = go.AddComponent<AudioSource>();
        source.clip = clip;
        source.volume = volume;
        source.pitch = pitch;
        source.Play();
        // The object lives for the clip's length in seconds, which matches how long the clip plays
        // at a pitch of 1.
        Destroy(go, clip.length);

        return source;
    }

    public AudioSource Play(AudioClip clip, Vector3 point)
    {
        
        if (soundOff)
            return null;
        return Play(clip, point, 1.0f, 1.0f);
    }

    public AudioSource Play(AudioClip clip, Vector3 point, float volume)
    {
        if (soundOff)
            return null;
        return Play(clip, point, volume, 1.0f);
    }

    public AudioSource Play(AudioClip clip, Vector3 point, float volume, float pitch)
    {
        if (soundOff)
            return null;
        //Create an empty game object
        GameObject go = new GameObject("Audio: " + clip.name);
        go.transform.position = point;

        //Create the source
        AudioSource source = go.AddComponent<AudioSource>();
        source.clip = clip;
        source.volume = volume;
        source.pitch = pitch;
        source.Play();
        Destroy(go, clip.length);

        return source;
    }


    /// <summary>
    /// Turning sound off also stops the run sound. That sound plays on this object's source, so the
    /// soundOff check inside Play does not reach it.
    /// </summary>
    public void AAAAAA_TOGLE_SOUND()
    {
        soundOff = !soundOff;
        if (soundOff)
        {
            PlayerPrefs.SetInt("SoundOff", 1);
            StopRunSound();
        }
        if (!soundOff)
        {
            PlayerPrefs.SetInt("SoundOff", 0);
        }
    }

    /// <summary>
    /// Passes 0 to the music box when music is turned off and 1 when it is turned on, and saves the
    /// matching flag.
    /// </summary>
    public void AAAAAA_TOGGLE_MUSIC()
    {
        
        musicOff = !musicOff;
        if (musicOff)
        {
            musicBox.toggle(0);
            PlayerPrefs.SetInt("MusicOff", 1);
        }
        if (!musicOff)
        {
             musicBox.toggle(1);
            PlayerPrefs.SetInt("MusicOff", 0);
        }
        
    }

    private void mainMusicOff()
    {
        if (!musicOff)
        {
            musicBox._audioSource.Pause();
        }
    }

    private void mainMusicOn()
    {
        if (!musicOff)
        {
            musicBox._audioSource.Play();
        }
    }

    /// <summary>
    /// MUTE and EnMUTE do nothing while music is off, so pausing and resuming never restarts music
    /// the player has turned off.
    /// </summary>
    public void MUTE()
    {
        if (!musicOff)
        { 
            mainMusicOff();
        }
    }

    public void EnMUTE()
    {
        if (!musicOff)
        {
            mainMusicOn();
        }
    }

    /// <summary>
    /// Replaces the music box clip with RandomEffect and sets the flag, so that reset knows to go
    /// back to the main theme. If no such swap has happened, reset does nothing.
    /// </summary>
    public void playRandomEffectMusic()
    {
        musicBox._audioSource.Stop();
        musicBox._audioSource.clip = RandomEffect;
        musicBox._audioSource.Play();
        randomTheme = true;
    }

    public void reset()
    {
        if (randomTheme)
        {
            musicBox.resetToMainTheme();
            randomTheme = false;
        }
    }

    /// <summary>
    /// RequireComponent makes sure this AudioSource exists. Calling Play while the clip is already
    /// playing starts it again from the beginning.
    /// </summary>
    public void PlayRunSound()
    {
        if (soundOff)
            return;
        AudioSource source = GetComponent<AudioSource>();
        source.clip = runSound;
        source.Play();
    }

    public void StopRunSound()
    {
        GetComponent<AudioSource>().Stop();
    }
}
