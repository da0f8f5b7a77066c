using UnityEngine;

//This event triggers at a time the user can adjust with a button
//This event can be started and stopped with buttons
public class EventTime : IEvent {
	public float initialWaitTime;
	public float repeatTime;
	public bool repeat;
	public bool running = true;
	
	protected float timer;

	void Start() {
		timer = initialWaitTime;
	}
	
	void Update() {
		if(running) {
			// Counts down; the event fires once the timer goes below zero.
			timer -= Time.deltaTime;
			if(timer < 0) {
				notify();
				if(repeat) {
					timer = repeatTime;
				} else {
					running = false;
				}
			}
		}
	}
	
	public void Reset() {
		timer = initialWaitTime;
	}

	public void ToggleTimer() {
		running = !running;
	}
	
	/// <summary>
	/// The timer resumes where it stopped, unless it has run out.
	/// </summary>
	public void StartTimer() {
		if(timer < 0) {
			timer = repeatTime;
		}
		running = true;
	}
	
	public void StopTimer() {
		running = false;
	}
}
