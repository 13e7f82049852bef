using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using OfflineLowAIAssemblyCSharp;
using UnityPluginForWindowsPhone;
using myVec = OfflineHelpAssemblyCSharp.myVec;

/// <summary>
/// A game against the computer: turns, the rules, ball in hand, messages, the computer's shots and
/// the end of the game. player1 is the person, who breaks; otherwise the computer shoots.
/// firstmove is the cue ball in hand: 0 none, 1 in the kitchen (the break), 5 anywhere (after a
/// foul); 2 and 6 while it is dragged.
/// </summary>
public class OfflineLowAIEightBallClientGamePlay : MonoBehaviour
{
	/// <summary>
	/// The computer shoots COM_WAIT seconds after its turn begins, always at COM_POWER.
	/// </summary>
	private const float COM_WAIT = 2.0f;
	private const float COM_POWER = .6f;
	public GameObject sFrameMessage, stvMessage, sPivotOnMessage, sPivotOffMessage;
	public Sprite[] StickTable;
	public static bool batmes, isdoistick, isfinished, needinvisiblecallhole;
	public static bool player1, isnewshot, initflag;
	public static bool selectballforfirstplayer, selectballforsecondplayer, endgameplayer1, endgameplayer2;
	public static int firstmove;
	public static Vector3 cueballpos;
	public static float quittime, wintime, comtime;
	public static OfflineBrimeZaEightBallGameRule gamerule;
	public static OfflineLowAIBallMenuManager menumng;
	public static List<string> arraymes = new List<string>();
	static bool endruniteew;

	void OnEnable()
	{
		initflag = false;
	}

	private void reStart()
	{
		initflag = true;
		menumng = GameObject.Find("BallMenuScript").GetComponent<OfflineLowAIBallMenuManager>();
		menumng.reStart();
		gamerule = new OfflineBrimeZaEightBallGameRule(EightBallShotType.FIRST_SHOT);
		player1 = true;
		batmes = true;
		isfinished = false;
		selectballforfirstplayer = selectballforsecondplayer = endgameplayer1 = endgameplayer2 = false;
		wintime = quittime = -100.0f;
		OfflineLowAIStick.stickshot = false;
		endruniteew = false;
		arraymes.Clear();
		arraymes.Add(VN.chaomungthamgianguoichoiphabong);
		newshot(1);
	}

	static void newshot(int move)
	{
		firstmove = move;
		isnewshot = true;
		isdoistick = true;
		comtime = Time.time;
		cueballpos = OfflineLowAIClientMoveBall.Ball[0].transform.position;
		OfflineLowAIClientClickManager.corcueball3d = cueballpos;
		OfflineLowAIClientClickManager.firstendshot = true;
	}

	public static void setparabeforeshot()
	{
		isnewshot = false;
		firstmove = 0;
	}

	public static void setparaaftershot(int ballfirsttouch, bool newballinhole, bool ball0inhole, int numberballinhole, bool ball8inhole, int[] bih, int numberballinwall, bool smallballinwall, bool bigballinwall, int holeball8in)
	{
		gamerule.setAllParas(ballfirsttouch, newballinhole, ball0inhole, numberballinhole, ball8inhole, bih, numberballinwall, smallballinwall, bigballinwall);
		bool endgame = player1 ? endgameplayer1 : endgameplayer2;
		int decision = gamerule.getDecision(endgame, player1 ? selectballforfirstplayer : selectballforsecondplayer);
		int actioncode = gamerule.getActionAfterDecision(decision, endgame);
		int oldshottype = gamerule.getshottype();
		if (oldshottype == EightBallShotType.SHOT_BALL_HAS_SPEC)
		{
			endgameplayer1 = endgameplayer1 || (selectballforfirstplayer ? gamerule.checksmallballnull() : gamerule.checkbigballnull());
			endgameplayer2 = endgameplayer2 || (selectballforsecondplayer ? gamerule.checksmallballnull() : gamerule.checkbigballnull());
		}
		if (oldshottype == EightBallShotType.SHOT_BALL_NOT_SPEC && actioncode == 1 && onetype(numberballinhole, bih))
		{
			gamerule.changeShotType();
			bool small = bih[0] < 8;
			selectballforfirstplayer = player1 ? small : !small;
			selectballforsecondplayer = !selectballforfirstplayer;
			arraymes.Add(selectballforfirstplayer ? VN.nguoichoimaumaykhoang : VN.nguoikhoangmaymau);
			// The icons of each side's group, as OfflineBrimeZaEightBallClientGamePlay sets them.
			menumng.setVisiblaAll();
			menumng.setrightpos(!selectballforfirstplayer, 1);
			menumng.setrightpos(selectballforfirstplayer, 2);
		}
		if (oldshottype == EightBallShotType.FIRST_SHOT)
		{
			gamerule.changeShotType();
		}
		displayball();
		if (actioncode == 0 || actioncode == 4)
		{
			isfinished = true;
			arraymes.Add(player1 == (actioncode == 4) ? VN.nguoichoithangmaythua : VN.nguoichoithuamaythang);
			wintime = Time.time;
			return;
		}
		if (actioncode == 1)
		{
			newshot(0);
			return;
		}
		if (player1 && actioncode != 3)
			arraymes.Add(VN.loidanhbong);
		if (actioncode == 2)
			OfflineLowAIClientMoveBall.getballfromhole = true;
		int move = actioncode == 3 ? 0 : 5;
		player1 = !player1;
		if (player1)
			arraymes.Add(move == 5 ? VN.denluotnguoichoidichuyenbongcai : VN.denluotnguoichoi);
		else
			arraymes.Add(move == 5 ? VN.denluotmaydichuyenbongcai : VN.denluotnguoimay);
		newshot(move);
	}

