// Not a Unity API: the engine stand-in's own host, which plays the engine's part for the example and
// the tests. It registers scene builders, loads scenes, runs frames of one fixed step each and resets
// the world.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		public const float step = 0.02f;
		static readonly Dictionary<int, (string name, System.Action build)> scenes = new Dictionary<int, (string, System.Action)> ();
		static readonly Dictionary<(System.Type, string), MethodInfo> methods = new Dictionary<(System.Type, string), MethodInfo> ();
		internal static readonly List<GameObject> world = new List<GameObject> ();
		internal static readonly List<(MonoBehaviour owner, IEnumerator routine)> routines = new List<(MonoBehaviour, IEnumerator)> ();
		static List<MonoBehaviour> asleep;
		static (int index, AsyncOperation operation)? pending;
		internal static double now;
		public static bool quit { get; internal set; }

		public static void Register (int buildIndex, string name, System.Action build) => scenes [buildIndex] = (name, build);

		/// <summary>Sets a keyboard axis, as the player holds a key.</summary>
		public static void SetAxis (string name, float value) => Input.axes [name] = value;

		/// <summary>
		/// Loads a scene at once: the last scene's objects go, but for those kept, and the builder
		/// makes the new ones, which wake once all stand.
		/// </summary>
		public static void Load (int buildIndex)
		{
			foreach (var go in world.ToList ())
				if (!Kept (go))
					Object.Destroy (go);
			Application.loadedLevelName = scenes [buildIndex].name;
			asleep = new List<MonoBehaviour> ();
			scenes [buildIndex].build ();
			var built = asleep;
			asleep = null;
			foreach (var b in built)
				if (b && b.gameObject.activeSelf && !b.awoken)
					Wake (b);
			foreach (var b in Live ())
				Call (b, "OnLevelWasLoaded", buildIndex);
		}

		internal static AsyncOperation LoadLater (int buildIndex)
		{
			var operation = new AsyncOperation ();
			pending = (buildIndex, operation);
			return operation;
		}

		/// <summary>Runs frames for the given time, or until the game quits.</summary>
		public static void Run (float seconds)
		{
			for (var frames = (int)System.Math.Round (seconds / step); frames > 0 && !quit; frames--)
				Frame ();
		}

		public static void Reset ()
		{
			foreach (var go in world.ToList ())
				Object.Destroy (go);
			routines.Clear ();
			pending = null;
			now = 0;
			quit = false;
			Time.timeScale = 1;
			PlayerPrefs.ints.Clear ();
			Input.axes.Clear ();
			Advertisements.Advertisement.isInitialized = false;
			Application.loadedLevelName = "";
		}

		static void Frame ()
		{
			if (pending is var (index, operation)) {
				pending = null;
				Load (index);
				operation.progress = 1;
				operation.isDone = true;
			}
			now += step * Time.timeScale;
			foreach (var b in Live ())
				if (b && !b.started) {
					b.started = true;
					Call (b, "Start");
				}
			if (Time.timeScale > 0) {
				Each ("FixedUpdate");
				foreach (var body in world.Where (g => g.activeSelf).Select (g => g.GetComponent<Rigidbody> ()).Where (r => r && !r.isKinematic).ToList ()) {
					body.velocity.y -= 9.81f * Time.deltaTime;
					var position = body.position + body.velocity * Time.deltaTime;
					if (position.y < 0)
						position.y = body.velocity.y = 0;
					body.position = position;
				}
			}
			foreach (var b in Live ())
				foreach (var call in b.invokes.FindAll (i => i.time <= now + 1e-6)) {
					if (!b || !b.invokes.Contains (call))
						continue;
					if (call.rate > 0)
						call.time += call.rate;
					else
						b.invokes.Remove (call);
					Call (b, call.name);
				}
			Each ("Update");
			foreach (var r in routines.ToList ())
				if (!r.owner || !r.routine.MoveNext ())
					routines.Remove (r);
		}

		static void Each (string method)
		{
			foreach (var b in Live ())
				if (b && b.started)
					Call (b, method);
		}

		static List<MonoBehaviour> Live ()
		{
			return world.Where (g => g.activeSelf).SelectMany (g => g.components.OfType<MonoBehaviour> ()).Where (b => b.awoken).ToList ();
		}

		static bool Kept (GameObject go)
		{
			for (var t = go.transform; t != null; t = t.parent)
				if (t.gameObject.kept)
					return true;
			return false;
		}

		internal static void Wake (MonoBehaviour b)
		{
			if (asleep != null) {
				asleep.Add (b);
				return;
			}
			b.awoken = true;
			Call (b, "Awake");
			if (b)
				Call (b, "OnEnable");
		}

		/// <summary>Calls a script's method by name, private ones included, as Unity does.</summary>
		internal static void Call (MonoBehaviour b, string method, object arg = null)
		{
			var key = (b.GetType (), method);
			if (!methods.TryGetValue (key, out var m))
				methods [key] = m = key.Item1.GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			m?.Invoke (b, BindingFlags.DoNotWrapExceptions, null, m.GetParameters ().Length == 0 ? null : new [] { arg }, null);
		}
	}
}
