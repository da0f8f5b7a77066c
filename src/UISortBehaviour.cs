/*
 * After each frame's updates, sets every material on this renderer to one render queue below
 * widgetInFrontOfMe's draw call, so that widget draws over it.
 */
using UnityEngine;

public class UISortBehaviour : MonoBehaviour
{
	public UIWidget widgetInFrontOfMe;
	
	[System.NonSerialized]
	private Renderer m_renderer;
	
	void Awake ()
	{
		m_renderer = GetComponent<Renderer>();
	}
	
	void LateUpdate ()
	{
		if (widgetInFrontOfMe != null && widgetInFrontOfMe.drawCall != null)
		{
			var q = widgetInFrontOfMe.drawCall.renderQueue - 1;
			foreach (Material material in m_renderer.materials)
				material.renderQueue = q;
		}
	}
}
