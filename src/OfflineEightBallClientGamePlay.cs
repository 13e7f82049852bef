using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using OfflineAssemblyCSharp;
using UnityPluginForWindowsPhone;

/// <summary>
/// Two players on one device: turns, the rules, ball in hand, messages and the end of the game.
/// Player 1 breaks. firstmove is the cue ball in hand: 0 none, 1 in the kitchen (the break), 5
/// anywhere (after a foul); 2 and 6 while it is dragged.
/// </summary>
public class OfflineEightBallClientGamePlay : MonoBehaviour
{
	public GameObject sFrameMessage, stvMessage, sPivotOnMessage, sPivotOffMessage;
	public Sprite[] StickTable;
	public static bool batmes, player1, isdoistick, isfinished, needinvisiblecallhole;
	public static bool isnewshot, initflag;
	public static bool selectballforfirstplayer, selectballforsecondplayer, endgameplayer1, endgameplayer2;
	public static int firstmove;
	public static Vector3 cueballpos;
	public static int idp1, idp2;
	public static float quittime, wintime;
	public static OfflineBrimeZaEightBallGameRule gamerule;
	public static List<string> arraymes = new List<string>();
	static bool endruniteew;

	void OnEnable()
	{
		initflag = false;
	}

	private void reStart()
	{
		initflag = true;
		gamerule = new OfflineBrimeZaEightBallGameRule(EightBallShotType.FIRST_SHOT);
		player1 = true;
		batmes = true;
		isfinished = false;
		selectballforfirstplayer = selectballforsecondplayer = endgameplayer1 = endgameplayer2 = false;
		wintime = quittime = -100.0f;
		idp1 = idp2 = ShareNetWork.player != null ? ShareNetWork.player.idstick : 1;
		OfflineStick.stickshot = false;
		endruniteew = false;
		arraymes.Clear();
		arraymes.Add(VN.chaomungchoioffile2nguoi);
		newshot(1);
	}

	/// <summary>
	/// The next shot of the player whose turn it is, with the cue ball in hand as firstmove says.
	/// </summary>
	static void newshot(int move)
	{
		firstmove = move;
		isnewshot = true;
		isdoistick = true;
		cueballpos = OfflineClientMoveBall.Ball[0].transform.position;
		OfflineClientClickManager.corcueball3d = cueballpos;
		OfflineClientClickManager.firstendshot = true;
		OfflineEightBallTimeLine.resettimeline = true;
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
		// A player whose group is cleared plays the 8 next.
		if (oldshottype == EightBallShotType.SHOT_BALL_HAS_SPEC)
		{
			endgameplayer1 = endgameplayer1 || (selectballforfirstplayer ? gamerule.checksmallballnull() : gamerule.checkbigballnull());
			endgameplayer2 = endgameplayer2 || (selectballforsecondplayer ? gamerule.checksmallballnull() : gamerule.checkbigballnull());
		}
		// On an open table the first pot of one group only gives the shooter that group.
		if (oldshottype == EightBallShotType.SHOT_BALL_NOT_SPEC && actioncode == 1 && onetype(numberballinhole, bih))
		{
			gamerule.changeShotType();
			bool small = bih[0] < 8;
			selectballforfirstplayer = player1 ? small : !small;
			selectballforsecondplayer = !selectballforfirstplayer;
			arraymes.Add(selectballforfirstplayer ? VN.nguoichoi1maunguoichoi2khoang : VN.nguoichoi1khoangnguoichoi2mau);
		}
		if (oldshottype == EightBallShotType.FIRST_SHOT)
		{
			gamerule.changeShotType();
		}
		if (actioncode == 0 || actioncode == 4)
		{
			isfinished = true;
			OfflineEightBallTimeLine.resettimeline = true;
			if (player1 == (actioncode == 4))
				arraymes.Add(player1 ? VN.nguoichoi1thangnguoichoi2thua : VN.nguoichoi2thuanguoichoi1thang);
			else
				arraymes.Add(player1 ? VN.nguoichoi1thuanguoichoi2thang : VN.nguoichoi2thangnguoichoi1thua);
			wintime = Time.time;
			return;
		}
		if (actioncode == 1)
		{
			newshot(0);
			return;
		}
		if (decision == 0)
			arraymes.Add(VN.loidodanhbongcai);
		else if (decision == 2)
			arraymes.Add(VN.loidobongcairoixuonglo);
		else if (decision == 3)
			arraymes.Add(oldshottype == EightBallShotType.FIRST_SHOT ? VN.loisobongchambangnho4 : oldshottype == EightBallShotType.SHOT_BALL_NOT_SPEC ? VN.loichambongtam8truoc : VN.loidokhongdanhbongdachon);
		else if (actioncode == 7)
			arraymes.Add(VN.loidokhongcobinaovabang);
		// 2: the cue ball fell and comes back on the table first.
		if (actioncode == 2)
			OfflineClientMoveBall.getballfromhole = true;
		passturn(actioncode == 3 ? 0 : 5);
	}

	/// <summary>
	/// The turn goes to the other player, with the cue ball in hand anywhere if move is 5.
	/// </summary>
	public static void passturn(int move)
	{
		player1 = !player1;
		if (move == 5)
			arraymes.Add(player1 ? VN.denluotnguoi1bandichuyencai : VN.denluotnguoichoi2dichuyenbongcai);
		else
			arraymes.Add(player1 ? VN.denluotnguoi1 : VN.denluotnguoi2);
		newshot(move);
	}

	/// <summary>
	/// True when balls fell and they are all of one group (the 8 and the cue ball count for none).
	/// </summary>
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

	void Update()
	{
		if (!initflag)
		{
			if (!OfflineClientMoveBall.init)
				return;
			reStart();
		}
		if (isdoistick)
		{
			isdoistick = false;
			OfflineClientClickManager.cuestick.GetComponent<SpriteRenderer>().sprite = StickTable[(player1 ? idp1 : idp2) - 1];
		}
		// Quitting, or 3 s after the winner is shown, goes back to the menu (the login frame when
		// nobody is logged in).
		if (quittime > 0 || (wintime > 0 && Time.time - wintime > 3.0f))
		{
			quittime = wintime = -100.0f;
			OfflineClientMoveBall.resetstaticvar();
			ShareNetWork.iGameOver = ShareNetWork.isLogin ? 2 : 11;
			AutoFade.LoadLevel("Game", 0.5f, 0.2f, Color.clear);
			return;
		}
		if (arraymes.Count > 0 && !endruniteew)
		{
			StartCoroutine("CallMessage");
		}
		if (isnewshot && batmes && !isfinished && firstmove != 0)
		{
			movecueball();
		}
		OfflineClientClickManager.batmesbatgl = isnewshot && batmes && !isfinished && firstmove != 2 && firstmove != 6;
	}

	/// <summary>
	/// Ball in hand: a press within two ball widths of the cue ball picks it up, it follows the
	/// mouse over the free places it may take (the kitchen for the break) and stays where it is let go.
	/// </summary>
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
		if (firstmove == 2 ? vmath.checkintable(vmath.getCoreCorFromGame(pos)) : vmath.checkingametable(pos, OfflineClientMoveBall.Ball))
		{
			cueballpos = pos;
			OfflineClientClickManager.corcueball3d = pos;
			OfflineClientClickManager.firstendshot = true;
			OfflineClientMoveBall.setposforcueball = true;
		}
		if (!Input.GetMouseButton(0))
		{
			firstmove--;
		}
	}

	/// <summary>
	/// Shows the queued messages one after another, 4 s each, then slides the frame away.
	/// </summary>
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
