using UnityEngine;

/* IMPORTANT: add a parameter of the type you
 * are going to modify to the animator 
 * by using the button with the + in it. 
 */
public class ActionSetAnimatorsTrigger : IAction 
{
	public Animator[] animators;
	public string triggerName;

	void Awake() 
	{
		// An empty array is replaced by this object's Animator alone.
		if (animators.Length == 0) 
		{
			animators = new Animator[] {GetComponent <Animator> ()};
		}
	}

	public override void Do() 
	{
		// Every listed animator must be non-null and have a trigger with this name.
		foreach (Animator anim in animators)
		{
			anim.SetTrigger(triggerName);
		}
	}
}
