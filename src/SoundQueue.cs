/*
 * Plays queued sounds one after another: a coroutine started in Start checks the queue each frame,
 * plays the oldest action and waits its clip's length before the next.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SoundQueue : MonoBehaviour {
	public Queue<ActionPlaySound> actions = new Queue<ActionPlaySound>();

	void Start() {
		StartCoroutine(DequeueActions());
	}
	
	public void AddActionPlaySound(ActionPlaySound action) {
		actions.Enqueue(action);
	}

	public IEnumerator DequeueActions(){
		while(true) {
			if(actions.Count > 0) {
				ActionPlaySound action = actions.Dequeue();
				action.PlaySound();

                if (action != null && action.gameObject != null)
                    yield return new WaitForSeconds(action.audioSource.clip.length);
			}
			
			yield return null;
		}
	}
}
