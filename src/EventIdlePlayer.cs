using UnityEngine;

//This event triggers when the player has not clicked for a certain amount of time
public class EventIdlePlayer : IEvent {
	public bool mouseInterupts = true;
	public bool touchInterupts = true;
	public bool keyboardInterupts;
	public float idleTime;
	public bool repeat = true;
	
	protected float timer;
	
	void Update() {
		if(keyboardInterupts && Input.anyKey) {
			timer = 0;
		}
		
		if(mouseInterupts && Input.GetMouseButton(0)) {
			timer = 0;
		}
		
		if(touchInterupts && Input.touchCount > 0) {
			timer = 0;
		}
		
		if(timer > idleTime) {
			notify();
			timer = 0;
			
			if(!repeat) {
				this.enabled = false;
			}
		}
		
		// The increment comes after the check, so the first frame after a reset adds deltaTime
		// onto zero.
		timer += Time.deltaTime;
	}
}
