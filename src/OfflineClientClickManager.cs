using System;
using UnityEngine;
using OfflineAssemblyCSharp;

/// <summary>
/// Aiming: a press on the cloth, held and moved around the cue ball, points the shot at the mouse
/// (alpha) and puts the cue behind the cue ball. The table's game play says by batmesbatgl when a
/// person may aim, and by firstendshot when the cue comes back for a new shot. The table against
/// the computer shares it (OfflineLowAIClientClickManager).
/// </summary>
public class OfflineClientClickManager : MonoBehaviour
{
	public const int MAX_ANGLE_DIVIDE = 1800;
	public static float CUR_MAGNITUDE, alpha;
	public static Vector3 corcueball3d;
	public static GameObject cuestick;
	public static bool firstendshot, batmesbatgl;
	private bool isaim;

	protected void Start()
	{
		// The cue's tip is one unit behind the cue ball; alpha pi aims up the table, at the rack.
		CUR_MAGNITUDE = 1f;
		alpha = (float)Math.PI;
		cuestick = GameObject.Find("/Total/PelroDexObjectsForPlay/cuestick");
	}

	protected void Update()
	{
		if (firstendshot)
		{
			firstendshot = false;
			cuestick.SetActive(true);
			place(0);
		}
		if (!batmesbatgl)
		{
			isaim = false;
			return;
		}
		Vector3 pos = vmath.get3Dposfrom2D(Input.mousePosition);
		if (Input.GetMouseButtonDown(0))
		{
			isaim = Math.Abs(pos.x - 1.25f) < 10 * (vmath.TABLE_W - vmath.D_OVER_2) && Math.Abs(pos.y) < 10 * (vmath.TABLE_H - vmath.D_OVER_2);
		}
		if (!Input.GetMouseButton(0))
		{
			isaim = false;
		}
		float x = pos.x - corcueball3d.x, y = pos.y - corcueball3d.y;
		if (isaim && x * x + y * y > 0.01f)
		{
			alpha = (float)Math.Atan2(x, -y);
			place(0);
		}
	}

	/// <summary>
	/// Puts the cue behind the cue ball, opposite the aim, drawn back by back (the stick's pull).
	/// </summary>
	public static void place(float back)
	{
		vmath.initPointInCircle(MAX_ANGLE_DIVIDE, CUR_MAGNITUDE + back, corcueball3d.x, corcueball3d.y, alpha);
		cuestick.transform.position = vmath.pointInCirle();
		cuestick.transform.localEulerAngles = new Vector3(0, 0, (float)(alpha * 180 / Math.PI));
	}
}
