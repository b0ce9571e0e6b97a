// Stand-in for the Unity engine (UnityEngine): the objects, components and lifecycle that the game's
// scripts call, played frame by frame by Host. It draws nothing; its only physics are bodies moved
// by their velocity under gravity and a ground plane at y = 0.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		// Unity's null rule: a destroyed object equals null and is false.
		static bool Dead (Object o) => ReferenceEquals (o, null) || o.destroyed;
		public static bool operator == (Object a, Object b) => Dead (a) ? Dead (b) : ReferenceEquals (a, b);
		public static bool operator != (Object a, Object b) => !(a == b);
		public static implicit operator bool (Object o) => !Dead (o);

		/// <summary>
		/// Takes effect at once, calls no OnDestroy and leaves a GameObject's children in the
		/// world. Unity delays destruction to the end of the frame, calls OnDestroy and destroys
		/// the children too.
		/// </summary>
		public static void Destroy (Object obj)
		{
			if (obj is Component component) {
				component.gameObject.components.Remove (component);
				component.destroyed = true;
				return;
			}
			var go = (GameObject)obj;
			if (go.activeSelf)
				foreach (var b in go.components.OfType<MonoBehaviour> ().Where (b => b.awoken).ToList ())
					Host.Call (b, "OnDisable");
			foreach (var c in go.components)
				c.destroyed = true;
			go.destroyed = true;
			Host.world.Remove (go);
		}

		public static void DontDestroyOnLoad (Object target)
		{
			((target as Component)?.gameObject ?? (GameObject)target).kept = true;
		}

		/// <summary>
		/// Clones a GameObject and its components; fields that pointed at the original or its
		/// components point at the clone's.
		/// </summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			// Only this object is cloned; Unity clones its children as well.
			var source = (GameObject)original;
			var clone = new GameObject (source.name + "(Clone)") { tag = source.tag, activeSelf = false };
			var copies = new Dictionary<object, object> { [source] = clone };
			clone.components.Clear ();
			foreach (var c in source.components) {
				var copy = c.Copy ();
				copy.gameObject = clone;
				clone.components.Add (copy);
				copies [c] = copy;
			}
			clone.transform = (Transform)copies [source.transform];
			foreach (var copy in clone.components)
				for (var type = copy.GetType (); type != typeof(Component); type = type.BaseType)
					foreach (var field in type.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (field.GetValue (copy) is object value && copies.TryGetValue (value, out var mapped))
							field.SetValue (copy, mapped);
			clone.transform.parentTransform = null;
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			if (source.activeSelf)
				clone.SetActive (true);
			return clone;
		}

		public static T[] FindObjectsOfType<T> () where T : Object
		{
			return Host.world.Where (g => g.activeSelf).SelectMany (g => g.components).OfType<T> ().ToArray ();
		}

		public static T FindObjectOfType<T> () where T : Object => FindObjectsOfType<T> ().FirstOrDefault ();
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();
		internal bool kept;
		public string tag = "Untagged";
		public bool activeSelf { get; internal set; } = true;
		public Transform transform { get; internal set; }

		public GameObject (string name)
		{
			this.name = name;
			AddComponent<Transform> ();
			Host.world.Add (this);
		}

		/// <summary>
		/// A script wakes at once on an active object, else at its first activation; while a scene
		/// is built, its scripts wake once the whole scene stands.
		/// </summary>
		public T AddComponent<T> () where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add (c);
			if (c is Transform t) {
				components.Remove (transform);
				transform = t;
			}
			if (c is MonoBehaviour b && activeSelf)
				Host.Wake (b);
			return c;
		}

		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();

		/// <summary>
		/// Only this object's own scripts are enabled or disabled; in Unity its children's scripts
		/// follow it too.
		/// </summary>
		public void SetActive (bool value)
		{
			if (activeSelf == value)
				return;
			activeSelf = value;
			foreach (var b in components.OfType<MonoBehaviour> ().ToList ()) {
				if (!value) {
					if (b.awoken)
						Host.Call (b, "OnDisable");
				} else if (b.awoken) {
					Host.Call (b, "OnEnable");
				} else {
					Host.Wake (b);
				}
			}
		}

		/// <summary>
		/// A message that no script takes is dropped silently, where Unity's default
		/// RequireReceiver option logs an error.
		/// </summary>
		public void SendMessage (string methodName, object value)
		{
			foreach (var b in components.OfType<MonoBehaviour> ().ToList ())
				Host.Call (b, methodName, value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T> () => gameObject.GetComponent<T> ();
		internal virtual Component Copy () => (Component)MemberwiseClone ();
	}

	internal class Invocation
	{
		public string name;
		public double time;
		public float rate;
	}

	public class MonoBehaviour : Component
	{
		internal bool awoken, started;
		internal List<Invocation> invokes = new List<Invocation> ();

		internal override Component Copy ()
		{
			var b = (MonoBehaviour)base.Copy ();
			b.awoken = b.started = false;
			b.invokes = new List<Invocation> ();
			return b;
		}

		public void Invoke (string methodName, float time) => InvokeRepeating (methodName, time, 0);

		public void InvokeRepeating (string methodName, float time, float repeatRate)
		{
			invokes.Add (new Invocation { name = methodName, time = Host.now + time, rate = repeatRate });
		}

		public void CancelInvoke (string methodName) => invokes.RemoveAll (i => i.name == methodName);

		/// <summary>Runs the routine to its first yield; each yield waits one frame.</summary>
		public void StartCoroutine (IEnumerator routine)
		{
			if (routine.MoveNext ())
				Host.routines.Add ((this, routine));
		}

		public static void print (object message) => Debug.Log (message);
	}

	public class Transform : Component
	{
		internal Transform parentTransform;
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		/// <summary>Setting the parent keeps the world pose.</summary>
		public Transform parent {
			get => parentTransform;
			set {
				var p = position;
				var r = rotation;
				parentTransform = value;
				position = p;
				rotation = r;
			}
		}

		public Vector3 position {
			get => parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition;
			set => localPosition = parentTransform == null ? value : Quaternion.Inverse (parentTransform.rotation) * (value - parentTransform.position);
		}

		public Quaternion rotation {
			get => parentTransform == null ? localRotation : parentTransform.rotation * localRotation;
			set => localRotation = parentTransform == null ? value : Quaternion.Inverse (parentTransform.rotation) * value;
		}

		public Vector3 forward => rotation * Vector3.forward;
		public Vector3 TransformDirection (Vector3 direction) => rotation * direction;
	}

	public class RectTransform : Transform
	{
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float time => (float)Host.now;
		public static float deltaTime => Host.step * timeScale;
	}

	public static class Input
	{
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float> ();
		/// <summary>
		/// Not smoothed as Unity's GetAxis is for keys: it returns the set value at once, like
		/// GetAxisRaw.
		/// </summary>
		public static float GetAxis (string axisName) => axes.TryGetValue (axisName, out var value) ? value : 0;
		public static float GetAxisRaw (string axisName) => GetAxis (axisName);
	}

	public struct LayerMask
	{
	}

	public static class Physics
	{
		/// <summary>The ground is the plane y = 0: a downward ray hits it when it lies within the distance.</summary>
		public static bool Raycast (Vector3 origin, Vector3 direction, float maxDistance, LayerMask layerMask = default)
		{
			return direction.y < 0 && origin.y >= 0 && origin.y <= maxDistance * -direction.y / direction.magnitude;
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool isKinematic;
		public Vector3 position { get => transform.position; set => transform.position = value; }
		public Quaternion rotation { get => transform.rotation; set => transform.rotation = value; }
		public void MovePosition (Vector3 position) => this.position = position;
		public void MoveRotation (Quaternion rotation) => this.rotation = rotation;
	}

	/// <summary>
	/// Detects nothing: the stub raises none of the trigger or collision messages that Unity's
	/// physics sends, so contacts arrive only through SendMessage.
	/// </summary>
	public class Collider : Component
	{
	}

	public class Collision
	{
		public GameObject gameObject;
		public Vector3 relativeVelocity;
	}

	public class Animator : Component
	{
		readonly Dictionary<string, bool> parameters = new Dictionary<string, bool> ();
		public void SetBool (string name, bool value) => parameters [name] = value;
		/// <summary>
		/// A trigger stays true here, as no state machine consumes it; Unity resets a trigger once
		/// a transition uses it.
		/// </summary>
		public void SetTrigger (string name) => parameters [name] = true;
		public bool GetBool (string name) => parameters.TryGetValue (name, out var value) && value;
	}

	public class AnimationClip : Object
	{
		public float length;
	}

	public class Texture : Object
	{
	}

	public class Material : Object
	{
		public Texture mainTexture;
	}

	public class SkinnedMeshRenderer : Component
	{
		public Material[] sharedMaterials = new Material[0];
		Material[] own;

		/// <summary>The renderer's own copies of its shared materials, made at the first call.</summary>
		public Material[] materials => own ??= sharedMaterials.Select (m => new Material { mainTexture = m.mainTexture }).ToArray ();
	}

	/// <summary>
	/// Holds only ints, and only in memory; Unity also stores floats and strings and keeps them
	/// between runs.
	/// </summary>
	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, int> ints = new Dictionary<string, int> ();
		public static int GetInt (string key, int defaultValue = 0) => ints.TryGetValue (key, out var value) ? value : defaultValue;
		public static void SetInt (string key, int value) => ints [key] = value;
	}

	public static class Debug
	{
		public static void Log (object message) => System.Console.WriteLine (message);
		public static void LogError (object message) => System.Console.WriteLine ("Error: " + message);
	}

	public enum RuntimePlatform
	{
		WindowsEditor,
		Android
	}

	public static class Application
	{
		/// <summary>
		/// Always Android here, where Unity reports the platform the player runs on.
		/// </summary>
		public static RuntimePlatform platform => RuntimePlatform.Android;
		public static string loadedLevelName { get; internal set; } = "";
		public static void Quit () => Host.quit = true;
	}

	public class AsyncOperation
	{
		public bool isDone { get; internal set; }
		public float progress { get; internal set; }
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>The load completes on a later frame.</summary>
		public static AsyncOperation LoadSceneAsync (int sceneBuildIndex) => Host.LoadLater (sceneBuildIndex);
	}
}

namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public string text = "";
	}
}
