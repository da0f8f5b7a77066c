using UnityEngine;

/* Plays the next animation as specified in the animation triggers.
 * If loop is set to true, it will go back to the first animation
 * instead of disabling itself when it reaches the end. 
 */
public class ActionPlayAnimationSequence : IAction 
{
	protected Animator animator;
	public string[] animTriggers;
	public bool loop;

	protected int triggerIndex;
	
	void Awake() 
	{
		animator = GetComponent<Animator> ();
		
		if (animTriggers == null)
		{
			Debug.Log("Action is missing the animation triggers");
			enabled = false;
		}
	}

	void Start() 
	{
		triggerIndex = 0;
	}

	public override void Do()
	{
		animator.SetTrigger(animTriggers[triggerIndex]);

		// advance the trigger index and loop it if necessary
		triggerIndex = ++triggerIndex % animTriggers.Length;
		
		// Without loop the component disables itself after the last trigger.
		if (triggerIndex == 0 && !loop)
			enabled = false;
	}
}
