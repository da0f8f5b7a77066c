/*
 * Sets the global Time.timeScale to value; 0 pauses scaled time.
 */
using UnityEngine;

public class ActionSetTimeScale : IAction
{
	public float value = 1.0f;

	public override void Do()
	{
		Time.timeScale = value;
	}
}
