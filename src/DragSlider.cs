/*
 * Lets the player drag this object along the axes that dragX and dragY allow and fling it on
 * release, while four limit objects pull it back. Update moves the rigidbody's transform by each
 * frame's pointer step and keeps that step in deltaPos, which OnMouseUp turns into a force.
 */
using UnityEngine;
using UnityEngine.UI;

public class DragSlider : MonoBehaviour
{
	private Vector3 originScreenPoint;
	private Vector3 offset;

	public GameObject limitUp;
	public GameObject limitDown;
	public GameObject limitLeft;
	public GameObject limitRight;
	public Camera cam;
	public Rigidbody2D myRigidBody;
	public int dragX = 1;
	public int dragY = 1;
	public float slideForceFactor = 2000;

	protected Vector3 previousRigidBody;
	protected Vector3 curRigidBody;
	protected Vector3 deltaRigidBody;
	protected bool dragging;
	protected Vector3 newPosition;
	protected Vector3 deltaPos;

	void OnMouseDown()
	{
		dragging = true;
		originScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, this.transform.position.z);
		// The offset keeps the grabbed point under the pointer instead of snapping the object's
		// centre to it.
		offset = gameObject.transform.position - cam.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, originScreenPoint.z));
	}

	void OnMouseUp()
	{
		dragging = false;
		// For a last step of 0.05 in x and the default factor of 2000, the push is 100 along x.
		Vector3 force = new Vector3(deltaPos.x * dragX, deltaPos.y * dragY, deltaPos.z);
		force *= slideForceFactor;
		myRigidBody.AddForce(force);
	}

    void Update()
	{
			newPosition = this.transform.position;
			
			if(dragging) {
				// Velocity is cleared on each dragged frame so physics motion doesn't add to the
				// pointer's.
				myRigidBody.velocity = Vector3.zero;
				
				Vector3 newScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, originScreenPoint.z);
				Vector3 newWorldPoint = new Vector3(cam.ScreenToWorldPoint(newScreenPoint).x + offset.x, cam.ScreenToWorldPoint(newScreenPoint).y + offset.y, cam.ScreenToWorldPoint(newScreenPoint).z + offset.z);
				deltaPos = newWorldPoint - this.transform.position;
				// A dragX or dragY of 0 locks that axis.
				newPosition += new Vector3(deltaPos.x * dragX, deltaPos.y * dragY, deltaPos.z);
				
				myRigidBody.transform.position = newPosition;
			}

			//if we are beyond the limits, move back
			if(this.transform.position.x < limitLeft.transform.position.x)	{
				myRigidBody.velocity = Vector3.zero;
				newPosition = new Vector3(Mathf.Lerp(newPosition.x, limitLeft.transform.position.x, 0.4f), newPosition.y, newPosition.z);
				myRigidBody.transform.position = newPosition;
			}
			
			if(this.transform.position.x > limitRight.transform.position.x) {
				myRigidBody.velocity = Vector3.zero;
				// Lerp by 0.4 closes 40% of the gap each frame: x 12 past a right limit at 10
				// becomes 11.2, then 10.72, and so on.
				newPosition = new Vector3(Mathf.Lerp(newPosition.x, limitRight.transform.position.x, 0.4f), newPosition.y, newPosition.z);
				myRigidBody.transform.position = newPosition;
			}

			if(this.transform.position.y < limitDown.transform.position.y) {
				myRigidBody.velocity = Vector3.zero;
				newPosition = new Vector3(newPosition.x, Mathf.Lerp(newPosition.y, limitDown.transform.position.y, 0.4f), newPosition.z);
				myRigidBody.transform.position = newPosition;
			}

			if(this.transform.position.y > limitUp.transform.position.y) {
				myRigidBody.velocity = Vector3.zero;
				newPosition = new Vector3(newPosition.x, Mathf.Lerp(newPosition.y, limitUp.transform.position.y, 0.4f), newPosition.z);
				myRigidBody.transform.position = newPosition;
			}

			this.transform.position = myRigidBody.transform.position;
	}
}
