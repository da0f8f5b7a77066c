using System.Collections;
using UnityEngine;

//This event only triggers once when the app starts
public class EventOnAppStart : IEvent {
	/// <summary>
	/// Static, so the flag survives scene loads and later instances do not fire again.
	/// </summary>
	public static bool notified = false;
	
	IEnumerator Start() {
		if(!notified) {
			notify();
			// The flag is set one frame after notify.
			yield return null;
			notified = true;
		}
	}
}
