/*
 * Base for events: notify triggers every action in actions unless blocked, logging and skipping
 * empty slots instead of stopping.
 */
using UnityEngine;

//An event can trigger actions
public abstract class IEvent : MonoBehaviour {
	public IAction[] actions;
	public bool blocked;

	public virtual void notify() {
		if(blocked) {
			return;
		}
		
		foreach(IAction a in actions) {
			if(a) {
				a.Trigger();
			} else {
				Debug.Log("There is an event with an empty action: " + this.gameObject.ToString(), this.gameObject);
			}
		}
	}
}
