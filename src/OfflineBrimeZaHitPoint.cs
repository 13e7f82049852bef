using System;
using UnityEngine;
using OfflineBrimeZaAssemblyCSharp;

/// <summary>
/// The spin point on the cue ball at the virtual opponent's table, as HitPoint: CallHitPoint opens
/// the big ball on player1's turn (sethitpoint 1, which holds the other inputs); a press on it sets
/// hitpoint_x, hitpoint_y (1 = half the ball's radius off centre) and closes it. needreset puts the
/// point back in the centre after a shot.
/// </summary>
public class OfflineBrimeZaHitPoint : MonoBehaviour
{
	public static bool needreset;
	public static int sethitpoint;
	public static float hitpoint_x, hitpoint_y;
	public GameObject bighitpoint, hitpointred;
	const float RADIUS = 3f;

	void OnEnable()
	{
		needreset = true;
		sethitpoint = 0;
	}

	public void CallHitPoint()
	{
		if (!OfflineBrimeZaEightBallClientGamePlay.player1 || !OfflineBrimeZaEightBallClientGamePlay.isnewshot || OfflineBrimeZaStick.flag)
			return;
		sethitpoint = 1;
		bighitpoint.SetActive(true);
	}

	void Update()
	{
		if (needreset)
		{
			needreset = false;
			hitpoint_x = hitpoint_y = 0;
			hitpointred.transform.position = bighitpoint.transform.position;
		}
		if (sethitpoint == 0 || !Input.GetMouseButtonDown(0))
			return;
		Vector3 p = vmath.get3Dposfrom2D(Input.mousePosition) - bighitpoint.transform.position;
		if (Math.Sqrt(p.x * p.x + p.y * p.y) <= RADIUS)
		{
			hitpoint_x = p.x / RADIUS;
			hitpoint_y = p.y / RADIUS;
			hitpointred.transform.position = bighitpoint.transform.position + new Vector3(p.x, p.y, 0f);
		}
		sethitpoint = 0;
		bighitpoint.SetActive(false);
	}
}
