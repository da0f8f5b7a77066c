using UnityEngine;
using System.Collections;
using System.Linq;

//This event notifies the action based on a random number
public class EventRandomAction : IEvent {
	public int numberOfActionsToTrigger = 1;
	
	/// <summary>
	/// Clamps the count so the loop below can always find enough distinct actions.
	/// </summary>
	void Start() {
		int distinctActions = actions.Distinct().Count();
		if(numberOfActionsToTrigger > distinctActions) {
			numberOfActionsToTrigger = distinctActions;
		}
	}
	
	/// <summary>
	/// Random draws repeat until enough distinct actions are picked; the chosen actions fire after
	/// selection is done.
	/// </summary>
	public override void notify () {
		if(blocked) {
			return;
		}
		
		int actionCounter = 0;
		ArrayList executedList = new ArrayList();
		
		//this while will cycle until all the required actions are triggered.
		while(actionCounter < numberOfActionsToTrigger) {
			// Duplicate entries in actions count as one; Start caps the count at the distinct ones.
			IAction a = this.actions[UnityEngine.Random.Range(0, this.actions.Length)];
			if(!executedList.Contains(a)) {
				executedList.Add(a);
				actionCounter++;
			}
		}
		
		foreach(IAction a in executedList) {
			a.Trigger();
		}
	}
}
