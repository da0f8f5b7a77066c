using UnityEngine;

namespace UnityToolbag
{
	/// <summary>
	/// A property to display a sorting layer drop-down. Use with int.
	/// </summary>
	public class SortingLayerAttribute : PropertyAttribute
	{
	}
}
