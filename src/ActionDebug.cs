/*
 * Logs logMessage at the severity picked by logType, with this object as the console context.
 */
using UnityEngine;

public class ActionDebug : IAction
{
	public enum LogType {Normal, Error, Warning, Exception};
	public string logMessage;
	public LogType logType;
	
	public override void Do()
	{
		switch(logType)
		{
			case LogType.Normal:
			Debug.Log(logMessage, gameObject);
			break;

			case LogType.Error:
			Debug.LogError(logMessage, gameObject);
			break;

			case LogType.Warning:
			Debug.LogWarning(logMessage, gameObject);
			break;

			case LogType.Exception:
			// The exception is only logged, never thrown, so Do returns normally.
			Debug.LogException(new UnityException(logMessage), gameObject);
			break;
		}
	}
}
