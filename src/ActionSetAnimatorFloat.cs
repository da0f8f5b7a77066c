using UnityEngine;

/* IMPORTANT: add a parameter of the type you
 * are going to modify to the animator 
 * by using the button with the + in it. 
 */
public class ActionSetAnimatorFloat : IAction
{
	public Animator animator;
	public string floatName;
	public float floatValue;

	void Awake()
	{
		// Uses this object's Animator when none is assigned.
		if (!animator)
		{
			animator = GetComponent<Animator>();
		}
	}
	
	/// <summary>
	/// Sets the named float parameter; the parameter must exist on the animator.
	/// </summary>
	public override void Do()
	{
		animator.SetFloat(floatName, floatValue);
	}
}
