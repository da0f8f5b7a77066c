using UnityEngine;

//This event triggers when the object is disabled
public class EventOnDisable : IEvent {

	/// <summary>
	/// Also fires when the object is destroyed, since Unity calls OnDisable then.
	/// </summary>
	void OnDisable() {
		notify();
	}
}
