using UnityEngine;

//This event is basically a timer, but to trigger the action the time to wait is 
//calculated randomly, this is usefull for generating action in a random way, to create unpredictable behaviour.
public class EventTimeRandom : EventTime
{
	public float minTime;
	public float maxTime;
	
	/// <summary>
	/// Replaces the base Start, so only the first wait is random; repeats use repeatTime.
	/// </summary>
	void Start() {
		timer = UnityEngine.Random.Range(minTime, maxTime);
	}
}
