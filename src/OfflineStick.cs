using System;
using UnityEngine;
using OfflineAssemblyCSharp;
using UnityPluginForWindowsPhone;

/// <summary>
/// Power: press on the power bar (x 6.3..8.3, y -10..-1 in vmath.get3Dposfrom2D space), pull down
/// and release to shoot, as OfflineBrimeZaStick does. A pull of 0.7 or less is a tap and is
/// dropped; power = (pull - 0.7) / 5.3 x the cap of the shooter's cue (idp1, idp2). The shot goes
/// to OfflineClientMoveBall (the cue ball in scene units) with stickshot. OfflineLowAIStick is this bar
/// at the table against the computer.
/// </summary>
public class OfflineStick : MonoBehaviour
{
	private const float MAX_POWER_1 = .8f;
	private const float MAX_LEFT_Y = -10f;
	private const float MAX_RIGHT_Y = -1f;
	private const float MAX_UP_X = 6.3f;
	private const float MAX_DOWN_X = 8.3f;
	private const float FIX_SIZE = 6f;
	public static bool stickshot, flag;
	private float firstychange, ychange;

	protected void Update()
	{
		if (!OfflineClientClickManager.batmesbatgl)
		{
			flag = false;
			return;
		}
		Vector3 pos = vmath.get3Dposfrom2D(Input.mousePosition);
		if (Input.GetMouseButtonDown(0) && pos.y >= MAX_LEFT_Y && pos.y <= MAX_RIGHT_Y && pos.x >= MAX_UP_X && pos.x <= MAX_DOWN_X)
		{
			firstychange = ychange = pos.y;
			flag = true;
		}
		if (!flag)
			return;
		if (Input.GetMouseButton(0))
		{
			// Leaving the bar cancels; the pull follows the mouse down to FIX_SIZE, the cue with it.
			if (pos.x < MAX_UP_X || pos.x > MAX_DOWN_X)
			{
				flag = false;
				OfflineClientClickManager.place(0);
				return;
			}
			if (pos.y <= firstychange && firstychange - pos.y <= FIX_SIZE)
			{
				ychange = pos.y;
				OfflineClientClickManager.place((firstychange - ychange) / FIX_SIZE * 3f);
			}
			return;
		}
		flag = false;
		OfflineClientClickManager.place(0);
		float powerlimit = loadMaxPower(shooterstick());
		float power = (firstychange - ychange - .7f) / 5.3f * powerlimit;
		if (power <= .01f)
			return;
		vmath.setDirCue(OfflineClientClickManager.alpha);
		Vector3 shotdir = vmath.dirShot();
		shoot(-shotdir.x, -shotdir.y, shotdir.z, Math.Min(power, powerlimit));
		stickshot = true;
	}

	protected virtual int shooterstick()
	{
		return OfflineEightBallClientGamePlay.player1 ? OfflineEightBallClientGamePlay.idp1 : OfflineEightBallClientGamePlay.idp2;
	}

	protected virtual void shoot(float dx, float dy, float dz, float power)
	{
		OfflineClientMoveBall.dx = dx;
		OfflineClientMoveBall.dy = dy;
		OfflineClientMoveBall.dz = dz;
		OfflineClientMoveBall.pw = power;
		OfflineClientMoveBall.hitx = OfflineHitPoint.hitpoint_x;
		OfflineClientMoveBall.hity = OfflineHitPoint.hitpoint_y;
		OfflineClientMoveBall.cuex = OfflineClientMoveBall.Ball[0].transform.position.x;
		OfflineClientMoveBall.cuey = OfflineClientMoveBall.Ball[0].transform.position.y;
	}

	/// <summary>
	/// The cap of a cue by its sucmanh, 0.8 up to 1.2; the lowest for an unknown cue.
	/// </summary>
	private float loadMaxPower(int idstick)
	{
		if (ShareNetWork.arrStick != null)
		{
			for (int i = 0; i < ShareNetWork.arrStick.Count; i++)
			{
				if (ShareNetWork.arrStick[i].id == idstick)
					return MAX_POWER_1 + .05f * Math.Min(ShareNetWork.arrStick[i].sucmanh, 8);
			}
		}
		return MAX_POWER_1;
	}
}
