/*
 * Works as a drag-and-fling slider, but moves this object's own transform and keeps it inside a
 * box around the camera, so the allowed area follows the camera. The last frame's drag step, kept
 * in deltaPos, becomes the release force scaled by slideForceFactor.
 */
using UnityEngine;

public class DragSliderConstrainer : MonoBehaviour
{
	private Vector3 originScreenPoint;
	private Vector3 offset;

	public Camera cam;
	public Rigidbody2D myRigidBody;
	public int dragX = 1;
	public int dragY = 1;
	/// <summary>
	/// Limits in world units, measured from the camera's position rather than from fixed points.
	/// </summary>
	public float minX = -40;
	public float maxX = 40;
	public float minY = -40;
	public float maxY = 40;
	public float slideForceFactor = 2000;

	protected bool dragging;
	protected Vector3 newPosition;
	protected Vector3 deltaPos;

	void OnMouseDown()
	{
		dragging = true;
		originScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, this.transform.position.z);
		// The offset keeps the grabbed point under the pointer as the object moves.
		offset = gameObject.transform.position - cam.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, originScreenPoint.z));
	}
	
	void OnMouseUp()
	{
		dragging = false;
		Vector3 force = new Vector3(deltaPos.x * dragX, deltaPos.y * dragY, deltaPos.z);
		force *= slideForceFactor;
		myRigidBody.AddForce(force);
	}
	
	/// <summary>
	/// The checks compare the offset from the camera with minX..maxY, and the Lerp target is the
	/// camera's position plus that limit.
	/// </summary>
	void Update()
	{
		newPosition = this.transform.position;
		
		if(dragging) {
			// Clearing velocity while dragging stops leftover physics motion from fighting the
			// pointer.
			myRigidBody.velocity = Vector3.zero;
			
			Vector3 newScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, originScreenPoint.z);
			Vector3 newWorldPoint = new Vector3(cam.ScreenToWorldPoint(newScreenPoint).x + offset.x, cam.ScreenToWorldPoint(newScreenPoint).y + offset.y, cam.ScreenToWorldPoint(newScreenPoint).z + offset.z);
			deltaPos = newWorldPoint - this.transform.position;
			// A dragX or dragY of 0 locks that axis.
			newPosition += new Vector3(deltaPos.x * dragX, deltaPos.y * dragY, deltaPos.z);
			
			this.transform.position = newPosition;
		}
		
		//if we are beyond the limits, we move back
		if(this.transform.position.x - cam.transform.position.x < minX) {
			myRigidBody.velocity = Vector3.zero;
			// With the camera at x 5 and minX -40, an object at -37 is 42 left of it, so it moves
			// 40% of the 2-unit gap, to -36.2.
			newPosition = new Vector3(Mathf.Lerp(newPosition.x, cam.transform.position.x + minX, 0.4f), newPosition.y, newPosition.z);
			this.transform.position = newPosition;
		}
		
		if(this.transform.position.x - cam.transform.position.x > maxX) {
			myRigidBody.velocity = Vector3.zero;
			newPosition = new Vector3(Mathf.Lerp(newPosition.x, cam.transform.position.x + maxX, 0.4f), newPosition.y, newPosition.z);
			this.transform.position = newPosition;
		}
		
		if(this.transform.position.y - cam.transform.position.y < minY) {
			myRigidBody.velocity = Vector3.zero;
			newPosition = new Vector3(newPosition.x, Mathf.Lerp(newPosition.y, cam.transform.position.y + minY, 0.4f), newPosition.z);
			this.transform.position = newPosition;
		}
		
		if(this.transform.position.y - cam.transform.position.y > maxY) {
			myRigidBody.velocity = Vector3.zero;
			newPosition = new Vector3(newPosition.x, Mathf.Lerp(newPosition.y, cam.transform.position.y + maxY, 0.4f), newPosition.z);
			this.transform.position = newPosition;
		}
	}
}
