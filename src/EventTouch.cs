/*
 * Fires the actions when this object is pressed, by mouse on desktop or by a touch that begins
 * over its collider, with lockTime as a cooldown between firings.
 */
using UnityEngine;

//On touch using Physics2D
public class EventTouch : IEvent {
	public float lockTime; //0 gets an immediate event
	public Collider2D myCollider2D;
	public Camera cam;
	protected float timer;
	protected bool mobile;
	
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

		// Starting at lockTime lets the first press fire once a frame has added time.
		timer = lockTime;
	}
	
	void OnMouseDown() {
		if(mobile) {
			return;
		}
		
		// Mouse presses are ignored while touches exist, since Update handles those.
		if(Input.touchCount > 0) {
			return;
		}
		
		TouchDown();
	}
	
	void TouchDown() {
		if(timer > lockTime) {
			notify();
			timer = 0;
		}
	}
	
	void Update() {
		timer += Time.deltaTime;
		
		if(Input.touchCount > 0) {
			foreach(Touch t in Input.touches) {
				// Using the collider's screen depth makes ScreenToWorldPoint land on its plane.
				float depth = cam.WorldToScreenPoint(myCollider2D.transform.position).z;
				Vector3 touchPosition = new Vector3(t.position.x, t.position.y, depth);
				
				Collider2D[] colliders = Physics2D.OverlapPointAll(cam.ScreenToWorldPoint(touchPosition));
				foreach(Collider2D c in colliders) {
					if(myCollider2D == c && t.phase == TouchPhase.Began) {
						TouchDown();
					}
				}
			}
		}
	}
}
