/*
 * Fires the actions when a press on this object is released. The mouse path relies on OnMouseUp,
 * while on touch the finger that began over the collider is followed by fingerId until it ends or
 * is cancelled, wherever it then is; lockTime is a cooldown.
 */
using UnityEngine;

//On touch up using Physics2D
public class EventTouchUp : IEvent {
	public float lockTime; //0 gets an immediate event
	public Collider2D myCollider2D;
	public Camera cam;
	protected float timer;
	protected bool mobile;
	protected int state;
	protected int touchID = -1;
	
	const int WAITING = 0;
	const int DRAGGING = 1;

	void Awake() {
		if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
			mobile = true;
		}

		if(cam == null) {
			cam = Camera.main;
		}

		if(myCollider2D == null) {
			myCollider2D = GetComponent<Collider2D>();
		}

		timer = lockTime;
	}

	void OnMouseUp() {
		if(mobile) {
			return;
		}
		
		TouchUp();
	}
	
	void TouchUp() {
		if(timer > lockTime) {
			notify();
			timer = 0;
		}
	}
	
	void Update() {
		timer += Time.deltaTime;

		if(Input.touchCount > 0) {
			foreach(Touch t in Input.touches) {
				switch(state) {
				case WAITING:
					// OverlapPoint returns a single collider, so this matches only when that one
					// is myCollider2D.
					if(t.phase == TouchPhase.Began && this.myCollider2D == Physics2D.OverlapPoint(cam.ScreenToWorldPoint(t.position))) {
						touchID = t.fingerId;
						state = DRAGGING;
					}
					break;
					
				case DRAGGING:
					if(t.fingerId == touchID) {
						if(t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled) {
							TouchUp();
							touchID = -1;
							state = WAITING;
						}
					}
					break;
				}
			}
		}
	}
}
