// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform, coroutines): only the members the game calls, run by the player
// stand-in (UnityPlayer, Player.cs) in place of the Unity engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objname;
		internal bool destroyed;

		public virtual string name { get { return objname; } set { objname = value; } }

		// Like Unity, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b)
		{
			bool an = (object)a == null || a.destroyed, bn = (object)b == null || b.destroyed;
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static void Destroy(Object obj)
		{
			GameObject go = obj as GameObject;
			if (go == null && obj is Component) go = ((Component)obj).gameObject;
			if (go != null) UnityPlayer.Destroy(go);
		}

		// The first active behaviour of that type in the scene.
		public static Object FindObjectOfType(Type type) { return UnityPlayer.Live().Find(type.IsInstanceOfType); }

		/// <summary>
		/// An original that is a component, not a GameObject, throws an invalid cast here; Unity
		/// clones its whole object and returns the clone's matching component.
		/// </summary>
		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)(Object)UnityPlayer.Clone((GameObject)(Object)original);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// The rotation argument is ignored here; Unity sets it on the clone.
			GameObject go = UnityPlayer.Clone((GameObject)original);
			go.transform.position = position;
			return go;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelf = true;
		internal bool prefab;
		public Transform transform { get; private set; }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			UnityPlayer.AddRoot(this);
		}

		public bool activeInHierarchy
		{
			get
			{
				if (!activeSelf || prefab || destroyed) return false;
				return transform.parent == null ? UnityPlayer.IsRoot(this) : transform.parent.gameObject.activeInHierarchy;
			}
		}

		public void SetActive(bool value)
		{
			if (activeSelf == value) return;
			bool was = activeInHierarchy;
			activeSelf = value;
			UnityPlayer.ActivationChanged(this, was);
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
				if (c is T) return (T)(object)c;
			// With no match this adds a new component of that type, where Unity's GetComponent
			// returns null; only abstract or non-component types give the default.
			if (!typeof(Component).IsAssignableFrom(typeof(T)) || typeof(T).IsAbstract) return default(T);
			return (T)(object)AddComponent(typeof(T));
		}

		/// <summary>
		/// Inactive children are searched too, unlike Unity's default. When nothing matches, the
		/// fallback to GetComponent adds a component to this object instead of giving null.
		/// </summary>
		public T GetComponentInChildren<T>()
		{
			foreach (Component c in components)
				if (c is T) return (T)(object)c;
			foreach (Transform child in transform.children)
			{
				T t = child.gameObject.FindComponentInChildren<T>();
				if (t != null) return t;
			}
			return GetComponent<T>();
		}

		T FindComponentInChildren<T>()
		{
			foreach (Component c in components)
				if (c is T) return (T)(object)c;
			foreach (Transform child in transform.children)
			{
				T t = child.gameObject.FindComponentInChildren<T>();
				if (t != null) return t;
			}
			return default(T);
		}

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			UnityPlayer.ComponentAdded(c);
			return c;
		}

		public static GameObject Find(string path)
		{
			return UnityPlayer.Find(path);
		}
	}

	public partial class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1f, 1f, 1f);
		Vector3 euler;

		// Like Unity, the angles read back between 0 and 360.
		public Vector3 localEulerAngles
		{
			get { return euler; }
			set { euler = new Vector3(Angle(value.x), Angle(value.y), Angle(value.z)); }
		}

		static float Angle(float a) { return (a % 360f + 360f) % 360f; }

		// As in Unity (rotation aside), the local position is in the parent's scale: under NGUI's UI
		// root, whose scale turns pixels into world units, it is in pixels.
		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.position + Scaled(localPosition, parentTransform.lossyScale, false); }
			set { localPosition = parentTransform == null ? value : Scaled(value - parentTransform.position, parentTransform.lossyScale, true); }
		}

		internal Vector3 lossyScale { get { return parentTransform == null ? localScale : Scaled(localScale, parentTransform.lossyScale, false); } }

		static Vector3 Scaled(Vector3 v, Vector3 s, bool divide)
		{
			return divide ? new Vector3(v.x / s.x, v.y / s.y, v.z / s.z) : new Vector3(v.x * s.x, v.y * s.y, v.z * s.z);
		}

		// Setting the parent keeps the world position, as in Unity.
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				bool was = gameObject.activeInHierarchy;
				Vector3 world = position;
				if (parentTransform != null) parentTransform.children.Remove(this);
				else UnityPlayer.RemoveRoot(gameObject);
				parentTransform = value;
				if (value != null) value.children.Add(this);
				else UnityPlayer.AddRoot(gameObject);
				position = world;
				UnityPlayer.ActivationChanged(gameObject, was);
			}
		}

		// A child that the scene would hold is made on first use.
		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				if (part.Length == 0) continue;
				Transform next = null;
				foreach (Transform c in t.children)
					if (c.gameObject.name == part) { next = c; break; }
				// Unity's Find returns null for a missing child.
				if (next == null)
				{
					GameObject go = new GameObject(part);
					UnityPlayer.RemoveRoot(go);
					go.transform.SetParentQuiet(t);
					next = go.transform;
				}
				t = next;
			}
			return t;
		}

		/// <summary>
		/// Angles are simply added and relativeTo is ignored, whereas Unity composes the rotation
		/// in self or world space, which differs once more than one axis turns.
		/// </summary>
		public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo)
		{
			localEulerAngles = localEulerAngles + new Vector3(xAngle, yAngle, zAngle);
		}

		internal void SetParentQuiet(Transform p)
		{
			parentTransform = p;
			if (p != null) p.children.Add(this);
		}
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal string methodName;
		internal float waitUntil = -1f;
		internal WWW waitWww;
		internal Coroutine waitCoroutine;
		internal bool done;
	}

	public partial class MonoBehaviour : Behaviour
	{
		internal List<Coroutine> coroutines = new List<Coroutine>();
		internal bool awoken, started, onEnableFired;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return StartRoutine(routine, null);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return StartRoutine((IEnumerator)m.Invoke(this, null), methodName);
		}

		Coroutine StartRoutine(IEnumerator routine, string methodName)
		{
			if (!gameObject.activeInHierarchy)
			{
				Debug.Log("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine();
			c.methodName = methodName;
			c.stack.Push(routine);
			coroutines.Add(c);
			UnityPlayer.Step(this, c);
			return c;
		}

		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine c in coroutines)
				if (c.methodName == methodName) c.done = true;
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine c in coroutines) c.done = true;
		}

		public void Invoke(string methodName, float time)
		{
			UnityPlayer.AddInvoke(this, methodName, time, -1f);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			UnityPlayer.AddInvoke(this, methodName, time, repeatRate);
		}

		public void CancelInvoke()
		{
			UnityPlayer.CancelInvokes(this);
		}
	}
}
