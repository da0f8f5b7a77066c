/*
 * Sets the assigned Animator's enabled flag to targetValue when triggered.
 */
using UnityEngine;

public class ActionEnableAnimator : IAction
{
	public Animator anim;
	public bool targetValue = true;	

	public override void Do()
	{
		anim.enabled = targetValue;
	}
}
