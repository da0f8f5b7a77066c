/*
 * Relays Unity mouse callbacks received by this object to its parent through SendMessage, with one
 * flag per event choosing which are relayed.
 */
using UnityEngine;

public class OnMouseEventsToParent : MonoBehaviour {

	protected GameObject parent;
	public bool down;
	public bool drag;
	public bool up;
	public bool enter;
	public bool exit;
	public bool over;
	
	void Awake () {
		// With no parent there is nowhere to relay to, so the component disables itself.
		if(transform.parent == null){
			Debug.Log("OnMouseEventToParent cannot work in the root of the hierarchy");
			enabled = false;
			return;
		}
		
		parent = transform.parent.gameObject;
	}
	
	void OnMouseDown () {
		if(down)
			parent.SendMessage("OnMouseDown");
	}
	
	void OnMouseDrag () {
		if(drag)
			parent.SendMessage("OnMouseDrag");
	}

	void OnMouseUp () {
		if(up)
			parent.SendMessage("OnMouseUp");
	}
	
	void OnMouseEnter () {
		if(enter)
			parent.SendMessage("OnMouseEnter");
	}
	
	void OnMouseExit () {
		if(exit)
			parent.SendMessage("OnMouseExit");
	}

	void OnMouseOver () {
		if(over)
			parent.SendMessage("OnMouseOver");
	}
}
