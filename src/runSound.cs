using UnityEngine;

public class runSound : MonoBehaviour {

	public AudioClip runAudio;

	// Use this for initialization
	void Start () {	
		// Only assigns the clip; nothing here starts playback.
		GetComponent<AudioSource>().clip = runAudio;

	}
}
