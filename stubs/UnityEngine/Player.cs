// Stand-in for the Unity player: the program's start. It loads a scene from the scene table
// (PlayerScenes.cs), runs the game's MonoBehaviours frame by frame by the clock (Awake, OnEnable,
// Start, FixedUpdate every 0.02 s, Update, coroutines, Invoke, OnDisable, OnDestroy,
// OnApplicationPause) and passes on what a person types (PlayerCommands.cs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;

namespace UnityEngine
{
	public static partial class UnityPlayer
	{
		internal static float time, deltaTime, fixedDeltaTime = 0.02f;
		internal static string dataPath;
		internal static readonly List<Action> frameHooks = new List<Action>();
		public static string scene { get; private set; }
		public static bool quit { get; private set; }

		static readonly Stopwatch clock = Stopwatch.StartNew();
		static float fixedTime;
		static int frame;
		static string pendingScene;
		static bool building;
		static readonly HashSet<GameObject> roots = new HashSet<GameObject>();
		static readonly List<GameObject> rootOrder = new List<GameObject>();
		static readonly Dictionary<string, GameObject> named = new Dictionary<string, GameObject>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly HashSet<string> reported = new HashSet<string>();

		class Invocation
		{
			public MonoBehaviour target;
			public string method;
			public float at, repeat;
		}

		internal static void Quit() { quit = true; }

		internal static void LoadLevel(string name) { pendingScene = name; }

		// One frame: fixed steps, Start of new behaviours, Update, Invoke, coroutines, tweens, then a
		// pending scene load.
		public static void Frame()
		{
			float now = (float)clock.Elapsed.TotalSeconds, frameDelta = now - time;
			time = now;
			frame++;
			// In the fixed steps Time.deltaTime is the fixed step, as in Unity.
			deltaTime = fixedDeltaTime;
			while (fixedTime + fixedDeltaTime <= time)
			{
				fixedTime += fixedDeltaTime;
				RunStarts();
				foreach (MonoBehaviour m in Live()) Call(m, "FixedUpdate");
			}
			deltaTime = frameDelta;
			RunStarts();
			foreach (MonoBehaviour m in Live()) Call(m, "Update");
			foreach (Invocation i in invokes.ToArray())
			{
				if (i.target.destroyed) { invokes.Remove(i); continue; }
				if (i.at > time) continue;
				if (i.repeat < 0) invokes.Remove(i); else i.at += i.repeat;
				Call(i.target, i.method);
			}
			foreach (MonoBehaviour m in behaviours.ToArray())
				foreach (Coroutine c in m.coroutines.ToArray())
				{
					if (!c.done && Resumes(c)) Step(m, c);
					if (c.done) m.coroutines.Remove(c);
				}
			foreach (Action hook in frameHooks.ToArray()) hook();
			Input.down = Input.up = Input.escape = false;
			if (pendingScene != null)
			{
				string next = pendingScene;
				pendingScene = null;
				Load(next);
			}
		}

		internal static List<MonoBehaviour> Live()
		{
			List<MonoBehaviour> live = new List<MonoBehaviour>();
			foreach (MonoBehaviour m in behaviours)
				if (m.started && m.enabled && !m.destroyed && m.gameObject.activeInHierarchy) live.Add(m);
			return live;
		}

		static void RunStarts()
		{
			foreach (MonoBehaviour m in behaviours.ToArray())
				if (!m.started && m.enabled && !m.destroyed && m.gameObject.activeInHierarchy)
				{
					m.started = true;
					Call(m, "Start");
				}
		}

		static bool Resumes(Coroutine c)
		{
			if (c.waitWww != null) return c.waitWww.isDone;
			if (c.waitCoroutine != null) return c.waitCoroutine.done;
			return c.waitUntil <= time;
		}

		// Runs a coroutine up to its next yield.
		internal static void Step(MonoBehaviour m, Coroutine c)
		{
			c.waitWww = null;
			c.waitCoroutine = null;
			while (!c.done && c.stack.Count > 0)
			{
				IEnumerator e = c.stack.Peek();
				bool more;
				try { more = e.MoveNext(); }
				catch (Exception ex) { Report(m, c.methodName ?? "coroutine", ex); c.done = true; return; }
				if (!more) { c.stack.Pop(); continue; }
				object y = e.Current;
				if (y is IEnumerator) { c.stack.Push((IEnumerator)y); continue; }
				c.waitUntil = y is WaitForSeconds ? time + ((WaitForSeconds)y).seconds : time + 0.0001f;
				c.waitWww = y as WWW;
				c.waitCoroutine = y as Coroutine;
				return;
			}
			c.done = true;
		}

		// Calls a Unity message (or an invoked method) by name, public or not; an exception is
		// printed once, as Unity's console shows it, and the frame goes on.
		internal static void Call(MonoBehaviour m, string method, params object[] args)
		{
			MethodInfo mi = m.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (mi == null || mi.GetParameters().Length != args.Length) return;
			try
			{
				object r = mi.Invoke(m, args);
				if (r is IEnumerator) m.StartCoroutine((IEnumerator)r);
			}
			catch (TargetInvocationException ex) { Report(m, method, ex.InnerException); }
		}

		static void Report(MonoBehaviour m, string method, Exception ex)
		{
			string key = m.GetType().Name + "." + method + ": " + ex.GetType().Name + " " + ex.Message;
			if (reported.Add(key)) Console.WriteLine("Exception in " + key + Environment.NewLine + ex.StackTrace);
		}

