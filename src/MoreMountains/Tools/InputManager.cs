using System;
using UnityEngine;
using UnityEngine.Events;


namespace MoreMountains.Tools
{
	/// <summary>
	/// A Unity event for button states and events
	/// </summary>
	[Serializable]
	public class SwipeEvent : UnityEvent<MMSwipeEvent>
	{
	}
	
	/// <summary>
	/// The possible directions of a swipe
	/// </summary>
	public enum MMPossibleSwipeDirections { Up, Down, Left, Right }

	/// <summary>
	/// A structure encapsulating the properties of a swipe
	/// </summary>
	public struct MMSwipeEvent
	{
		/// The swipe direction
		public MMPossibleSwipeDirections SwipeDirection;
		/// The swipe angle
		public float SwipeAngle;
		/// The swipe length
		public float SwipeLength;
		/// The swipe origin position (in pixels)
		public Vector2 SwipeOrigin;
		/// The swipe destination position (in pixels)
		public Vector2 SwipeDestination;
		/// Use this event's constructor to enable instantiation
		public MMSwipeEvent(MMPossibleSwipeDirections direction, float angle, float length, Vector2 origin, Vector2 destination)
		{
			// Every argument is stored unchanged, and nothing is derived or checked here. Callers
			// must keep direction, angle and length consistent with each other.
			SwipeDirection = direction;
			SwipeAngle = angle;
			SwipeLength = length;
			// Origin and destination are pixel positions, and the stored length is not recomputed
			// from them.
			SwipeOrigin = origin;
			SwipeDestination = destination;
		}
	}

	/// <summary>
	/// A Unity event for axis such as joystick input
	/// </summary>
	[Serializable]
	public class AxisEvent : UnityEvent<float> { }
}
