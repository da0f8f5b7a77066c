/*
 * Recolors the sprites of objects tagged targetTag, either instantly or, if smooth, eased each
 * frame and then snapped once transitionTime passes.
 */
using UnityEngine;

public class ActionSetSpriteColorTag : IAction
{	
	public string targetTag = "Paintable";
	public Color color = Color.black;
	public bool smooth;
	public float speed = 10.0f;
	public float transitionTime = 1;
	protected bool lerping;
	protected float lerpTime;
	
	protected GameObject[] gos;
	protected Color newColor;

	// gets all the objects tagged as paintable and changes their color
	
	public override void Do()
	{
		gos = GameObject.FindGameObjectsWithTag(targetTag);

		if (!smooth)
		{
			foreach (GameObject go in gos)
			{
				go.GetComponent<SpriteRenderer>().color = color;
			}
		}
		else
		{
			// Lerping starts only when objects were found, since Update reads gos[0].
			lerping = gos.Length > 0;	
			lerpTime = 0;
		}
	}

	void Update()
	{
		if (smooth == false)
		{
			return;
		}
		
		if (lerping)
		{
			// Each frame closes deltaTime*speed of the gap; for example, 0.016*10 moves the color
			// about 16% toward its target.
			newColor = Color.Lerp(gos[0].GetComponent<SpriteRenderer>().color, color, Time.deltaTime * speed);

			foreach (GameObject go in gos)
			{
				go.GetComponent<SpriteRenderer>().color = newColor;
			}
			
			lerpTime += Time.deltaTime;
		}

		// Past transitionTime, every sprite gets the exact target color and the easing stops.
		if (lerpTime > transitionTime)
		{
			foreach (GameObject go in gos)
			{
				go.GetComponent<SpriteRenderer>().color = color;
			}

			lerping = false;
			lerpTime = 0;
		}
	}
}
