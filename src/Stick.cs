using System;
using UnityEngine;
using AssemblyCSharp;
using UnityPluginForWindowsPhone;

/// <summary>
/// The online table's cue, as OfflineBrimeZaStick: pulling the stick down sets the power and the
/// release sends the shot to the server as 7 (userid; hit x, hit y, power, cue ball x, cue ball y
/// ×1e4 and the aim ×1e3 as shorts; the called pocket; hit and turn numbers). The shot is played
/// when the server sends it back to both players: Messenger's 7 handler fills Messenger.hitx… and
/// raises ShareNetWork.shootball, which this clears once it has handed the shot to ClientMoveBall.
/// </summary>
public class Stick : MonoBehaviour
{
	public static GameObject StickBg, StickBgShadow, StickMove;
	public static bool flag, isindown, isinup, ismovedown, ismoveup, sticksend, stickshot;
	static Vector3 initstick, initstickbg, initstickshadow;
	static float movestick, firstychange, ychange;
	private bool isinit;
	/// <summary>
	/// The drag starts in this box (world units) and a pull of FIX_SIZE gives the stick's full power.
	/// </summary>
	const float MAX_LEFT_Y = -10f, MAX_RIGHT_Y = -1f, MAX_UP_X = 6.3f, MAX_DOWN_X = 8.3f, FIX_SIZE = 6f;

	void OnEnable()
	{
		StickMove = GameObject.Find("/Total/OnlyStick/StickMove");
		StickBg = GameObject.Find("/Total/ForStick/StickBg");
		StickBgShadow = GameObject.Find("/Total/ForStick/StickBgShadow");
		initstick = StickMove.transform.position;
		initstickbg = StickBg.transform.position;
		initstickshadow = StickBgShadow.transform.position;
		resetstaticvar();
		resetstick();
		isinit = false;
	}

	/// <summary>
	/// Puts the stick back and ends a pull; a shot already sent or playing goes on.
	/// </summary>
	public static void resetstick()
	{
		movestick = 0;
		place();
		flag = false;
	}

	public static void resetstaticvar()
	{
		flag = sticksend = stickshot = ismovedown = ismoveup = isindown = false;
		isinup = true;
		ShareNetWork.shootball = false;
	}

	public static void movedownstick()
	{
		ismovedown = true;
	}

	public static void moveupstick()
	{
		ismoveup = true;
	}

	static void place()
	{
		StickMove.transform.position = new Vector3(initstick.x + movestick, initstick.y, initstick.z);
		StickBg.transform.position = new Vector3(initstickbg.x + movestick, initstickbg.y, initstickbg.z);
		StickBgShadow.transform.position = new Vector3(initstickshadow.x + movestick, initstickshadow.y, initstickshadow.z);
	}

	static void setactive(bool active)
	{
		StickMove.SetActive(active);
		StickBg.SetActive(active);
		StickBgShadow.SetActive(active);
	}

