/*
 * Each frame copies normal's world position and rotation onto this object, skipping frames where
 * normal is inactive unless followNonActive is set.
 */
using UnityEngine;

public class FollowTransform : MonoBehaviour {

	public Transform normal;
	public bool followNonActive = true;

	void Update () {
		if(followNonActive || normal.gameObject.activeInHierarchy){
			gameObject.transform.position = normal.position;
			gameObject.transform.rotation = normal.rotation;
		}

	}
}
