// A plain stand-in for the Unity engine: colliders, bodies, sound, animation, renderers, the
// camera, input and the attributes that the scripts use. They hold state only.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
	}

	public class BoxCollider : Collider
	{
	}

	public class Collider2D : Behaviour
	{
	}

	public class BoxCollider2D : Collider2D
	{
	}

	public class Rigidbody2D : Component
	{
		public bool isKinematic;
	}

	public class AudioClip
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;

		public bool isPlaying { get; private set; }

		public void Play ()
		{
			isPlaying = true;
		}

		public void Stop ()
		{
			isPlaying = false;
		}
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool> ();

		/// <summary>
		/// The state that Play was last asked for.
		/// </summary>
		public string playing { get; private set; }

		public void SetBool (string name, bool value)
		{
			bools [name] = value;
		}

		public bool GetBool (string name)
		{
			return bools.TryGetValue (name, out bool value) && value;
		}

		public void Play (string stateName)
		{
			playing = stateName;
		}
	}

	public class Texture
	{
	}

	public class Sprite
	{
	}

	public class Material
	{
		public Color color = Color.white;
		public Texture mainTexture;
	}

	public class MeshRenderer : Component
	{
		public Material[] materials = { new Material () };

		public Material material {
			get { return materials [0]; }
			set { materials [0] = value; }
		}
	}

	/// <summary>
	/// A plain orthographic camera: a screen point is the world point less the camera's position,
	/// its z the depth from the camera.
	/// </summary>
	public class Camera : Behaviour
	{
		public static Camera main {
			get { return GameObject.FindGameObjectWithTag ("MainCamera")?.GetComponent<Camera> (); }
		}

		public Vector3 WorldToScreenPoint (Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3 (p.x - c.x, p.y - c.y, p.z - c.z);
		}

		public Vector3 ScreenToWorldPoint (Vector3 p)
		{
			return p + transform.position;
		}
	}

	/// <summary>
	/// The pointer and the joystick's axes, as the host sets them.
	/// </summary>
	public static class Input
	{
		public static Vector3 mousePosition;
		static readonly Dictionary<string, float> axes = new Dictionary<string, float> ();

		public static float GetAxis (string axisName)
		{
			return axes.TryGetValue (axisName, out float value) ? value : 0;
		}

		public static void SetAxis (string axisName, float value)
		{
			axes [axisName] = value;
		}
	}

	[AttributeUsage (AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public readonly Type type;

		public RequireComponent (Type requiredComponent)
		{
			type = requiredComponent;
		}
	}

	public class SerializePrivateVariables : Attribute
	{
	}

	public class HideInInspector : Attribute
	{
	}

	public class MultilineAttribute : Attribute
	{
	}

	public class TooltipAttribute : Attribute
	{
		public TooltipAttribute (string tooltip)
		{
		}
	}
}
