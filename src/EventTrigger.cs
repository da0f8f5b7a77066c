using UnityEngine;

//Not the Unity3D API trigger, but a custom trigger; something else has to
//fire the trigger.
public class EventTrigger : IEvent {
	public float lockTime; //0 gets an immediate event

	protected float timer;
	
    void Awake() {
		timer = lockTime;
    }
    
	/// <summary>
	/// Private, so it must be reached by something like SendMessage.
	/// </summary>
	void FireTrigger() {
		if(timer > lockTime) {
			notify();
			timer = 0;
		}
	}
	
	void Update() {
		timer += Time.deltaTime;
	}
}
