/*
 * Reparents go, or its own object, under newParent; a null newParent moves it to the scene root.
 */
using UnityEngine;

public class ActionSetParent : IAction
{
	public GameObject go;
	public GameObject newParent;
	
	public override void Do()
	{
		if (go == null)
		{
			go = gameObject;
		}

		if (newParent == null)
		{
			go.transform.parent = null;
		}
		else
		{
			go.transform.parent = newParent.transform;
		}
	}
}
