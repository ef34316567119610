using UnityEngine;

namespace MoreMountains.Tools
{	
	/// <summary>
	/// Add this attribute to make a property readonly
	/// </summary>
	public class ReadOnlyAttribute : PropertyAttribute
	{
		/// <summary>
		/// Holds no values; applying it to a property is its only effect.
		/// </summary>
		public ReadOnlyAttribute() { }
	}
}