		internal static void AddInvoke(MonoBehaviour m, string method, float at, float repeat)
		{
			invokes.Add(new Invocation { target = m, method = method, at = time + at, repeat = repeat });
		}

		internal static void CancelInvokes(MonoBehaviour m)
		{
			invokes.RemoveAll(i => i.target == m);
		}

		// Tells the behaviours of an object and its children that they became active or inactive.
		internal static void ActivationChanged(GameObject go, bool was)
		{
			if (building || go.activeInHierarchy == was) return;
			foreach (GameObject g in Subtree(go))
				foreach (Component c in g.components.ToArray())
					if (c is MonoBehaviour) Refresh((MonoBehaviour)c);
		}

		static void Refresh(MonoBehaviour m)
		{
			if (m.destroyed) return;
			if (m.gameObject.activeInHierarchy)
			{
				if (!m.awoken) { m.awoken = true; Call(m, "Awake"); }
				if (m.enabled && !m.onEnableFired && m.gameObject.activeInHierarchy) { m.onEnableFired = true; Call(m, "OnEnable"); }
			}
			else if (m.onEnableFired)
			{
				m.onEnableFired = false;
				m.StopAllCoroutines();
				m.coroutines.Clear();
				Call(m, "OnDisable");
			}
		}

		static List<GameObject> Subtree(GameObject go)
		{
			List<GameObject> all = new List<GameObject> { go };
			for (int i = 0; i < all.Count; i++)
				foreach (Transform t in all[i].transform.children) all.Add(t.gameObject);
			return all;
		}

		internal static void ComponentAdded(Component c)
		{
			MonoBehaviour m = c as MonoBehaviour;
			if (m == null) return;
			behaviours.Add(m);
			if (building) return;
			Inject(m);
			Refresh(m);
		}

		internal static bool IsRoot(GameObject go) { return roots.Contains(go); }
		internal static void AddRoot(GameObject go) { if (roots.Add(go)) rootOrder.Add(go); }
		internal static void RemoveRoot(GameObject go) { if (roots.Remove(go)) rootOrder.Remove(go); }

		internal static void Destroy(GameObject go)
		{
			if (go.destroyed) return;
			bool was = go.activeInHierarchy;
			List<GameObject> all = Subtree(go);
			go.activeSelf = false;
			ActivationChanged(go, was);
			foreach (GameObject g in all)
			{
				foreach (Component c in g.components)
				{
					if (c is MonoBehaviour && ((MonoBehaviour)c).awoken) Call((MonoBehaviour)c, "OnDestroy");
					c.destroyed = true;
					if (c is MonoBehaviour) behaviours.Remove((MonoBehaviour)c);
				}
				g.destroyed = true;
				if (g.name != null && named.ContainsKey(g.name) && named[g.name] == g) named.Remove(g.name);
			}
			if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
			RemoveRoot(go);
		}

		// Instantiate: a copy of the object, its components (fields copied as Unity copies them) and
		// its children, placed at the scene's root.
		internal static GameObject Clone(GameObject original)
		{
			GameObject copy = CloneTree(original, null);
			copy.name = original.name + "(Clone)";
			AddRoot(copy);
			ActivationChanged(copy, false);
			return copy;
		}

		static GameObject CloneTree(GameObject original, Transform parent)
		{
			GameObject copy = new GameObject(original.name);
			RemoveRoot(copy);
			copy.activeSelf = original.activeSelf || original.prefab;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localScale = original.transform.localScale;
			copy.transform.localEulerAngles = original.transform.localEulerAngles;
			copy.transform.SetParentQuiet(parent);
			foreach (Component c in original.components)
			{
				if (c is Transform) continue;
				Component cc = c.Copy();
				cc.gameObject = copy;
				copy.components.Add(cc);
				if (cc is MonoBehaviour) behaviours.Add((MonoBehaviour)cc);
			}
			foreach (Transform t in original.transform.children.ToArray()) CloneTree(t.gameObject, copy.transform);
			return copy;
		}

		// GameObject.Find: the scene's object of that name (the path's last part), made on first use
		// at that path, as the scene would have it.
		internal static GameObject Find(string path)
		{
			string[] parts = path.Trim('/').Split('/');
			GameObject go;
			if (named.TryGetValue(parts[parts.Length - 1], out go)) return go;
			GameObject parent = null;
			foreach (string part in parts)
				parent = Object(part, parent, !StartsInactive(part));
			return parent;
		}

		// The scene object of a name, made (active) under the given parent on first use.
		static GameObject Object(string name, GameObject parent, bool active)
		{
			GameObject go;
			if (named.TryGetValue(name, out go)) return go;
			go = new GameObject(name);
			go.activeSelf = active;
			named[name] = go;
			// NGUI's UI root scales its tree so that a pixel is a pixel of the 1280 x 960 screen.
			if (name == "UI Root") go.transform.localScale = new Vector3(1f / 40f, 1f / 40f, 1f / 40f);
			if (parent != null)
			{
				RemoveRoot(go);
				go.transform.SetParentQuiet(parent.transform);
			}
			Vector3 p;
			if (positions.TryGetValue(name, out p)) go.transform.position = p;
			return go;
		}
	}

	public partial class Component
	{
		internal virtual Component Copy() { return (Component)MemberwiseClone(); }
	}

	public partial class MonoBehaviour
	{
		internal override Component Copy()
		{
			MonoBehaviour m = (MonoBehaviour)base.Copy();
			m.coroutines = new List<Coroutine>();
			m.awoken = m.started = m.onEnableFired = false;
			return m;
		}
	}
}
