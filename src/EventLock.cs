using UnityEngine;

/// <summary>
/// Long press: fires after unLockTime seconds of holding if the pointer stayed within 30 pixels.
/// </summary>
public class EventLock : IEvent {
	public float unLockTime = 3f; //0 gets an immediate event
	public GameObject lockSprite;

	protected float timer;
	protected Vector3 originScreenPoint;
	protected bool moved;
	protected bool holding;
	
	void OnMouseDown() {
		timer = 0;
		
		if(lockSprite != null) {
			lockSprite.SetActive(true);
		}

		moved = false;
		holding = true;

		originScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, this.transform.position.z);
	}

	void Update() {
		if(holding) {
			timer += Time.deltaTime;

			if(Vector3.Distance(originScreenPoint, Input.mousePosition) > 30) {
				moved = true;
			}

			// Holding ends once it fires, so a long press fires once for each hold.
			if(timer > unLockTime && !moved) {
				notify();
				holding = false;
			}
		}
	}
	
	void OnMouseUp() {
		holding = false;
		timer = 0;

		if(lockSprite != null) {
			lockSprite.SetActive(false);
		}
	}
}
