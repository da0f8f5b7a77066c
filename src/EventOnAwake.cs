using UnityEngine;

//This event triggers when the object awakes
public class EventOnAwake : IEvent {

	/// <summary>
	/// Fires during Awake, before Start on other objects.
	/// </summary>
	void Awake() {
		notify();
	}
}