	static bool onetype(int n, int[] bih)
	{
		bool small = false, big = false;
		for (int i = 0; i < n; i++)
		{
			small = small || (bih[i] > 0 && bih[i] < 8);
			big = big || bih[i] > 8;
		}
		return small != big;
	}

	/// <summary>
	/// Hides the icons of the balls gone from each group, and shows the 8 for a side on the 8.
	/// </summary>
	static void displayball()
	{
		if (gamerule.getshottype() != EightBallShotType.SHOT_BALL_HAS_SPEC)
			return;
		menumng.setballpos(selectballforfirstplayer ? gamerule.getsmallballcol() : gamerule.getbigballcol(), 1);
		menumng.setballpos(selectballforsecondplayer ? gamerule.getsmallballcol() : gamerule.getbigballcol(), 2);
		if (endgameplayer1)
			menumng.setVisibleSecondBallMenu8(false);
		if (endgameplayer2)
			menumng.setVisibleFirstBallMenu8(true);
	}

	void Update()
	{
		if (!initflag)
		{
			if (!OfflineLowAIClientMoveBall.init)
				return;
			reStart();
		}
		if (isdoistick)
		{
			isdoistick = false;
			OfflineLowAIClientClickManager.cuestick.GetComponent<SpriteRenderer>().sprite = StickTable[(ShareNetWork.player != null ? ShareNetWork.player.idstick : 1) - 1];
		}
		if (quittime > 0 || (wintime > 0 && Time.time - wintime > 3.0f))
		{
			quittime = wintime = -100.0f;
			OfflineLowAIClientMoveBall.resetstaticvar();
			ShareNetWork.iGameOver = ShareNetWork.isLogin ? 2 : 11;
			AutoFade.LoadLevel("Game", 0.5f, 0.2f, Color.clear);
			return;
		}
		if (arraymes.Count > 0 && !endruniteew)
		{
			StartCoroutine("CallMessage");
		}
		if (isnewshot && batmes && !isfinished && !player1 && Time.time - comtime > COM_WAIT)
		{
			comshot();
		}
		if (isnewshot && batmes && !isfinished && player1 && firstmove != 0)
		{
			movecueball();
		}
		OfflineLowAIClientClickManager.batmesbatgl = isnewshot && batmes && !isfinished && player1 && firstmove != 2 && firstmove != 6;
	}

