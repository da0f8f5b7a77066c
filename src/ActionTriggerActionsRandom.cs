using UnityEngine;
using System.Collections;
using System.Linq;

/* Triggers a random amount of actions as specified in the numberOfActionsToTrigger.
 */
public class ActionTriggerActionsRandom : IAction 
{
	/// <summary>
	/// Triggers numberOfActionsToTrigger distinct actions chosen at random.
	/// </summary>
	public IAction[] actions;
	public int numberOfActionsToTrigger = 1;
	
	public override void Do()
	{
		// The count is capped at the distinct actions so the draw can end; the field stays capped
		// afterwards.
		int distinctActions = actions.Distinct().Count();
		if (numberOfActionsToTrigger > distinctActions)
		{
			numberOfActionsToTrigger = distinctActions;
		}
		
		int count = 0;
		ArrayList actionsTriggered = new ArrayList();
		// Draws repeat until enough distinct actions are chosen; duplicates in the array count
		// once.
		while (count < numberOfActionsToTrigger)
		{
			IAction randomAction = actions[(Random.Range(0,actions.Length))];
			
			if (!actionsTriggered.Contains(randomAction))
			{
				actionsTriggered.Add(randomAction);
				count++;
			}
				
		}
		
		// All actions are chosen before any runs.
		foreach (IAction ia in actionsTriggered) 
		{
			ia.Trigger();
		}
	}
}
