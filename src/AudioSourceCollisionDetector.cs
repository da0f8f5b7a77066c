using UnityEngine;

//This is NOT part of the modular event and action system, this works
//independenty, this object changes the value of a audio source based on the sound being played
//of another object or objects, it basically lowers the volume of the audio source when another
//of a list is playing.
public class AudioSourceCollisionDetector : MonoBehaviour {
	const int WAITING = 0;
	const int ENTER = 1;
	const int COLLIDED = 2;
	const int EXIT = 3;

	/// <summary>
	/// Lowers this source to the given volume while any listed clip is playing, and restores it
	/// afterwards.
	/// </summary>
	public AudioSource audioSource; //This is the audio source to control
	public float volume = 0.5f; //The default volume for the collision audio source
	public AudioClip[] collidingClips; //The clips the sound manager will wait for

	protected AudioSource[] otherAudioSources;
	protected bool soundCollision;
	protected float originalVolume;
	protected int state = WAITING;

	// Use this for initialization
	void Start () {
		if(audioSource == null) {
			audioSource = GetComponent<AudioSource>();
			if(audioSource == null) {
				this.gameObject.AddComponent<AudioSource>();
				audioSource = GetComponent<AudioSource>();
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		// A four-state loop where ENTER and EXIT each last a single frame.
		if(state == WAITING) {
			otherAudioSources = FindObjectsOfType<AudioSource>();
			foreach(AudioSource a in otherAudioSources) {
				foreach(AudioClip clip in collidingClips) {
					if(a.clip == clip && a.isPlaying) {
						state = ENTER;
					}
				}
			}
		} else if(state == ENTER) {
			// Keeps the volume from before ducking so EXIT can restore it.
			originalVolume = audioSource.volume;
			audioSource.volume = volume;
			state = COLLIDED;
		} else if(state == COLLIDED) {
			soundCollision = false;
			// Scans every AudioSource in the scene on each frame while ducked.
			otherAudioSources = FindObjectsOfType<AudioSource>();
			foreach(AudioSource a in otherAudioSources) {
				foreach(AudioClip clip in collidingClips) {
					if(a.clip == clip && a.isPlaying) {
						soundCollision = true;
					}
				}
			}
			
			if(!soundCollision) {
				state = EXIT;
			}
		} else if(state == EXIT) {
			audioSource.volume = originalVolume;
			state = WAITING;
		}
	}
}