	/// <summary>
	/// The computer's shot. For each of its balls (any but the 8 on an open table, the 8 once its
	/// group is cleared) and each pocket it takes the ghost ball, where the cue ball must meet the
	/// ball to send it to the pocket, and the cut, the cosine between the two paths; it plays the
	/// straightest cut whose paths are free, else the straightest, else straight at a ball of its own.
	/// </summary>
	private void comshot()
	{
		BallType[] b = myProgram.balls.ball;
		myVec aim = null;
		float best = -10f;
		for (int i = 1; i < 16; i++)
		{
			bool own = gamerule.getshottype() == EightBallShotType.SHOT_BALL_HAS_SPEC && endgameplayer2 ? i == 8 : i != 8 && (gamerule.getshottype() != EightBallShotType.SHOT_BALL_HAS_SPEC || selectballforsecondplayer == (i < 8));
			if (b[i].in_game == 0 || !own)
				continue;
			for (int j = 0; j < myProgram.walls.holenr; j++)
			{
				myVec pocket = myProgram.walls.hole[j].pos;
				myVec topocket = vmath.vec_unit(vmath.vec_diff(pocket, b[i].r));
				myVec ghost = vmath.vec_diff(b[i].r, vmath.vec_scale(topocket, 2 * vmath.D_OVER_2));
				myVec toghost = vmath.vec_diff(ghost, b[0].r);
				float cut = vmath.vec_mul(vmath.vec_unit(toghost), topocket);
				if (cut <= 0)
					continue;
				if (blocked(b[0].r, ghost, i) || blocked(b[i].r, pocket, i))
					cut -= 2;
				if (cut > best)
				{
					best = cut;
					aim = toghost;
				}
			}
			if (best < -5f)
			{
				best = -5f;
				aim = vmath.vec_diff(b[i].r, b[0].r);
			}
		}
		if (aim == null)
			aim = vmath.vec_diff(b[8].r, b[0].r);
		aim = vmath.vec_unit(aim);
		OfflineLowAIClientClickManager.alpha = (float)Math.Atan2(aim.x, -aim.y);
		OfflineLowAIClientClickManager.place(0);
		OfflineLowAIClientMoveBall.dx = aim.x;
		OfflineLowAIClientMoveBall.dy = aim.y;
		OfflineLowAIClientMoveBall.dz = 0;
		OfflineLowAIClientMoveBall.pw = COM_POWER;
		OfflineLowAIClientMoveBall.hitx = OfflineLowAIClientMoveBall.hity = 0;
		OfflineLowAIClientMoveBall.cuex = OfflineLowAIClientMoveBall.Ball[0].transform.position.x;
		OfflineLowAIClientMoveBall.cuey = OfflineLowAIClientMoveBall.Ball[0].transform.position.y;
		OfflineLowAIStick.stickshot = true;
		isnewshot = false;
	}

	/// <summary>
	/// True when an object ball other than target lies across the path of a ball from a to c.
	/// </summary>
	private bool blocked(myVec a, myVec c, int target)
	{
		myVec ac = vmath.vec_diff(c, a);
		for (int k = 1; k < 16; k++)
		{
			myVec r = myProgram.balls.ball[k].r;
			float t = vmath.vec_mul(vmath.vec_diff(r, a), ac) / vmath.vec_abssq(ac);
			if (k != target && myProgram.balls.ball[k].in_game != 0 && t > 0 && t < 1 && vmath.vec_ndist(r, a, c) < 2 * vmath.D_OVER_2)
				return true;
		}
		return false;
	}

	private void movecueball()
	{
		Vector3 pos = vmath.get3Dposfrom2D(Input.mousePosition);
		pos.z = 0;
		if (Input.GetMouseButtonDown(0) && (firstmove == 1 || firstmove == 5) && vmath.magnitude(pos, cueballpos) <= 1.3716f)
		{
			firstmove++;
		}
		if (firstmove != 2 && firstmove != 6)
		{
			return;
		}
		if (firstmove == 2 ? vmath.checkintable(vmath.getCoreCorFromGame(pos)) : vmath.checkingametable(pos, OfflineLowAIClientMoveBall.Ball))
		{
			cueballpos = pos;
			OfflineLowAIClientClickManager.corcueball3d = pos;
			OfflineLowAIClientClickManager.firstendshot = true;
			OfflineLowAIClientMoveBall.setposforcueball = true;
		}
		if (!Input.GetMouseButton(0))
		{
			firstmove--;
		}
	}

	private IEnumerator CallMessage()
	{
		endruniteew = true;
		while (arraymes.Count > 0)
		{
			stvMessage.GetComponent<UILabel>().text = arraymes[0];
			arraymes.RemoveAt(0);
			iTween.MoveTo(sFrameMessage, sPivotOnMessage.transform.position, 0.75f);
			yield return new WaitForSeconds(4.0f);
		}
		iTween.MoveTo(sFrameMessage, sPivotOffMessage.transform.position, 0.8f);
		endruniteew = false;
	}
}
