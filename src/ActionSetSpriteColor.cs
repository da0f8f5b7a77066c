using UnityEngine;

/// <summary>
/// Applies one colour to every renderer in the list.
/// </summary>
public class ActionSetSpriteColor : IAction
{
	public SpriteRenderer[] sprites;		// array of sprites that belong to paintable objects
	public Color color = Color.black;
	
	public override void Do()
	{
		// sets the new color on all the sprites
		foreach (SpriteRenderer sr in sprites)
		{
			sr.color = color;
		}
	}
}
