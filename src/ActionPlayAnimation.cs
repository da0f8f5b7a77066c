/*
 * Plays the Animator state named after animClip on the chosen layer of its own Animator.
 */
using UnityEngine;

public class ActionPlayAnimation : IAction 
{
	protected Animator animator;
	public AnimationClip animClip;
	public int layer;
	
	void Awake() 
	{
		animator = GetComponent<Animator> ();
		
		if (animClip == null)
		{
			Debug.Log("Action is missing the animation clip");
			enabled = false;
		}
	}

	public override void Do()
	{
		animator.Play(animClip.name, layer);
	}
}
