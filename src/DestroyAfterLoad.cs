using UnityEngine;

/// <summary>
/// Keeps the object alive through a level load and destroys it once a different level has been loaded.
/// Suitable for Music Managers etc 
/// </summary>
public class DestroyAfterLoad : MonoBehaviour 
{
	protected int level = -1;

	void Awake ()
	{
		level = Application.loadedLevel;
		DontDestroyOnLoad (gameObject);
	}

	void OnLevelWasLoaded ()
	{
		// Reloading the same level keeps the object; only a different level removes it.
		if (level != Application.loadedLevel)
			Destroy (gameObject);
	}
}
