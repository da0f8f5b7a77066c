/*
 * Each frame, activates this object when otherGo is active in the hierarchy and deactivates it
 * otherwise.
 */
using UnityEngine;


public class CopyActiveState : MonoBehaviour {

	


	public GameObject otherGo;

	void Update () {

		if(otherGo.activeInHierarchy && otherGo.activeSelf){
			gameObject.SetActive(true);
		}else{
			gameObject.SetActive(false);
		}


	}
}
