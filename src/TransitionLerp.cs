/*
 * Slides the cameras in camerasToTransition by slideType's position over duration seconds in
 * FixedUpdate, ignoring In and Out mid-slide. In first steps them back so they end where they
 * were; Out moves every root object 1000 units along x, keeps it through the next load and
 * destroys it after duration unless it has a DontDestroyOnLoad component.
 */
using UnityEngine;

public class TransitionLerp : Transition {
	public Transform slideType;
	protected Transform origin;
	protected Vector3 path;
	protected float timePassed;
	protected Vector3 walkedPath = new Vector3(0, 0, 0);
	protected Vector3 safePos = new Vector3(1000, 0, 0);
	
	void Awake () {
		if(slideType == null) {
			Debug.Log("TransitionLerp is missing slideType"); 
			this.enabled = false;
			return;
		}

		origin = FindObjectOfType<TransitionManager>().transform.FindChild("Origin");
		origin = new GameObject().transform;
		origin.position = new Vector3(0,0,0);
		path = slideType.position - origin.position; //vector direction
		Destroy(origin.gameObject);
	}
	
	public override void In() {
		if(!inTransition) {
			PrepareIn();
			DoTransition();
		}
	}
	
	public override void Out() {
		if(!inTransition) {
			PrepareOut();
			DoTransition();
		}
	}

	protected void PrepareIn() {
		Camera[] maincams = new Camera[camerasToTransition.Length];
		
		int i = 0;
		foreach(Camera cam in camerasToTransition) {
			maincams[i] = cam;
			maincams[i].transform.position -= path;
			i++;
		}
	}
	
	protected void PrepareOut() {
		originalLevel = Application.loadedLevel;
		GameObject[] gameObjects = FindObjectsOfType<GameObject>();
		
		//sending dontdestroyonload objects that are in the root down the path
		foreach(GameObject g in gameObjects) {
			if(g.transform.parent == null) {
				g.transform.position += safePos;
				DontDestroyOnLoad(g);
				if(!g.GetComponent<DontDestroyOnLoad>()) {
					Destroy(g, duration);
				}
			}
		}
	}
	
	protected void DoTransition() {
		timePassed = 0;
		walkedPath = Vector3.zero;
		inTransition = true;
	}

	void FixedUpdate() {
		if(inTransition) {
			// With path (10,0,0), duration 1 and 0.5 s passed, the cameras should be 5 along, and
			// delta is what that adds to walkedPath.
			Vector3 newWalkedPath = Vector3.Lerp(Vector3.zero, path, timePassed / duration);
			Vector3 delta = newWalkedPath - walkedPath;
			
			foreach(Camera cam in camerasToTransition) {
				cam.transform.position += delta;
				
				// Lerp clamps its fraction to 1, so the frame after duration moves the cameras the
				// rest of the way before the flag drops.
				if(timePassed > duration) {
					inTransition = false;
					cam.gameObject.transform.position += path - newWalkedPath;
				}
			}
			
			walkedPath += delta;
			timePassed += Time.deltaTime;
		}
	}
}
