// Stand-in for the Unity engine, not the engine: the one UI component the game's scripts call.
namespace UnityEngine.UI
{
	/// <summary>Draws nothing; the scripts only turn it on and off.</summary>
	public class Image : Behaviour { }
}
