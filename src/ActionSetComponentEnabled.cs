/*
 * Sets enabled on the listed scripts; a sample in allOfOneType swaps the list for the loaded
 * scripts of its type.
 */
using UnityEngine;

public class ActionSetComponentEnabled : IAction
{
	public MonoBehaviour allOfOneType;
	public MonoBehaviour[] components;
	public bool value;

	public override void Do()
	{
		if (allOfOneType != null)
		{
			components = (MonoBehaviour[])FindObjectsOfType(allOfOneType.GetType());
		}
		
		foreach (MonoBehaviour component in components)
		{
			component.enabled = value;
		}
	}
}
