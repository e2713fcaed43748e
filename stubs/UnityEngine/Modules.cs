// Stand-in for the game engine (UnityEngine), not the engine itself: time, input, camera,
// rendering and 2D physics, as far as the game's scripts use them. Nothing is drawn; bodies only
// move by their velocity, and contacts are reported by whoever plays the engine's part.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static int frameCount { get; internal set; }
	}

	public enum KeyCode
	{
		None,
		Alpha1,
		Alpha2,
		Alpha3
	}

	/// <summary>
	/// Presses and axes last one frame; the setters are the stand-in's, for the host and the tests.
	/// </summary>
	public static class Input
	{
		private static readonly HashSet<string> s_buttons = new HashSet<string>();
		private static readonly HashSet<KeyCode> s_keys = new HashSet<KeyCode>();
		private static readonly Dictionary<string, float> s_axes = new Dictionary<string, float>();

		public static Vector3 mousePosition { get; set; }

		public static bool GetButtonDown(string buttonName) { return s_buttons.Contains(buttonName); }
		public static bool GetKeyDown(KeyCode key) { return s_keys.Contains(key); }

		public static float GetAxis(string axisName)
		{
			float value;
			return s_axes.TryGetValue(axisName, out value) ? value : 0;
		}

		public static void PressButton(string buttonName) { s_buttons.Add(buttonName); }
		public static void PressKey(KeyCode key) { s_keys.Add(key); }
		public static void SetAxis(string axisName, float value) { s_axes[axisName] = value; }

		internal static void Clear()
		{
			s_buttons.Clear();
			s_keys.Clear();
			s_axes.Clear();
		}
	}

	public static class Debug
	{
		public static void LogError(object message, Object context = null)
		{
			Console.Error.WriteLine(message);
		}
	}

	/// <summary>
	/// Looks along +z without turning; the screen is pixelWidth x pixelHeight.
	/// </summary>
	public class Camera : Behaviour
	{
		public enum MonoOrStereoscopicEye
		{
			Left,
			Right,
			Mono
		}

		public bool orthographic;
		public float orthographicSize = 5;
		public float fieldOfView = 60;
		public float aspect = 1.6f;
		public Rect rect = new Rect(0, 0, 1, 1);
		public int pixelWidth = 1600;
		public int pixelHeight = 1000;

		/// <summary>
		/// The first enabled camera on an active object.
		/// </summary>
		public static Camera main
		{
			get
			{
				foreach (var go in GameObject.s_all)
				{
					var camera = go.GetComponent<Camera>();
					if (camera && camera.isActiveAndEnabled)
					{
						return camera;
					}
				}
				return null;
			}
		}

		private float HalfHeight(float distance)
		{
			return orthographic ? orthographicSize : distance * (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
		}

		/// <summary>
		/// The point at the screen pixel's x and y, position.z in front of the camera.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float halfHeight = HalfHeight(position.z);
			return transform.position + new Vector3(
				(position.x / pixelWidth * 2 - 1) * halfHeight * aspect,
				(position.y / pixelHeight * 2 - 1) * halfHeight,
				position.z);
		}

		/// <summary>
		/// The view's corners at distance z, relative to the camera: bottom-left, top-left,
		/// top-right, bottom-right.
		/// </summary>
		public void CalculateFrustumCorners(Rect viewport, float z, MonoOrStereoscopicEye eye, Vector3[] outCorners)
		{
			float halfHeight = HalfHeight(z), halfWidth = halfHeight * aspect;
			float left = (viewport.x * 2 - 1) * halfWidth, right = ((viewport.x + viewport.width) * 2 - 1) * halfWidth;
			float bottom = (viewport.y * 2 - 1) * halfHeight, top = ((viewport.y + viewport.height) * 2 - 1) * halfHeight;
			outCorners[0] = new Vector3(left, bottom, z);
			outCorners[1] = new Vector3(left, top, z);
			outCorners[2] = new Vector3(right, top, z);
			outCorners[3] = new Vector3(right, bottom, z);
		}
	}

	public class Material : Object
	{
		public Color color = new Color(1, 1, 1);
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial = new Material();

		public Material material
		{
			get { return sharedMaterial; }
			set { sharedMaterial = value; }
		}
	}

	public class Sprite : Object
	{
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = new Color(1, 1, 1);
	}

	public class LineRenderer : Renderer
	{
		public Color startColor = new Color(1, 1, 1);
	}

	public class CanvasRenderer : Component
	{
		private Color m_color = new Color(1, 1, 1);

		public Color GetColor() { return m_color; }
		public void SetColor(Color color) { m_color = color; }
	}

	public class CanvasGroup : Behaviour
	{
		public float alpha = 1;
	}

	public enum ForceMode2D
	{
		Force,
		Impulse
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float angularVelocity;
		public float mass = 1;
		public bool isKinematic;

		/// <summary>
		/// The body's turn about z, in degrees.
		/// </summary>
		public float rotation
		{
			get { return 2 * Mathf.Atan2(transform.rotation.z, transform.rotation.w) * Mathf.Rad2Deg; }
		}

		public void SetRotation(float angle)
		{
			transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
		}

		/// <summary>
		/// Velocity changes by force / mass, over deltaTime for Force; a kinematic body takes no force.
		/// </summary>
		public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
		{
			if (!isKinematic)
			{
				velocity += force / mass * Scale(mode);
			}
		}

		/// <summary>
		/// Also turns the body by the force's moment about its position (unit inertia per mass).
		/// </summary>
		public void AddForceAtPosition(Vector2 force, Vector2 position, ForceMode2D mode = ForceMode2D.Force)
		{
			if (!isKinematic)
			{
				Vector2 arm = position - (Vector2)transform.position;
				velocity += force / mass * Scale(mode);
				angularVelocity += (arm.x * force.y - arm.y * force.x) / mass * Scale(mode) * Mathf.Rad2Deg;
			}
		}

		private static float Scale(ForceMode2D mode)
		{
			return mode == ForceMode2D.Force ? Time.deltaTime : 1;
		}

		internal void Move(float deltaTime)
		{
			transform.position += (Vector3)(velocity * deltaTime);
			transform.rotation = Quaternion.AngleAxis(angularVelocity * deltaTime, Vector3.forward) * transform.rotation;
		}
	}

	public class PhysicsMaterial2D : Object
	{
	}

	public class Collider2D : Behaviour
	{
		public PhysicsMaterial2D sharedMaterial;
	}

	public class Joint2D : Behaviour
	{
		public Rigidbody2D connectedBody;
		public float breakForce = Mathf.Infinity;
	}

	public struct ContactPoint2D
	{
		public Vector2 point;
		public Vector2 normal;
		public float normalImpulse;
	}

	/// <summary>
	/// A contact as one side sees it: collider and rigidbody are the other side's, otherCollider and
	/// otherRigidbody its own.
	/// </summary>
	public class Collision2D
	{
		public Collider2D collider;
		public Collider2D otherCollider;
		public Rigidbody2D rigidbody;
		public Rigidbody2D otherRigidbody;
		public ContactPoint2D[] contacts;
		public Vector2 relativeVelocity;
	}
}
