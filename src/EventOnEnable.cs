using UnityEngine;

//This event triggers when gameobject is unhidden
public class EventOnEnable : IEvent {

	/// <summary>
	/// Fires every time the object becomes active, not just the first time.
	/// </summary>
	void OnEnable() {
		notify();
	}
}
