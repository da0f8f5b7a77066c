using UnityEngine;


public class FollowGameObject : MonoBehaviour {

	public GameObject go;


	// Update is called once per frame
	void Update () {

		// Copies position only; rotation and scale are left alone. A missing target just stops the
		// following.
		if(go != null){

			gameObject.transform.position = go.transform.position;

		}
	}
}
