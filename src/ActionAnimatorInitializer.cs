/*
 * Sets every Animator bool named in animBools to true when the action runs; Awake turns the
 * component off if no list is assigned.
 */
using UnityEngine;

public class ActionAnimatorInitializer : IAction {

    protected Animator animator;
    public string[] animBools;	

    void Awake () 
	{
        animator = GetComponent<Animator>();
        if (animBools == null)
        {
            Debug.Log("Action is missing the animation booleans");
            enabled = false;
        }
	}

    public override void Do()
    {
        foreach (string s in animBools)
        {
            animator.SetBool(s, true);
        }
	}
}
