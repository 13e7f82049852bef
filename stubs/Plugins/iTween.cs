// Stand-in for the iTween animation library: MoveTo and RotateTo move a position or Euler angles
// in a straight line over the given time (a newer tween of the same kind on an object replaces the
// older one), then call the "oncomplete" method on the "oncompletetarget" object.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Only x, y, z, time, oncomplete and oncompletetarget are read here. iTween's other keys, such as
/// easetype, delay and oncompleteparams, have no effect.
/// </summary>
public class iTween
{
	static readonly List<iTween> tweens = new List<iTween>();

	GameObject target;
	bool rotate;
	Vector3 from, to;
	float start, time;
	string oncomplete;
	GameObject oncompletetarget;

	static iTween()
	{
		UnityPlayer.frameHooks.Add(Tick);
	}

	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable(StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	public static void MoveTo(GameObject target, Vector3 position, float time)
	{
		Add(target, false, position, time, null, null);
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Add(target, false, Read(target.transform.position, args), Convert.ToSingle(args["time"]), args["oncomplete"] as string, args["oncompletetarget"] as GameObject);
	}

	public static void RotateTo(GameObject target, Vector3 rotation, float time)
	{
		Add(target, true, rotation, time, null, null);
	}

	public static void RotateTo(GameObject target, Hashtable args)
	{
		Add(target, true, Read(target.transform.localEulerAngles, args), Convert.ToSingle(args["time"]), args["oncomplete"] as string, args["oncompletetarget"] as GameObject);
	}

	static Vector3 Read(Vector3 v, Hashtable args)
	{
		if (args.ContainsKey("x")) v.x = Convert.ToSingle(args["x"]);
		if (args.ContainsKey("y")) v.y = Convert.ToSingle(args["y"]);
		if (args.ContainsKey("z")) v.z = Convert.ToSingle(args["z"]);
		return v;
	}

	static void Add(GameObject target, bool rotate, Vector3 to, float time, string oncomplete, GameObject oncompletetarget)
	{
		tweens.RemoveAll(t => t.target == target && t.rotate == rotate);
		iTween tween = new iTween { target = target, rotate = rotate, to = to, time = time, start = Time.time,
			from = rotate ? target.transform.localEulerAngles : target.transform.position,
			oncomplete = oncomplete, oncompletetarget = oncompletetarget ?? target };
		tweens.Add(tween);
	}

	static void Tick()
	{
		foreach (iTween t in tweens.ToArray())
		{
			if (t.target == null) { tweens.Remove(t); continue; }
			// Motion here is linear in k, while iTween eases with easeOutExpo by default.
			float k = t.time <= 0f ? 1f : Math.Min(1f, (Time.time - t.start) / t.time);
			Vector3 v = new Vector3(t.from.x + (t.to.x - t.from.x) * k, t.from.y + (t.to.y - t.from.y) * k, t.from.z + (t.to.z - t.from.z) * k);
			if (t.rotate) t.target.transform.localEulerAngles = v;
			else t.target.transform.position = v;
			if (k < 1f || !tweens.Remove(t) || t.oncomplete == null || t.oncompletetarget == null) continue;
			foreach (Component c in t.oncompletetarget.components)
			{
				MethodInfo m = c.GetType().GetMethod(t.oncomplete, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
				if (m != null) m.Invoke(c, null);
			}
		}
	}
}
