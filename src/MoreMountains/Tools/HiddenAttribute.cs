using UnityEngine;

namespace MoreMountains.Tools
{	
	/// <summary>
	/// Property to add to a hidden field if you want to access it in its custom inspector
	/// </summary>
	public class HiddenAttribute : PropertyAttribute
	{
		/// <summary>
		/// Carries no data; marking the field is its whole effect.
		/// </summary>
		public HiddenAttribute() { }
	}
}
