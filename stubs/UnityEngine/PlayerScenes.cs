// Stand-in for the Unity player's scene files: a table of the scenes the game loads, each naming
// the objects that carry the game's MonoBehaviours and their first active state. Every other object
// is known by name and made on first use: a public field of a behaviour (made under the
// behaviour's object), GameObject.Find (made at its path) and transform.Find (made as a child).
// Entry forms: "path: Type, Type" puts behaviours on the object at that path; a leading "-" makes
// the object start inactive; "*name" is a prefab (only its copies live in the scene); "name[n]"
// gives a public array field n elements.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static partial class UnityPlayer
	{
		static readonly Dictionary<string, string[]> scenes = new Dictionary<string, string[]>
		{
			{ "Game", new string[] { } },
		};

		static readonly HashSet<string> startInactive = new HashSet<string>();
		static readonly HashSet<string> prefabs = new HashSet<string>();
		static readonly Dictionary<string, int> arraySizes = new Dictionary<string, int>();

		static void Load(string name)
		{
			foreach (GameObject go in rootOrder.ToArray()) Destroy(go);
			named.Clear();
			invokes.Clear();
			startInactive.Clear();
			prefabs.Clear();
			arraySizes.Clear();
			scene = name;
			building = true;
			string[] entries;
			scenes.TryGetValue(name, out entries);
			foreach (string raw in entries ?? new string[0])
			{
				string entry = raw.Trim();
				bool inactive = entry.StartsWith("-");
				if (inactive) entry = entry.Substring(1);
				if (entry.StartsWith("*")) { prefabs.Add(entry.Substring(1)); continue; }
				int bracket = entry.IndexOf('[');
				if (bracket > 0) { arraySizes[entry.Substring(0, bracket)] = int.Parse(entry.Substring(bracket + 1).TrimEnd(']')); continue; }
				string[] parts = entry.Split(':');
				string path = parts[0].Trim();
				if (parts.Length == 1 && path.IndexOf('/') < 0) { if (inactive) startInactive.Add(path); continue; }
				GameObject go = Find(path);
				go.activeSelf = !inactive;
				if (parts.Length > 1)
					foreach (string type in parts[1].Split(','))
						go.AddComponent(Type.GetType(type.Trim(), true));
			}
			foreach (MonoBehaviour m in behaviours.ToArray()) Inject(m);
			building = false;
			foreach (MonoBehaviour m in behaviours.ToArray())
				if (!m.destroyed) Refresh(m);
		}

		// Fills a behaviour's public scene references the way the scene file would: objects by the
		// field's name, components on them, placeholder sprites and sounds.
		static void Inject(MonoBehaviour m)
		{
			if (m.gameObject.prefab) return;
			foreach (FieldInfo f in m.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				Type t = f.FieldType;
				if (f.GetValue(m) != null || !typeof(Object).IsAssignableFrom(t.IsArray ? t.GetElementType() : t)) continue;
				if (t.IsArray)
				{
					int n;
					if (!arraySizes.TryGetValue(f.Name, out n)) n = 10;
					Array a = Array.CreateInstance(t.GetElementType(), n);
					for (int i = 0; i < n; i++) a.SetValue(Reference(t.GetElementType(), f.Name + i, m.gameObject), i);
					f.SetValue(m, a);
				}
				else f.SetValue(m, Reference(t, f.Name, m.gameObject));
			}
		}

		static object Reference(Type t, string name, GameObject host)
		{
			if (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t))
			{
				GameObject go;
				if (!named.TryGetValue(name, out go))
				{
					go = Object(name, host, !startInactive.Contains(name));
					if (prefabs.Contains(name)) { go.prefab = true; RemoveRoot(go); host.transform.children.Remove(go.transform); }
				}
				if (t == typeof(GameObject)) return go;
				foreach (Component c in go.components)
					if (t.IsInstanceOfType(c)) return c;
				return go.AddComponent(t);
			}
			Object placeholder = (Object)Activator.CreateInstance(t);
			placeholder.name = name;
			return placeholder;
		}
	}
}
