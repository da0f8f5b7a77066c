using UnityEngine;

// fix the rotation relative to (0,0,0). Useful for instances (particle systems)
public class FixedTransformRotation : MonoBehaviour {
	
	public Vector3 fixedEulerAngles;
	public bool autoOnEnable = true;

	void OnEnable () {
		if(autoOnEnable){
			fixedEulerAngles = transform.rotation.eulerAngles;
		}
	}
	
	/// <summary>
	/// Runs after Update so the fixed rotation overrides any rotation inherited that frame.
	/// </summary>
	void LateUpdate () {
		transform.rotation = Quaternion.Euler(fixedEulerAngles);
	}
}
