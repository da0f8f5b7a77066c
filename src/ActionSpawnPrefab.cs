/*
 * Instantiates prefab at spawnLocation or the mouse plus offset, rotated like spawnLocation, under
 * parent.
 */
using UnityEngine;

public class ActionSpawnPrefab : IAction 
{
	public GameObject prefab;
	public bool spawnOnMouse;
	public Transform spawnLocation;
	protected Vector3 spawnPosition;
	public Vector3 offset;
	public GameObject parent;
	public Camera cam;

	public override void Do() 
	{	
		// The fallbacks for spawnLocation, cam and parent are stored, so later calls reuse them.
		if (spawnLocation == null)
		{
			spawnLocation = transform;
		}

		if (spawnOnMouse)
		{
			if (cam == null)
			{
				cam = Camera.main;
			}

			// Mouse mode takes the pointer's world x and y but keeps spawnLocation's z.
			spawnPosition = new Vector3(cam.ScreenToWorldPoint(Input.mousePosition).x, cam.ScreenToWorldPoint(Input.mousePosition).y, spawnLocation.transform.position.z);
		}
		else
		{
			spawnPosition = spawnLocation.position;
		}

		GameObject newGo = (GameObject) Instantiate (prefab, spawnPosition + offset, spawnLocation.rotation);

		if (parent == null)
		{
			parent = gameObject;
		}

		newGo.transform.parent = parent.transform;
	}
}
