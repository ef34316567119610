/*
 * Inspector property attribute taking a message, severity type and placement flag; its constructor
 * keeps none of them.
 */
using UnityEngine;

namespace MoreMountains.Tools
{	
	public class InformationAttribute : PropertyAttribute
	{
		/// States of the information attribute
		public enum InformationType { Error, Info, None, Warning }	
		
		public InformationAttribute(string message, InformationType type, bool messageAfterProperty) {}
	}
}
