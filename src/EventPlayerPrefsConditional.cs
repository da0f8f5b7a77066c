/*******************************************************************
This is an event that loads PlayerPrefs key and triggers
actions based on the key value
********************************************************************/

using UnityEngine;

/// <summary>
/// One value and action set per option; only the field matching the event's valueType is compared.
/// </summary>
[System.Serializable]
public class Option {
	public float floatValue;
	public int intValue;
	public string stringValue;
	public bool boolValue;
	public IAction[] actions;
}

//This event depends on the player prefs being updated from something else
//and on this event the prefs are loaded and checked for a certain value to trigger.
public class EventPlayerPrefsConditional : IEvent {
	public enum ValueType {floatValue, intValue, stringValue, boolValue};
	public string key;
	public ValueType valueType;
	public Option[] options;
	public bool notifyOnEnable = true;

	protected float floatValue;
	protected int intValue;
	protected string stringValue;
	protected int boolValue;

	void OnEnable() {
		if(notifyOnEnable) {
			NotfiyUpdate();
		}
	}

	/// <summary>
	/// A missing key leaves the previous cached value, which is the type default on first use.
	/// </summary>
	public void NotfiyUpdate() {
		if(PlayerPrefs.HasKey(key)) {
			switch(valueType) {
				case ValueType.floatValue:
					floatValue = PlayerPrefs.GetFloat(key);
					break;
				case ValueType.intValue:
					intValue = PlayerPrefs.GetInt(key);
					break;
				case ValueType.stringValue:
					stringValue = PlayerPrefs.GetString(key);
					break;
				case ValueType.boolValue:
					boolValue = PlayerPrefs.GetInt(key);
					break;
			}
		}
		
		//if the player prefs key doesnt exists the event is still trigger with default
		//values, this is useful to some cases, for example to notify when the score is zero
		CheckOptions();
	}
	
	/// <summary>
	/// Every matching option fires, not just the first; each match replaces the actions array with
	/// that option's actions before notifying.
	/// </summary>
	void CheckOptions(string playerPrefsKey = null) {
		if(playerPrefsKey != null) {
			key = playerPrefsKey;
		}
		
		foreach(Option o in options) {
			switch(valueType) {
				case ValueType.floatValue:
					if(o.floatValue == floatValue) {
						this.actions = o.actions;
						notify();
					}
					break;
				case ValueType.intValue:
					if(o.intValue == intValue) {
						this.actions = o.actions;
						notify();
					}
					break;
				case ValueType.stringValue:
					if(o.stringValue == stringValue) {
						this.actions = o.actions;
						notify();
					}
					break;
				case ValueType.boolValue:
					// The bool is stored as an int; 1 counts as true and 0 as false, so any other
					// value matches no option.
					if(o.boolValue) {
						if(boolValue == 1) { //unity has no bools
							this.actions = o.actions;
							notify();
						}
					} else {
						if(boolValue == 0) { //unity has no bools
							this.actions = o.actions;
							notify();
						}
					}
					break;
			}
		}
	}
}
