// A plain stand-in for the Unity engine: the host's side (scenes and frames), time, coroutines,
// scene loading and the application.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// What the engine does for the scripts, called by the host that stands in for it: it builds
	/// scenes and runs frames.
	/// </summary>
	public static class Engine
	{
		internal class Repeat
		{
			internal MonoBehaviour owner;
			internal string method;
			internal double next;
			internal float rate;
		}

		internal static readonly List<GameObject> objects = new List<GameObject> ();
		internal static readonly List<Coroutine> routines = new List<Coroutine> ();
		internal static readonly List<Repeat> invokes = new List<Repeat> ();
		internal static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action> ();
		internal static bool loading;
		internal static double now;
		internal static int frame;
		const double Tolerance = 1e-4;

		public static void RegisterScene (int buildIndex, Action build)
		{
			scenes [buildIndex] = build;
		}

		/// <summary>
		/// Unloads the current scene (its objects are disabled first) and builds a new one; its
		/// scripts wake once all its objects are made and their fields set, as in a loaded scene.
		/// </summary>
		public static void Load (Action build)
		{
			foreach (GameObject o in objects.Where (o => o.transform.parent == null && o.activeSelf).ToList ()) {
				o.SetActive (false);
			}
			foreach (GameObject o in objects) {
				o.destroyed = true;
			}
			objects.Clear ();
			routines.Clear ();
			invokes.Clear ();
			loading = true;
			try {
				build ();
			} finally {
				loading = false;
			}
			foreach (GameObject o in objects.Where (o => o.activeInHierarchy).ToList ()) {
				foreach (MonoBehaviour script in o.components.OfType<MonoBehaviour> ().ToList ()) {
					script.Wake ();
				}
			}
		}

		/// <summary>
		/// One frame: time moves on by Time.deltaTime, new scripts start, every active script
		/// updates, then repeating invokes and coroutines that are due run.
		/// </summary>
		public static void Frame ()
		{
			frame++;
			now += Time.deltaTime;
			Time.time = (float)now;
			List<MonoBehaviour> scripts = objects.SelectMany (o => o.components.OfType<MonoBehaviour> ()).ToList ();
			foreach (MonoBehaviour script in scripts.Where (s => !s.started).ToList ()) {
				if (script.isActiveAndEnabled) {
					script.started = true;
					script.Call ("Start");
				}
			}
			foreach (MonoBehaviour script in scripts) {
				if (script.started && script.isActiveAndEnabled) {
					script.Call ("Update");
				}
			}
			foreach (Repeat repeat in invokes.ToList ()) {
				while (invokes.Contains (repeat) && repeat.next <= now + Tolerance) {
					repeat.next += repeat.rate;
					repeat.owner.Call (repeat.method);
				}
			}
			foreach (Coroutine routine in routines.ToList ()) {
				if (routines.Contains (routine) && frame >= routine.resumeFrame && now + Tolerance >= routine.resumeAt) {
					Step (routine);
				}
			}
		}

		/// <summary>
		/// Runs frames until that many seconds have passed.
		/// </summary>
		public static void Run (float seconds)
		{
			double end = now + seconds - Tolerance;
			while (now < end) {
				Frame ();
			}
		}

		internal static void Step (Coroutine routine)
		{
			if (!routine.routine.MoveNext ()) {
				routines.Remove (routine);
				return;
			}
			WaitForSeconds wait = routine.routine.Current as WaitForSeconds;
			routine.resumeFrame = frame + 1;
			routine.resumeAt = wait == null ? 0 : now + wait.seconds;
		}

		/// <summary>
		/// As when the game quits: PlayerPrefs are saved, and the next run reads them back from
		/// their file.
		/// </summary>
		public static void Quit ()
		{
			PlayerPrefs.Save ();
			PlayerPrefs.Forget ();
		}
	}

	public static class Time
	{
		public static float deltaTime = 0.02f;

		public static float time { get; internal set; }
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	public static class Application
	{
		/// <summary>
		/// Stands in for the browser: prints the address.
		/// </summary>
		public static void OpenURL (string url)
		{
			Console.WriteLine ("OpenURL: " + url);
		}

		public static void LoadLevel (int index)
		{
			SceneManagement.SceneManager.LoadScene (index);
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>
		/// Builds the scene with the builder that the host registered for that build index.
		/// </summary>
		public static void LoadScene (int sceneBuildIndex)
		{
			Engine.Load (Engine.scenes [sceneBuildIndex]);
		}
	}
}
