/*
 * Calls Reset on the assigned EventTime when this action runs.
 */
using UnityEngine;

public class ActionResetEventTime : IAction
{
	public EventTime eventTime;
	
	public override void Do()
	{
		eventTime.Reset();
	}
}
