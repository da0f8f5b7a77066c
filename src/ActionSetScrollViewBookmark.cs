/*
 * Action that passes bookmarkTransform and offset to a ScrollViewController's SetBookmark.
 */
using UnityEngine;


public class ActionSetScrollViewBookmark : IAction {

	public ScrollViewController scrollViewController;

	public Transform bookmarkTransform;
	public Vector3 offset = Vector3.zero;
	

	public override void Do () {

		// Falls back to a controller on the same object when none is assigned.
		if(scrollViewController == null){
			scrollViewController = GetComponent<ScrollViewController>();
		}

		scrollViewController.SetBookmark(bookmarkTransform, offset);


	}


}
