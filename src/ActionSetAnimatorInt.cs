using UnityEngine;

/* IMPORTANT: add a parameter of the type you
 * are going to modify to the animator 
 * by using the button with the + in it. 
 */
public class ActionSetAnimatorInt : IAction
{
	public Animator animator;
	public string integerName;
	public int integerValue;

	void Awake()
	{
		// Uses this object's Animator when none is assigned.
		if (!animator)
		{
			animator = GetComponent<Animator>();
		}
	}
	
	/// <summary>
	/// Sets the named integer parameter; the parameter must exist on the animator.
	/// </summary>
	public override void Do()
	{
		animator.SetInteger(integerName, integerValue);
	}
}
