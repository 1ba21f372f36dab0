// Stand-in for the Unity engine: the members that the scripts and the engine's side call, each doing its work in plain C#.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using N = System.Numerics.Vector3;
using Q = System.Numerics.Quaternion;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
		public static implicit operator Vector3 (Vector2 v) { return new Vector3 (v.x, v.y, 0); }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 forward { get { return new Vector3 (0, 0, 1); } }
		public static Vector3 up { get { return new Vector3 (0, 1, 0); } }
		public float magnitude { get { return (float)Math.Sqrt (x * x + y * y + z * z); } }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return a + b * -1; }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
		public static float Distance (Vector3 a, Vector3 b) { return (a - b).magnitude; }
		public static Vector3 ClampMagnitude (Vector3 v, float maxLength) { return v.magnitude > maxLength ? v * (maxLength / v.magnitude) : v; }
		public override string ToString () { return string.Format ("({0:F2}, {1:F2}, {2:F2})", x, y, z); }
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect (float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public class GameObject {
		static List<GameObject> all = new List<GameObject> ();
		List<Component> components = new List<Component> ();
		public string name, tag = "Untagged";
		public Transform transform;
		public bool activeSelf { get; private set; }

		public GameObject (string name) {
			this.name = name;
			activeSelf = true;
			transform = AddComponent<Transform> ();
			all.Add (this);
		}
		/// <summary>
		/// Only sets the flag, whereas Unity's SetActive also fires OnEnable or OnDisable on the
		/// object's scripts.
		/// </summary>
		public void SetActive (bool value) { activeSelf = value; }
		public static GameObject Find (string name) { return all.Find (g => g.name == name && g.activeSelf); }
		public T AddComponent<T> () where T : Component, new () {
			T component = new T ();
			component.gameObject = this;
			components.Add (component);
			return component;
		}
		public T GetComponent<T> () where T : Component { return components.OfType<T> ().FirstOrDefault (); }
		/// <summary>
		/// Searches this object and its children whether or not they are active, where Unity skips
		/// inactive objects.
		/// </summary>
		public T GetComponentInChildren<T> () where T : Component {
			T component = GetComponent<T> ();
			foreach (Transform child in transform.children)
				if (component == null)
					component = child.gameObject.GetComponentInChildren<T> ();
			return component;
		}
		/// <summary>
		/// Invokes a matching instance method, public or not, on every component, Transform
		/// included. With no receiver nothing happens, where Unity by default logs an error.
		/// </summary>
		public void SendMessage (string methodName, object value = null) {
			foreach (Component component in components.ToArray ()) {
				MethodInfo method = component.GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (method != null)
					method.Invoke (component, method.GetParameters ().Length == 0 ? null : new object[] { value });
			}
		}
	}

	public class Component {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public Animation animation { get { return GetComponent<Animation> (); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture> (); } }
		public T GetComponent<T> () where T : Component { return gameObject.GetComponent<T> (); }
	}

	public class MonoBehaviour : Component {
		public static void print (object message) { Console.WriteLine (message); }
	}

	public class Transform : Component {
		/// <summary>
		/// A plain field: moving a parent leaves its children where they are, unlike Unity.
		/// </summary>
		public Vector3 position;
		internal Q rotation = Q.Identity;
		internal List<Transform> children = new List<Transform> ();
		Transform mParent;

		public Transform parent {
			get { return mParent; }
			set {
				if (mParent != null)
					mParent.children.Remove (this);
				mParent = value;
				if (value != null)
					value.children.Add (this);
			}
		}
		public Transform root { get { return parent == null ? this : parent.root; } }
		public Vector3 forward { get { return TransformDirection (Vector3.forward); } }
		public Vector3 right { get { return TransformDirection (new Vector3 (1, 0, 0)); } }
		public Vector3 up { get { return TransformDirection (Vector3.up); } }

		public Vector3 TransformDirection (Vector3 direction) {
			N n = N.Transform (new N (direction.x, direction.y, direction.z), rotation);
			return new Vector3 (n.X, n.Y, n.Z);
		}
		public void Rotate (Vector3 eulerAngles) {
			float toRadians = (float)Math.PI / 180;
			rotation = rotation * Q.CreateFromYawPitchRoll (eulerAngles.y * toRadians, eulerAngles.x * toRadians, eulerAngles.z * toRadians);
		}
		public void LookAt (Transform target) { LookAt (target.position); }
		public void LookAt (Vector3 worldPosition) {
			N f = N.Normalize (new N (worldPosition.x - position.x, worldPosition.y - position.y, worldPosition.z - position.z));
			N r = N.Normalize (N.Cross (N.UnitY, f));
			N u = N.Cross (f, r);
			rotation = Q.CreateFromRotationMatrix (new System.Numerics.Matrix4x4 (r.X, r.Y, r.Z, 0, u.X, u.Y, u.Z, 0, f.X, f.Y, f.Z, 0, 0, 0, 0, 1));
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch {
		public Vector2 position;
		public TouchPhase phase;
		public int fingerId;
	}

	public class Input {
		public static Touch[] touches = new Touch[0];
		public static Vector3 mousePosition;
		public static bool buttonDown, buttonUp;
		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch (int index) { return touches [index]; }
		public static bool GetMouseButtonDown (int button) { return button == 0 && buttonDown; }
		public static bool GetMouseButtonUp (int button) { return button == 0 && buttonUp; }
	}

	public class Screen {
		/// <summary>
		/// Fixed at 800 by 600, unlike Unity, which reports the real screen size.
		/// </summary>
		public static int width = 800, height = 600;
	}

	public class Time {
		/// <summary>
		/// Fixed at 0.02 seconds every frame, where Unity measures each frame.
		/// </summary>
		public static float deltaTime = 0.02f;
	}

	public enum RuntimePlatform { LinuxPlayer, IPhonePlayer, Android }

	public class Application {
		public static RuntimePlatform platform;
		public static string loadedLevelName = "";
	}

	public class AnimationClip {
	}

	public class AnimationState {
		public float speed = 1;
	}

	public class Animation : Component {
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState> ();
		string playing;

		public AnimationState this [string name] {
			get { AnimationState state; states.TryGetValue (name, out state); return state; }
		}
		/// <summary>
		/// The clip is ignored and only the name is kept, where Unity stores the clip under that
		/// name.
		/// </summary>
		public void AddClip (AnimationClip clip, string newName) { states [newName] = new AnimationState (); }
		public bool Play (string animation) {
			if (!states.ContainsKey (animation))
				return false;
			playing = animation;
			return true;
		}
		public bool IsPlaying (string name) { return playing == name; }
	}

	public class CharacterController : Component {
		/// <summary>
		/// Adds the motion outright with no collision checks and returns nothing. Unity's
		/// controller is stopped by colliders and returns collision flags.
		/// </summary>
		public void Move (Vector3 motion) { transform.position += motion; }
	}

	public class Rigidbody : Component {
		public bool isKinematic;
	}

	public class Collider : Component {
	}

	public class GUITexture : Component {
		public Rect pixelInset;

		public bool HitTest (Vector3 screenPosition) {
			float x = transform.position.x * Screen.width + pixelInset.x, y = transform.position.y * Screen.height + pixelInset.y;
			return screenPosition.x >= x && screenPosition.x < x + pixelInset.width && screenPosition.y >= y && screenPosition.y < y + pixelInset.height;
		}
	}
}