	void Update()
	{
		if (!EightBallClientGamePlay.initflag)
			return;
		// The player who does not break starts with the stick put away.
		if (!isinit)
		{
			isinit = true;
			if (!EightBallClientGamePlay.isshootable)
			{
				movestick = 9f;
				place();
				setactive(false);
				isinup = false;
				isindown = true;
			}
		}
		if (ismovedown)
		{
			movestick += .5f;
			if (movestick >= 9f)
			{
				ismovedown = false;
				isinup = false;
				isindown = true;
				setactive(false);
			}
			place();
		}
		if (ismoveup)
		{
			setactive(true);
			movestick -= .5f;
			if (movestick <= 0)
			{
				movestick = 0;
				ismoveup = false;
				isindown = false;
				isinup = true;
			}
			place();
		}
		if (ShareNetWork.shootball && !ClientMoveBall.shoted && !stickshot)
		{
			ClientMoveBall.dx = Math.Sin(Messenger.alpharecv);
			ClientMoveBall.dy = -Math.Cos(Messenger.alpharecv);
			ClientMoveBall.dz = 0;
			ClientMoveBall.pw = Messenger.power;
			ClientMoveBall.hitx = Messenger.hitx;
			ClientMoveBall.hity = Messenger.hity;
			ClientMoveBall.cuex = Messenger.cuex;
			ClientMoveBall.cuey = Messenger.cuey;
			CallHole.hasselectedhole = ShareNetWork.holewillbecall;
			EightBallClientGamePlay.hitnum = Messenger.hitnumber;
			sticksend = false;
			stickshot = true;
			ShareNetWork.shootball = false;
			return;
		}
		if (!EightBallClientGamePlay.batmes || !EightBallClientGamePlay.isnewshot || !EightBallClientGamePlay.isshootable || EightBallClientGamePlay.isselecthole || isindown || sticksend || HitPoint.sethitpoint != 0)
			return;
		int firstmove = EightBallMoveCueBall.firstmove;
		if (Input.GetMouseButtonDown(0) && !flag && firstmove != 2 && firstmove != 3 && firstmove != 6 && firstmove != 7)
		{
			Vector3 pos = vmath.get3Dposfrom2D(Input.mousePosition);
			if (pos.y >= MAX_LEFT_Y && pos.y <= MAX_RIGHT_Y && pos.x >= MAX_UP_X && pos.x <= MAX_DOWN_X)
			{
				firstychange = ychange = pos.y;
				flag = true;
			}
		}
		if (Input.GetMouseButton(0) && flag)
		{
			Vector3 pos = vmath.get3Dposfrom2D(Input.mousePosition);
			// Leaving the stick's band drops the pull.
			if (pos.x < MAX_UP_X || pos.x > MAX_DOWN_X)
			{
				resetstick();
				return;
			}
			if (firstychange - pos.y <= FIX_SIZE && pos.y <= firstychange)
			{
				ychange = pos.y;
				StickMove.transform.position = new Vector3(initstick.x, initstick.y + ychange - firstychange, initstick.z);
			}
		}
		if (Input.GetMouseButtonUp(0) && flag)
		{
			resetstick();
			// (pull - 0.7) / 5.3 of the stick's power; a pull of 0.7 or less is a tap.
			float power = (firstychange - ychange - .7f) / 5.3f * loadMaxPower(ShareNetWork.player.table.you.idstick);
			if (power > .01f && EightBallTimeLine.timeRemaining > 1f)
				shoot(power);
		}
	}

	void shoot(float power)
	{
		Message m = new Message((byte)7);
		myIO.writeInt(ShareNetWork.player.userid, m);
		myIO.writeShort((int)Math.Round(HitPoint.hitpoint_x * 10000), m);
		myIO.writeShort((int)Math.Round(HitPoint.hitpoint_y * 10000), m);
		myIO.writeShort((int)Math.Round(power * 10000), m);
		myIO.writeShort((int)Math.Round(myProgram.balls.ball[0].r.x * 10000), m);
		myIO.writeShort((int)Math.Round(myProgram.balls.ball[0].r.y * 10000), m);
		myIO.writeShort((int)Math.Round(ClientClickManager.alpha * 1000), m);
		myIO.writeShort(CallHole.hasselectedhole, m);
		myIO.writeInt(EightBallClientGamePlay.hitnum, m);
		myIO.writeInt(EightBallClientGamePlay.turnnum, m);
		ShareNetWork.session.sendMessageUDP(m, 1);
		sticksend = true;
		EightBallClientGamePlay.setparabeforeshot();
		if (isinup || ismoveup)
		{
			ismoveup = false;
			movedownstick();
		}
	}

	/// <summary>
	/// The cue's power cap by its sucmanh, 0.8 to 1.2 as on the virtual table; 0.8 for an unknown
	/// cue.
	/// </summary>
	float loadMaxPower(int idstick)
	{
		foreach (OStick st in ShareNetWork.arrStick)
			if (st.id == idstick)
				return .8f + .05f * Math.Min(st.sucmanh, 8);
		return .8f;
	}
}
