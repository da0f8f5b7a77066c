using UnityEngine;

/// <summary>
/// Use this script simply attach it in an object you do not want to destroy on load
/// Suitable for Music Managers etc 
/// </summary>
public class DontDestroyOnLoad : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		// Keeps this object across every later level load, and nothing here destroys it.
		DontDestroyOnLoad(gameObject);
	}
}
