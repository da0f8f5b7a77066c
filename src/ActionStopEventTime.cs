/*
 * Calls StopTimer on the assigned EventTime when this action runs.
 */
using UnityEngine;

public class ActionStopEventTime : IAction
{
	public EventTime eventTime;
	
	public override void Do()
	{
		eventTime.StopTimer();
	}
}
