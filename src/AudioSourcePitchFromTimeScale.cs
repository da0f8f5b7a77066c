using UnityEngine;

public class AudioSourcePitchFromTimeScale : MonoBehaviour {

	public AudioSource audioSource;

	void Start() {
		if(audioSource == null){
			// try to get it
			audioSource = GetComponent<AudioSource>();
		}
	}


	// Update is called once per frame
	void Update () {

		// Pitch follows time scale, so slow motion also slows and lowers the sound.
		audioSource.pitch = Time.timeScale;

	}
}
