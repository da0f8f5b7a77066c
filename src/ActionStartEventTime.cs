/*
 * Calls StartTimer on the assigned EventTime when this action runs.
 */
using UnityEngine;

public class ActionStartEventTime : IAction
{
	public EventTime eventTime;
	
	public override void Do()
	{
		eventTime.StartTimer();
	}
}
