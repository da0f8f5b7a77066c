using UnityEngine;

//This event triggers when a PlayerPref key exists
public class EventPlayerPrefsHasKey : IEvent {
	public string key;
	protected bool notified;
	
	/// <summary>
	/// Fires once when the key appears; it re-arms only after the key is deleted.
	/// </summary>
	void Update() {
		if(!notified && PlayerPrefs.HasKey(key)) {
			notified = true;
			notify();
		}
		
		if(!PlayerPrefs.HasKey(key)) {
			notified = false;
		}
	}
}
