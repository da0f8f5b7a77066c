using UnityEngine;

/* Triggers the 1st action, then the second and so on. If loop is true the when
 * it reahes the last action it goes back to the first instead of
 * disabling itself.
 */
public class ActionTriggerActionsSequence : IAction 
{
	public IAction[] actions;
	public bool loop;
	
	protected int triggerIndex;
	protected int totalLoops;

	/// <summary>
	/// Each call triggers the next action in order.
	/// </summary>
	public override void Do()
	{
		// only trigger the sequence once if loop is false
		if (loop || totalLoops == 0) 
		{
			// Null entries are skipped but still take up a step.
			if (actions[triggerIndex] != null)
			{
				actions[triggerIndex].Trigger();
			}

			// advance the trigger index and loop it if necessary
			triggerIndex = ++triggerIndex % actions.Length;

			// A return to index 0 counts a finished pass; without loop the second pass never runs.
			if (triggerIndex == 0)
			{
				totalLoops++;
			}
		}
	}
}
