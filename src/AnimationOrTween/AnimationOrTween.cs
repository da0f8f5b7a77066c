using UnityEngine;

namespace AnimationOrTween
{
	// Direction that a tween should play
	public enum Direction { Reverse = -1, Toggle = 0, Forward = 1, }
	// Condition for disabling an object when a tween finishes
	public enum DisableCondition { DisableAfterReverse = -1, DoNotDisable = 0, DisableAfterForward = 1, }
	// Condition for enabling an object before a tween plays
	public enum EnableCondition { DoNothing = 0, EnableThenPlay = 1, IgnoreDisabledState = 2, }
	// Event notification type
	public enum Trigger
	{
		/// <summary>
		/// Unity stores enum fields as integers, so inserting or reordering entries changes the
		/// meaning of settings already saved.
		/// </summary>
		OnClick, OnHover, OnPress,
		OnHoverTrue, OnHoverFalse,
		OnPressTrue, OnPressFalse,
		OnActivate, OnActivateTrue, OnActivateFalse,
		OnDoubleClick, OnSelect, OnSelectTrue, OnSelectFalse,
	}
}
