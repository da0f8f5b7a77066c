using UnityEngine;

//This event triggers immediatly when the object is instantiated
public class EventTime0 : IEvent {
	/// <summary>
	/// Fires in Start, after all Awake calls.
	/// </summary>
	void Start() {
		notify();
	}
}
