/*
 * Do flips the stored muted flag; Update applies it every frame to the listener volume and the two
 * buttons.
 */
using UnityEngine;

public class ActionToggleMute : IAction
{
	public GameObject buttonOn;
	public GameObject buttonOff;

	void Update()
	{
		int muted = PlayerPrefs.GetInt("muted");
		
		if (muted == 1)
		{
			buttonOn.SetActive(false);
			buttonOff.SetActive(true);
			AudioListener.volume = 0;
		}
		else
		{
			buttonOn.SetActive(true);
			buttonOff.SetActive(false);
			AudioListener.volume = 1;
		}
	}

	public override void Do()
	{
		// A missing key reads as 0, so the first toggle mutes.
		int muted = PlayerPrefs.GetInt("muted");

		if (muted == 1)
		{
			PlayerPrefs.SetInt("muted", 0);
		}
		else
		{
			PlayerPrefs.SetInt("muted", 1);
		}
	}
}
