using UnityEngine;

//This event is a ontouch for objects with cameras and is not based on Physics2D, this is
//basically an OnMouseUp that is locked for a time after each trigger and has to be considered not dragged
//to be triggerd.
public class EventTap : IEvent {
	public float lockTime; //0 gets an immediate event
	public int dragMargin = 40;
	
	protected float timer;
	protected Vector3 originScreenPoint;
	protected bool moved;
	protected bool mobile;

	/// <summary>
	/// Starting the timer at lockTime lets the first tap fire once any time has passed.
	/// </summary>
	void Awake() {
		if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
			mobile = true;
		}

		timer = lockTime;
	}
	
    /// <summary>
    /// On Android and iOS the mouse handlers return early, so this event never fires there.
    /// </summary>
    void OnMouseDown() {
		if(mobile) {
			return;
		}

		moved = false;
        originScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, this.transform.position.z);
    }

	void OnMouseUp() {
		if(mobile) {
			return;
		}

		// Fires only after the lock time since the last fire, and only if the pointer moved no
		// more than dragMargin pixels.
		if(timer > lockTime && !moved) {
			notify();
			timer = 0;
		}
	}
	
	void Update() {
		// The drag check runs every frame, including when no button is held.
		timer += Time.deltaTime;
		
		if(Vector3.Distance(originScreenPoint, Input.mousePosition) > dragMargin) {
			moved = true;
		}
	}
}
