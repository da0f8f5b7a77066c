using UnityEngine;

/// <summary>
/// Keeps the object at the left or right camera edge plus offsetX on x every frame.
/// </summary>
public class AutomaticScreenPosition : MonoBehaviour 
{
	public enum PositionRelated {left, right}; 
	public PositionRelated type;
	public Camera cam;

	public float offsetX; // how much to offset the object from the related position

	protected float centerX;
	
	void Start()
	{
		if(!cam)
		{
			cam = Camera.main;
		}
	}

	void Update() 
	{
		switch(type) 
		{
			case PositionRelated.left: // get the left bound of the camera
			// Screen pixel (0,0) is the bottom-left, giving the left world edge.
			centerX = cam.ScreenToWorldPoint(Vector3.zero).x;
			break;

			case PositionRelated.right: // get the right bound of the camera
			// Screen.width gives the right edge; y and z of the object stay the same.
			centerX = cam.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x;
			break;
		}

		transform.position = new Vector3(centerX + offsetX, transform.position.y, transform.position.z);
	}
}
