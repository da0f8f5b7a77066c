using UnityEngine;

/* IMPORTANT: add a parameter of the type you
 * are going to modify to the animator 
 * by using the button with the + in it. 
 */
public class ActionSetAnimatorBool : IAction
{
	public Animator animator;
	public string booleanName;
	public bool booleanValue;
	public bool toogle;

	void Awake()
	{
		// Uses this object's Animator when none is assigned.
		if (!animator)
		{
			animator = GetComponent<Animator>();
		}
	}

	public override void Do()
	{
		// With toogle set, a call flips the stored value before sending it to the animator.
		if (toogle == true)
		{
			booleanValue = !booleanValue;
		}
		animator.SetBool(booleanName, booleanValue);
	}
}
