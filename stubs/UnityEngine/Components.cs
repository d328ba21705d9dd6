// Stand-in for the Unity engine, not the engine: animation, sound, rendering and device
// components, with only the members that the game's scripts call.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>Holds the current state and the bools; it plays nothing.</summary>
	public class Animator : Behaviour
	{
		string state = "";
		Dictionary<string, bool> bools = new Dictionary<string, bool> ();

		/// <summary>Stand-in: the tags of states, which the controller asset holds under Unity; the scene fills it.</summary>
		public Dictionary<string, string> stateTags = new Dictionary<string, string> ();

		public void Play (string stateName) { state = stateName; }

		public void SetBool (string name, bool value) { bools [name] = value; }

		public bool GetBool (string name) { return bools.TryGetValue (name, out bool value) && value; }

		public AnimatorStateInfo GetCurrentAnimatorStateInfo (int layerIndex)
		{
			stateTags.TryGetValue (state, out string tag);
			return new AnimatorStateInfo (state, tag);
		}

		internal override Component Clone ()
		{
			Animator clone = (Animator)base.Clone ();
			clone.bools = new Dictionary<string, bool> (bools);
			return clone;
		}
	}

	public struct AnimatorStateInfo
	{
		readonly string name, tag;

		internal AnimatorStateInfo (string name, string tag) { this.name = name; this.tag = tag; }

		public bool IsName (string name) { return this.name == name; }

		public bool IsTag (string tag) { return this.tag == tag; }
	}

	/// <summary>The legacy Animation component: remembers the clip it last faded to.</summary>
	public class Animation : Behaviour
	{
		string playing;

		public void CrossFade (string animation) { playing = animation; }

		public bool IsPlaying (string name) { return playing == name; }
	}

	/// <summary>No audio device here: PlayOneShot does nothing.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;

		public void PlayOneShot (AudioClip clip) { }
	}

	public class AudioClip : Object { }

	public class Material : Object { }

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material;
	}

	public class LineRenderer : Renderer
	{
		Vector3[] positions = new Vector3[2];

		public void SetPosition (int index, Vector3 position) { positions [index] = position; }

		public Vector3 GetPosition (int index) { return positions [index]; }
	}

	public class TextMesh : Component
	{
		public string text;
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;

		/// <summary>The camera on the active object tagged "MainCamera".</summary>
		public static Camera main {
			get {
				GameObject go = GameObject.FindWithTag ("MainCamera");
				return go ? go.GetComponent<Camera> () : null;
			}
		}
	}

	public static class Debug
	{
		public static void DrawRay (Vector3 start, Vector3 dir, Color color) { }

		public static void Log (object message) { Console.Error.WriteLine (message); }
	}

	/// <summary>A device: vibrating does nothing here.</summary>
	public static class Handheld
	{
		public static void Vibrate () { }
	}
}
