using UnityEngine;

public abstract class IAction : MonoBehaviour {
	public float delay = 0;
	
	//The delay is set in between the event generation and the execution of behaviour
	public void Trigger() {
		// Invoke calls Do by name after the delay, which skips it if the component is disabled or
		// destroyed.
		Invoke("Do", delay);
	}
	
	//An action has to implement a way to react to an event
	public abstract void Do();
}
