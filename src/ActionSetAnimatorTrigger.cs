using UnityEngine;

/* IMPORTANT: add a parameter of the type you
 * are going to modify to the animator 
 * by using the button with the + in it. 
 */
public class ActionSetAnimatorTrigger : IAction 
{
	public Animator animator;
	public string triggerName;

	void Awake() 
	{
		// Uses this object's Animator when none is assigned.
		if (!animator) 
		{
			animator = GetComponent <Animator> ();
		}
	}

	public override void Do() 
	{
		// A missing animator makes the call do nothing.
		if (animator != null)
		{
			animator.SetTrigger(triggerName);
		}
	}
}
