// A plain stand-in for the Unity engine: transforms, vectors, rotations and colours, held as
// plain values; a position is kept as it is set, with no parent space.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		internal List<Transform> children = new List<Transform> ();
		Transform parentTransform;

		public Transform parent {
			get { return parentTransform; }
			set {
				parentTransform?.children.Remove (this);
				parentTransform = value;
				value?.children.Add (this);
			}
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild (int index)
		{
			return children [index];
		}

		/// <summary>
		/// The child of that name, or null.
		/// </summary>
		public Transform Find (string n)
		{
			return children.Find (c => c.name == n);
		}

		public void SetAsLastSibling ()
		{
			if (parentTransform != null) {
				parentTransform.children.Remove (this);
				parentTransform.children.Add (this);
			}
		}

		public void Rotate (float xAngle, float yAngle, float zAngle)
		{
			rotation = Quaternion.Euler (rotation.eulerAngles + new Vector3 (xAngle, yAngle, zAngle));
		}

		/// <summary>
		/// As in the engine, a UI component turns the object's Transform into a RectTransform.
		/// </summary>
		internal Transform BecomeA (Type type)
		{
			if (type.IsInstanceOfType (this)) {
				return this;
			}
			Transform t = (Transform)Activator.CreateInstance (type);
			t.position = position;
			t.rotation = rotation;
			t.localScale = localScale;
			t.children = children;
			foreach (Transform child in children) {
				child.parentTransform = t;
			}
			int index = parentTransform == null ? -1 : parentTransform.children.IndexOf (this);
			if (index >= 0) {
				parentTransform.children [index] = t;
			}
			t.parentTransform = parentTransform;
			gameObject.components [gameObject.components.IndexOf (this)] = t;
			t.gameObject = gameObject;
			gameObject.transform = t;
			return t;
		}
	}

	public class RectTransform : Transform
	{
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2 (float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static implicit operator Vector3 (Vector2 v)
		{
			return new Vector3 (v.x, v.y, 0);
		}

		public static implicit operator Vector2 (Vector3 v)
		{
			return new Vector2 (v.x, v.y);
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public static readonly Vector3 zero = new Vector3 (0, 0, 0);
		public static readonly Vector3 one = new Vector3 (1, 1, 1);

		public Vector3 (float x, float y, float z = 0)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator + (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator * (Vector3 a, float d)
		{
			return new Vector3 (a.x * d, a.y * d, a.z * d);
		}

		public override string ToString ()
		{
			return string.Format ("({0:F2}, {1:F2}, {2:F2})", x, y, z);
		}
	}

	/// <summary>
	/// A rotation kept as its Euler angles.
	/// </summary>
	public struct Quaternion
	{
		public Vector3 eulerAngles;

		public static readonly Quaternion identity = new Quaternion ();

		public static Quaternion Euler (Vector3 euler)
		{
			return new Quaternion { eulerAngles = euler };
		}
	}

	/// <summary>
	/// Keeps the values it is given, as the engine's Color does.
	/// </summary>
	public struct Color
	{
		public float r, g, b, a;

		public static readonly Color white = new Color (1, 1, 1, 1);

		public Color (float r, float g, float b, float a = 1)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}
}
