/*
 * Plays a clip on an audio source, either at once or by handing itself to a shared SoundQueue,
 * which Start creates when soundQueue is set and none exists.
 */
using UnityEngine;

public class ActionPlaySound : IAction
{
	public AudioClip audioClip;
	public AudioSource audioSource;
	public bool soundQueue;
	public bool loop;
	public float volume = 1;

	void Start()
	{
		if (audioSource == null)
		{
			audioSource = GetComponent<AudioSource>();
			if (audioSource == null)
			{
				// A source is added when none exists, so PlaySound has one to use.
				gameObject.AddComponent<AudioSource>();
				audioSource = GetComponent<AudioSource>();
			}
		}

		if (soundQueue && GameObject.FindObjectOfType<SoundQueue>() == null)
		{
			GameObject soundQueueGO = new GameObject("SoundQueue");
			soundQueueGO.AddComponent<SoundQueue>();
		}
	}

    public override void Do()
	{
		if (!soundQueue)
		{
			PlaySound();
		}
		else
		{
			SoundQueue soundQueue = GameObject.FindObjectOfType<SoundQueue>();

			soundQueue.AddActionPlaySound(this);
		}
	}

	public void PlaySound()
	{
		if (audioSource == null)
		{
			return;
		}

		if (audioClip != null)
		{
			audioSource.clip = audioClip;
		}

		audioSource.loop = loop;
		audioSource.volume = volume;
		// With min and max distance both at 10000, the volume is not attenuated within that range.
		audioSource.maxDistance = 10000;
		audioSource.minDistance = 10000;
		audioSource.dopplerLevel = 1;

		if (!audioSource.isPlaying)
		{
			audioSource.Play();
		}
	}
}
