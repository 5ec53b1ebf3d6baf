// A plain stand-in for the Unity engine: game objects, components and the scripts' life cycle.
// No rendering, no physics, no sound: it holds state and runs the scripts as the engine does.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class GameObject
	{
		public string name;
		public string tag = "Untagged";
		public Transform transform;
		internal readonly List<Component> components = new List<Component> ();
		/// <summary>
		/// A destroyed object is still not null in this stub, unlike Unity, whose == makes a
		/// destroyed object equal to null.
		/// </summary>
		internal bool destroyed;
		bool active = true;

		public GameObject (string name = "GameObject", params Type[] components)
		{
			this.name = name;
			transform = new Transform ();
			Attach (transform);
			Engine.objects.Add (this);
			foreach (Type type in components) {
				AddComponent (type);
			}
		}

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy {
			get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value)
		{
			if (active == value) {
				return;
			}
			List<GameObject> tree = Subtree ().Where (o => o.activeInHierarchy != value).ToList ();
			active = value;
			foreach (GameObject o in tree.Where (o => o.activeInHierarchy == value)) {
				foreach (MonoBehaviour script in o.components.OfType<MonoBehaviour> ().ToList ()) {
					if (value) {
						script.Wake ();
					} else {
						script.Sleep ();
					}
				}
			}
		}

		internal IEnumerable<GameObject> Subtree ()
		{
			yield return this;
			foreach (Transform child in transform.children.ToList ()) {
				foreach (GameObject o in child.gameObject.Subtree ()) {
					yield return o;
				}
			}
		}

		public T AddComponent<T> () where T : Component
		{
			return (T)AddComponent (typeof(T));
		}

		public Component AddComponent (Type type)
		{
			foreach (RequireComponent require in type.GetCustomAttributes<RequireComponent> (true)) {
				if (GetComponent (require.type) == null) {
					AddComponent (require.type);
				}
			}
			if (typeof(Transform).IsAssignableFrom (type)) {
				return transform.BecomeA (type);
			}
			Component component = (Component)Activator.CreateInstance (type);
			Serializer.Fill (component);
			Attach (component);
			if (component is MonoBehaviour script && activeInHierarchy) {
				script.Wake ();
			}
			return component;
		}

		internal void Attach (Component component)
		{
			component.gameObject = this;
			components.Add (component);
		}

		public Component GetComponent (Type type)
		{
			return components.FirstOrDefault (c => type.IsInstanceOfType (c));
		}

		public T GetComponent<T> ()
		{
			return components.OfType<T> ().FirstOrDefault ();
		}

		public T GetComponentInChildren<T> ()
		{
			return Subtree ().Where (o => o.activeInHierarchy).SelectMany (o => o.components.OfType<T> ()).FirstOrDefault ();
		}

		public T GetComponentInParent<T> ()
		{
			for (Transform t = transform; t != null; t = t.parent) {
				T found = t.gameObject.GetComponent<T> ();
				if (found != null) {
					return found;
				}
			}
			return default(T);
		}

		public bool CompareTag (string value)
		{
			return tag == value;
		}

		/// <summary>
		/// Calls the method of that name, private or not, on each of the object's scripts.
		/// </summary>
		public void SendMessage (string methodName, object value = null)
		{
			// A method name that no script has is dropped silently here, unlike Unity, whose
			// SendMessage logs an error by default when nothing receives it.
			foreach (MonoBehaviour script in components.OfType<MonoBehaviour> ().ToList ()) {
				script.Call (methodName, value);
			}
		}

		public static GameObject FindGameObjectWithTag (string tag)
		{
			// A tag that is not defined gives null in this stub, unlike Unity, which throws for
			// it.
			return Engine.objects.FirstOrDefault (o => o.tag == tag && o.activeInHierarchy);
		}
	}

	public class Component
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }

		public string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

		public T GetComponent<T> ()
		{
			return gameObject.GetComponent<T> ();
		}

		public T GetComponentInChildren<T> ()
		{
			return gameObject.GetComponentInChildren<T> ();
		}

		public T GetComponentInParent<T> ()
		{
			return gameObject.GetComponentInParent<T> ();
		}

		public bool CompareTag (string value)
		{
			return gameObject.CompareTag (value);
		}
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;

		public bool enabled {
			get { return isEnabled; }
			set {
				if (isEnabled != value) {
					isEnabled = value;
					EnabledChanged ();
				}
			}
		}

		public bool isActiveAndEnabled { get { return isEnabled && gameObject.activeInHierarchy; } }

		internal virtual void EnabledChanged ()
		{
		}
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal System.Collections.IEnumerator routine;
		internal double resumeAt;
		internal int resumeFrame;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awake;
		internal bool started;

		public static void print (object message)
		{
			// Writes straight to the console, where Unity's print goes through Debug.Log.
			Console.WriteLine (message);
		}

		internal void Call (string methodName, object value = null)
		{
			MethodInfo method = GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null) {
				method.Invoke (this, method.GetParameters ().Length == 0 ? null : new object[] { value });
			}
		}

		internal void Wake ()
		{
			if (Engine.loading) {
				return;
			}
			if (!awake) {
				awake = true;
				Call ("Awake");
			}
			if (enabled) {
				Call ("OnEnable");
			}
		}

		internal void Sleep ()
		{
			Engine.routines.RemoveAll (r => r.owner == this);
			if (awake && enabled) {
				Call ("OnDisable");
			}
		}

		internal override void EnabledChanged ()
		{
			if (awake && gameObject.activeInHierarchy) {
				Call (enabled ? "OnEnable" : "OnDisable");
			}
		}

		/// <summary>
		/// Runs the routine to its first yield at once; the engine's frames resume it.
		/// </summary>
		public Coroutine StartCoroutine (System.Collections.IEnumerator routine)
		{
			Coroutine coroutine = new Coroutine { owner = this, routine = routine };
			Engine.routines.Add (coroutine);
			Engine.Step (coroutine);
			return coroutine;
		}

		public void StopAllCoroutines ()
		{
			Engine.routines.RemoveAll (r => r.owner == this);
		}

		public void InvokeRepeating (string methodName, float time, float repeatRate)
		{
			Engine.invokes.Add (new Engine.Repeat { owner = this, method = methodName, next = Engine.now + time, rate = repeatRate });
		}

		public void CancelInvoke ()
		{
			Engine.invokes.RemoveAll (i => i.owner == this);
		}
	}

	/// <summary>
	/// What the engine's serializer does to a new script: public strings are "", public arrays
	/// empty and fields of [Serializable] classes made, so that no inspector field is null.
	/// </summary>
	static class Serializer
	{
		internal static void Fill (object target)
		{
			foreach (FieldInfo field in target.GetType ().GetFields (BindingFlags.Instance | BindingFlags.Public)) {
				Type type = field.FieldType;
				if (field.IsDefined (typeof(NonSerializedAttribute), false) || field.GetValue (target) != null) {
					continue;
				}
				if (type == typeof(string)) {
					field.SetValue (target, "");
				} else if (type.IsArray) {
					field.SetValue (target, Array.CreateInstance (type.GetElementType (), 0));
				} else if (type.IsClass && type.IsDefined (typeof(SerializableAttribute), false) && type.GetConstructor (Type.EmptyTypes) != null) {
					object value = Activator.CreateInstance (type);
					Fill (value);
					field.SetValue (target, value);
				}
			}
		}
	}
}
