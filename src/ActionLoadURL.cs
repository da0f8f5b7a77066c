/*
 * Opens url in a new window through JavaScript run in the host page.
 */
using UnityEngine;

public class ActionLoadURL : IAction
{
	public string url;

	void Awake()
	{
		if (url == null)
		{
			Debug.Log("Wrong URL to load");
			enabled = false;
		}
	}
	
	public override void Do()
	{
		// Backslashes are escaped first so the escapes added later aren't doubled.
		string safeUrl = url == null ? string.Empty : url.Replace("\\", "\\\\").Replace("'", "\\'").Replace("\n", "\\n").Replace("\r", "\\r");
		Application.ExternalEval("window.open('" + safeUrl + "','_blank')");
	}
}
