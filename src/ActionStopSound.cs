/*
 * Stops the audio source, by default its own, only if it is playing audioClip.
 */
using UnityEngine;

public class ActionStopSound : IAction
{
	public AudioClip audioClip;
	public AudioSource audioSource;

	void Awake()
	{
		if (audioSource == null)
		{
			audioSource = GetComponent<AudioSource>();
		}
	}

    public override void Do()
	{
		if (audioSource.clip == audioClip && audioSource.isPlaying)
		{
			audioSource.Stop();
		}
	}
}
