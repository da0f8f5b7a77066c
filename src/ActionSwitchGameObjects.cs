/*
 * Deactivates every listed object, then activates gameObjectOn, so it ends up active even if it is
 * listed.
 */
using UnityEngine;

public class ActionSwitchGameObjects : IAction
{
	public GameObject[] gameObjects;
	public GameObject gameObjectOn;

	public override void Do()
	{
		foreach (GameObject go in gameObjects)
		{
			go.SetActive(false);
		}

		gameObjectOn.SetActive(true);
	}
}
