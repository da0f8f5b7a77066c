using UnityEngine;

/// <summary>
/// Assigns sprite to the renderer; a null sprite leaves it blank.
/// </summary>
public class ActionSetSprite : IAction
{
	public SpriteRenderer spriteRenderer;
	public Sprite sprite;

	// sets the specified sprite on the sprite renderer

	public override void Do()
	{
		spriteRenderer.sprite = sprite;
	}
}
