using System;
using System.Collections.Generic;
using UnityEngine;
using AssemblyCSharp;

/// <summary>
/// The online table's aiming. On this player's shot, a press on the table (but on the stick, on the
/// right, and near the cue ball while it is in hand, which drags it) turns the cue around the cue
/// ball so that the ball will run towards the pressed point. alpha is the cue's angle: the cue stands at
/// vmath.pointInCirle (CUR_MAGNITUDE from the ball) and the shot runs the opposite way, (sin alpha,
/// -cos alpha); pi, the start, aims up the table at the rack.
/// </summary>
public class ClientClickManager : MonoBehaviour
{
	public const int MAX_ANGLE_DIVIDE = 1800;
	public static float CUR_MAGNITUDE = 4f, alpha;
	public static bool batmesbatgl, firstendshot;
	public static Vector3 corcueball3d;
	public static GameObject cuestick;
	public static List<float> listalphaprocess = new List<float>();

	void OnEnable()
	{
		resetstaticvar();
		cuestick = GameObject.Find("/Total/PelroDexObjectsForPlay/cuestick");
		setInVisibleAll();
	}

	void Update()
	{
		if (!EightBallClientGamePlay.initflag || !EightBallClientGamePlay.isshootable || !EightBallClientGamePlay.isnewshot || Stick.flag || Stick.sticksend || HitPoint.sethitpoint != 0 || EightBallMoveCueBall.firstmove == 2 || EightBallMoveCueBall.firstmove == 6)
			return;
		corcueball3d = ClientMoveBall.Ball[0].transform.position;
		if (Input.GetMouseButton(0))
		{
			Vector3 p = vmath.get3Dposfrom2D(Input.mousePosition);
			float x = p.x - corcueball3d.x, y = p.y - corcueball3d.y;
			if (p.x < 6.3f && (EightBallMoveCueBall.firstmove == 0 || Math.Sqrt(x * x + y * y) > 1.3716))
			{
				alpha = (float)Math.Atan2(x, -y);
				if (alpha < 0)
					alpha += (float)(2 * Math.PI);
			}
		}
		vmath.initPointInCircle(MAX_ANGLE_DIVIDE, CUR_MAGNITUDE, corcueball3d.x, corcueball3d.y, alpha);
		cuestick.transform.position = vmath.pointInCirle();
		cuestick.GetComponent<SpriteRenderer>().enabled = true;
	}

	public static void setInVisibleAll()
	{
		cuestick.GetComponent<SpriteRenderer>().enabled = false;
	}

	public static void resetposforguideline()
	{
		alpha = (float)Math.PI;
		setInVisibleAll();
	}

	public static void resetstaticvar()
	{
		alpha = (float)Math.PI;
		batmesbatgl = firstendshot = false;
		listalphaprocess.Clear();
	}
}
