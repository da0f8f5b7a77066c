/*
 * Activates or deactivates go, falling back to its own object when go is unset.
 */
using UnityEngine;

public class ActionEnableGameObject : IAction
{
	public GameObject go;
	public bool targetValue = true;

	public override void Do()
	{
		if (go == null)
		{
			go = this.gameObject;
		}
		go.SetActive(targetValue);
	}
}
