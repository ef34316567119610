using UnityEngine;

/// <summary>
/// This class contains InEvents structs, useful for communicating across classes
/// </summary>
namespace MoreMountains.Tools
{  		
	/// <summary>
	/// An InEvent in the form of a struct, containing a name (used to define the type of event), and a caster
	/// (ex : an object you can use to determine aspects of the other objects it can communicate to, like its color for example)
	/// </summary>	
	public struct MMGameEvent
	{		
		/// The event's name. Each different event should have a different name so you can trigger things for specific events only
		public string EventName;
		/// <summary>
		/// Events of this type are told apart only by EventName, so two distinct events need
		/// distinct names.
		/// </summary>
		public MMGameEvent(string newName)
		{
			EventName = newName;
		}
	}

	/// <summary>
	/// A SFX InEvent, send one of those and it'll play the specified audioclip
	/// </summary>	
	public struct MMSfxEvent
	{
		/// the audioclip to play
		public AudioClip ClipToPlay;
		public MMSfxEvent(AudioClip clipToPlay)
		{
			// The clip is kept as passed, even if it is null.
			ClipToPlay = clipToPlay;
		}
	}
}
