using UnityEngine;

/// <summary>
/// Enables/Disables the time it takes for the init screen to dim and lock on android or iOS.
/// </summary>
public class SetSleepTime : MonoBehaviour
{
	public SleepType sleepType;
	public int sleepTime;

	/// <summary>
	/// Assign the desired sleep time setting to Screen.sleepTimeout.
	/// </summary>
	private void Start()
	{
		// Applied once at start. The timeout is global, so a later instance overrides it.
		switch (sleepType)
		{
			case SleepType.systemDefault:
				UnityEngine.Screen.sleepTimeout = SleepTimeout.SystemSetting;
				break;
			case SleepType.fixedTime:
				// Used only with fixedTime. The value is the number of seconds before the screen
				// dims.
				UnityEngine.Screen.sleepTimeout = sleepTime;
				break;
			case SleepType.neverSleep:
				UnityEngine.Screen.sleepTimeout = SleepTimeout.NeverSleep;
				break;
		}
	}

	/// <summary>
	/// Determines the sleep behavior for the app. Default is through the system.
	/// </summary>
	public enum SleepType
	{
		systemDefault,
		fixedTime,
		neverSleep,
	}
}
