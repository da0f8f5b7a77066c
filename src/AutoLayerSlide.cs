/*
 * Moves this object once, in Awake, to the screen centre or to one screen away from it as seen by
 * cam, chosen by option, always keeping its own z.
 */
using UnityEngine;

public class AutoLayerSlide : MonoBehaviour {
	protected Vector3 positionInCamera;
	public Camera cam;
	public int option;

	void Awake() {
		switch(option) {
		case 0:
			positionInCamera = cam.ScreenToWorldPoint(new Vector3(Screen.width / 2, Screen.height / 2, 0));
			this.transform.position = new Vector3(positionInCamera.x, positionInCamera.y, this.transform.position.z);
			break;

		case 1:
			positionInCamera = cam.ScreenToWorldPoint(new Vector3(Screen.width / 2, 0, 0));
			// With cam centred on the origin and the bottom edge at y -5, y becomes 10, one screen
			// height up; case 4 mirrors this downward, and cases 2 and 3 do the same along x.
			this.transform.position = new Vector3(positionInCamera.x, -positionInCamera.y * 2, this.transform.position.z);
			break;

		case 2:
			positionInCamera = cam.ScreenToWorldPoint(new Vector3(0, Screen.height / 2, 0));
			this.transform.position = new Vector3(-positionInCamera.x * 2, positionInCamera.y, this.transform.position.z);
			break;

		case 3:
			positionInCamera = cam.ScreenToWorldPoint(new Vector3(0, Screen.height / 2, 0));
			this.transform.position = new Vector3(positionInCamera.x * 2, positionInCamera.y, this.transform.position.z);
			break;

		case 4:
			positionInCamera = cam.ScreenToWorldPoint(new Vector3(Screen.width / 2, 0, 0));
			this.transform.position = new Vector3(positionInCamera.x, positionInCamera.y * 2, this.transform.position.z);
			break;
		}
	}
}
