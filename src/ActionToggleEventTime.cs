/*
 * Calls ToggleTimer on the assigned EventTime when this action runs.
 */
using UnityEngine;

public class ActionToggleEventTime : IAction
{
	public EventTime eventTime;
	
	public override void Do()
	{
		eventTime.ToggleTimer();
	}
}
