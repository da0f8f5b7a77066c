/*
 * Keeps one music player alive across scene loads: later copies destroy themselves, and Start
 * restarts playback, looped, only when the AudioSource holds a different clip, so the same song
 * plays on.
 */
using UnityEngine;

public class MusicController : MonoBehaviour {
	protected static MusicController instance;
	public AudioClip song;
	protected GameObject player;
	
	public static MusicController GetInstance() {
		return instance;
	}
	
	void Awake() {
		if(instance != null && instance != this) {
			Destroy (this.gameObject);
			return;
		}
		
		instance = this;
		DontDestroyOnLoad(this.gameObject);
	}
	
	void Start () {
		if(this.gameObject.GetComponent<AudioSource>().clip != song) {
			this.gameObject.GetComponent<AudioSource>().clip = song;
			this.gameObject.GetComponent<AudioSource>().Play();
			this.gameObject.GetComponent<AudioSource>().loop = true;
		}
	}
}
