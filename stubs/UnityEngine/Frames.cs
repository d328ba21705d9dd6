// Stand-in for the Unity engine, not the engine: the player loop, time and level loading.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Stand-in only: runs frames as Unity's loop does. OnEnable for scripts that have come active,
	/// Start before their first Update, physics contacts, Update, coroutines, LateUpdate, then the
	/// destroys that are due.
	/// </summary>
	public static class Frames
	{
		public const float Step = 0.02f;

		internal static double time;
		internal static int frameCount;
		internal static List<Coroutine> coroutines = new List<Coroutine> ();
		internal static List<(Object, double)> destroys = new List<(Object, double)> ();

		public static void Frame (float deltaTime)
		{
			frameCount++;
			Time.deltaTime = deltaTime * Time.timeScale;
			time += Time.deltaTime;
			foreach (MonoBehaviour script in Scripts ())
				if (!script.awoken && Live (script)) {
					script.awoken = true;
					script.Call ("OnEnable", null);
				}
			foreach (MonoBehaviour script in Scripts ())
				if (!script.started && Live (script)) {
					script.started = true;
					script.Call ("Start", null);
				}
			Physics.Step ();
			Send ("Update");
			foreach (Coroutine coroutine in coroutines.ToArray ())
				if (coroutines.Contains (coroutine) && coroutine.Ready && !coroutine.Step ())
					coroutines.Remove (coroutine);
			Send ("LateUpdate");
			foreach ((Object obj, double due) in destroys.ToArray ()) {
				if (due > time)
					continue;
				destroys.Remove ((obj, due));
				if (obj is GameObject go && go)
					go.DestroyNow ();
				else if (obj is Component component && component) {
					component.destroyed = true;
					component.gameObject.components.Remove (component);
				}
			}
		}

		/// <summary>Runs frames of Step seconds for the given time.</summary>
		public static void Run (float seconds)
		{
			for (int i = (int)Math.Round (seconds / Step); i > 0; i--)
				Frame (Step);
		}

		/// <summary>Calls the message on every started script that is enabled on an active object.</summary>
		static void Send (string message)
		{
			foreach (MonoBehaviour script in Scripts ())
				if (script.started && Live (script))
					script.Call (message, null);
		}

		static List<MonoBehaviour> Scripts ()
		{
			List<MonoBehaviour> scripts = new List<MonoBehaviour> ();
			foreach (GameObject go in GameObject.all.ToArray ())
				foreach (Component component in go.components)
					if (component is MonoBehaviour script)
						scripts.Add (script);
			return scripts;
		}

		static bool Live (MonoBehaviour script)
		{
			return script && script.enabled && script.gameObject.activeInHierarchy;
		}

		internal static void Clear ()
		{
			foreach (GameObject go in GameObject.all)
				go.destroyed = true;
			GameObject.all.Clear ();
			coroutines.Clear ();
			destroys.Clear ();
			Physics.contacts.Clear ();
			time = 0;
			Time.timeScale = 1;
		}
	}

	public static class Time
	{
		/// <summary>The frame's time times timeScale.</summary>
		public static float deltaTime { get; internal set; }

		public static float timeScale = 1;
	}

	public static class Application
	{
		public static int loadedLevel { get; private set; }

		/// <summary>Empties the scene and resets time; the scripts' static fields keep their values.</summary>
		public static void LoadLevel (int index)
		{
			Frames.Clear ();
			loadedLevel = index;
		}
	}
}
