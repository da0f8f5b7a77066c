/*
 * Survives scene loads and plays a Transition when entering or leaving a scene. Awake maps scene
 * indices to transitions from the paired arrays. Start finds the manager left over from the
 * previous scene to learn which scene play came from, then plays that scene's in transition.
 * loadLevel plays the out transition for the target and loads it, and the old manager then
 * destroys itself once that transition's duration has passed.
 */
using UnityEngine;
using System.Collections.Generic;

public class TransitionManager : MonoBehaviour {

	public int[] scenesIn;
	public Transition[] transitionsIn;
	
	public int[] scenesOut;
	public Transition[] transitionsOut;
	
	[HideInInspector] public int scriptLevel;
	[HideInInspector] public int previousLevel;

	protected float transitionDuration;
	
	protected Dictionary<int,Transition> dictIn = new Dictionary<int, Transition>();
	protected Dictionary<int,Transition> dictOut = new Dictionary<int, Transition>();
	
	void Awake () {
		DontDestroyOnLoad(gameObject);
		
		scriptLevel = Application.loadedLevel;
		
		fillDictionary(dictIn, scenesIn, transitionsIn);
		fillDictionary(dictOut, scenesOut, transitionsOut);
	}
	
	// Use this for initialization
	void Start () {

		previousLevel = Application.loadedLevel;
		TransitionManager[] managers = GameObject.FindObjectsOfType<TransitionManager>();
		foreach(TransitionManager manager in managers){
			if(manager != this){
				previousLevel = manager.scriptLevel;
			}
		}
		
		if(scriptLevel != previousLevel){
			Transition t = null;
			if(dictIn.TryGetValue(previousLevel, out t)){
				t.In();
			}
		}
	}
	
	public void loadLevel(int level){
		// Does nothing when already in that scene or while any transition is playing.
		if(scriptLevel != level && !InTransition()){
			Transition t = null;
			if(dictOut.TryGetValue(level, out t)){
				t.Out();
				transitionDuration = t.duration;
			}

			Application.LoadLevel(level);
		}
	}
	
	
	void OnLevelWasLoaded(int level) {
		if(level != scriptLevel){
			Destroy(gameObject, transitionDuration);
		}
	}
	
	void fillDictionary(Dictionary<int,Transition> dict, int[] scenes, Transition[] transitions){
		int i = 0;
		foreach(int scene in scenes){
			int trueScene = scene;
			
			if(trueScene == -1){
				// -1 means the previous build index and -2 the next, so in scene 3 they become 2
				// and 4.
				trueScene = Application.loadedLevel - 1;
			}
			
			if(trueScene == -2){
				trueScene = Application.loadedLevel + 1;
			}
			
			if(trueScene < -2){
				 Debug.Log("Wrong scene to transition");
				 enabled = false;
			}
			
			// Scenes and transitions pair by position, and a repeated scene makes Add throw.
			dict.Add(trueScene, transitions[i]);
			i++;
		}
	}
	
	public bool InTransition(){
		bool transition = false;
		
		foreach(Transition t in transitionsIn){
			if(t.inTransition){
				transition = true;
			}
		}
		
		foreach(Transition t in transitionsOut){
			if(t.inTransition){
				transition = true;
			}
		}
		
		return transition;
	}
	
}
