/*
 * Calls NotfiyUpdate on the assigned or same-object EventPlayerPrefsConditional when this action
 * runs.
 */
using UnityEngine;

public class ActionTriggerPlayerPrefsConditional : IAction
{
	public EventPlayerPrefsConditional eventPlayerPrefsConditional;
	
	public override void Do()
	{
		if (eventPlayerPrefsConditional == null)
		{
			eventPlayerPrefsConditional = GetComponent<EventPlayerPrefsConditional>();
		}

		eventPlayerPrefsConditional.NotfiyUpdate();
	}
}
