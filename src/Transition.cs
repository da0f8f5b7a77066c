/*
 * Base for scene transitions: holds the cameras to move, the duration and an inTransition flag,
 * and leaves In and Out to subclasses.
 */
using UnityEngine;

public abstract class Transition : MonoBehaviour {
	public Camera[] camerasToTransition;
	public Camera[] camerasToNotTransition;
	[HideInInspector]
	public bool inTransition;
	public float duration = 1;
	protected int originalLevel;
	
	void Awake() {
		originalLevel = Application.loadedLevel;
	}
	
	public abstract void In();
	public abstract void Out();
}
