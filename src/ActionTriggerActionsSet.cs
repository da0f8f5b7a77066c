using UnityEngine;

/* Triggers all the actions available.
 */
public class ActionTriggerActionsSet : IAction 
{
	/// <summary>
	/// Triggers every action in the array in order.
	/// </summary>
	public IAction[] actions;

	public override void Do()
	{
		// do all the actions
		foreach (IAction ia in actions)
		{
			ia.Trigger();
		}
	}
}
