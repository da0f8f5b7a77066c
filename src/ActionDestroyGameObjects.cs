/*
 * Destroys a set of objects, or its own object when the set is empty.
 */
using UnityEngine;

public class ActionDestroyGameObjects : IAction 
{
	public GameObject[] gameObjects;
	public string targetTag = string.Empty;
	
	public override void Do() 
	{
		if(targetTag.Length > 0)
		{
			// A non-empty tag replaces the inspector list on every call.
			gameObjects = GameObject.FindGameObjectsWithTag(targetTag);
		}

		if(gameObjects.Length == 0)
		{
			Destroy(gameObject);
		}
		else
		{
			foreach(GameObject go in gameObjects)
			{
				Destroy(go);
			}
		}
	}
}
