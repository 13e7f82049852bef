using UnityEngine;
using UnityPluginForWindowsPhone;

/// <summary>
/// The shot clock at the virtual opponent's table, as EightBallTimeLine: timeRemaining counts
/// ticks, MAX_DRAW a second, MAX_DRAW × MAX_TIME = 150 for a turn. setclienttimeline starts the
/// clock of the player on turn (player1 on the master slider), resettimeline (the shot is taken)
/// stops it. A resumed game starts with the clock its save left
/// (OfflineBrimeZaEightBallClientGamePlay.gameplay_timeRemaining), and in a tournament the time each
/// player held the turn while away comes off their match clocks. When the clock runs out before
/// the shot, the turn passes with the ball in hand anywhere (7), as the online server's 9 gives it.
/// </summary>
public class OfflineBrimeZaEightBallTimeLine : MonoBehaviour
{
	public const float BEGIN_TIME = 1, MAX_TIME = 30f, MAX_DRAW = 5f;
	public static readonly object _lock = new object();
	public static bool initflag, resettimeline, setclienttimeline;
	public static float timeRemaining;
	public GameObject timelinemasterplayer, timelineslaveplayer;

	void OnEnable()
	{
		resetstaticvar();
	}

	public static void resetstaticvar()
	{
		timeRemaining = -1f;
		initflag = resettimeline = setclienttimeline = false;
	}

	void Update()
	{
		if (!initflag)
		{
			if (!OfflineBrimeZaEightBallClientGamePlay.initflag)
				return;
			timeRemaining = MAX_DRAW * MAX_TIME;
			if (OfflineBrimeZaEightBallClientGamePlay.gameplay_timeRemaining > 0)
			{
				timeRemaining = OfflineBrimeZaEightBallClientGamePlay.gameplay_timeRemaining;
				OfflineBrimeZaEightBallClientGamePlay.gameplay_timeRemaining = 0;
				if (ShareNetWork.player.tourId >= 0)
				{
					OfflineBrimeZaTotalTimer.totaltime1 -= (int)(OfflineBrimeZaEightBallClientGamePlay.timeplayer1giuturn / MAX_DRAW);
					OfflineBrimeZaTotalTimer.totaltime2 -= (int)(OfflineBrimeZaEightBallClientGamePlay.timeplayer2giuturn / MAX_DRAW);
				}
			}
			setclienttimeline = true;
			initflag = true;
		}
		lock (_lock)
		{
			if (OfflineBrimeZaTotalTimer.endgame)
				resettimeline = true;
			if (resettimeline)
			{
				resettimeline = false;
				resetalltimeline();
				if (OfflineBrimeZaTotalTimer.endgame)
					return;
			}
			if (setclienttimeline)
			{
				setclienttimeline = false;
				settimelineforClientPlayer();
			}
		}
	}

	void settimelineforClientPlayer()
	{
		bool player1 = OfflineBrimeZaEightBallClientGamePlay.player1;
		// In tournaments the turn is capped by the shooter's match clock, which runs with it.
		if (ShareNetWork.player.tourId >= 0)
		{
			int total = player1 ? OfflineBrimeZaTotalTimer.totaltime1 : OfflineBrimeZaTotalTimer.totaltime2;
			OfflineBrimeZaTotalTimer.starttotaltime1 = player1;
			OfflineBrimeZaTotalTimer.starttotaltime2 = !player1;
			if (total * MAX_DRAW < timeRemaining)
				timeRemaining = total * MAX_DRAW;
		}
		CancelInvoke();
		InvokeRepeating("decreaseTimeRemaining", BEGIN_TIME, BEGIN_TIME / MAX_DRAW);
		showslider();
	}

	void decreaseTimeRemaining()
	{
		timeRemaining--;
		showslider();
		if (timeRemaining == 25)
		{
			MainListAudio.volume = 1.0f;
			MainListAudio.numsound = 3;
		}
		if (timeRemaining <= 0)
		{
			CancelInvoke();
			treatendtimeline();
		}
	}

	void showslider()
	{
		bool player1 = OfflineBrimeZaEightBallClientGamePlay.player1;
		timelinemasterplayer.GetComponent<UISlider>().value = player1 ? timeRemaining / (MAX_DRAW * MAX_TIME) : 0;
		timelineslaveplayer.GetComponent<UISlider>().value = player1 ? 0 : timeRemaining / (MAX_DRAW * MAX_TIME);
	}

	/// <summary>
	/// A shot already under way is left alone; else the turn is lost: the aim, the stick and the
	/// called pocket are cleared and code 7 is applied as a shot's result is.
	/// </summary>
	static void treatendtimeline()
	{
		OfflineBrimeZaTotalTimer.canceltime = true;
		if (OfflineBrimeZaStick.sticksend || OfflineBrimeZaStick.stickshot || OfflineBrimeZaClientMoveBall.shoted || OfflineBrimeZaClientClickManager.ismovebeforehit != 0)
			return;
		OfflineBrimeZaStick.resetstick();
		if (OfflineBrimeZaStick.isinup || OfflineBrimeZaStick.ismoveup)
		{
			OfflineBrimeZaStick.ismoveup = false;
			OfflineBrimeZaStick.movedownstick();
		}
		OfflineBrimeZaEightBallClientGamePlay.setparabeforeshot();
		OfflineBrimeZaClientClickManager.setInvisibleAll();
		OfflineBrimeZaCallHole.hasselectedhole = -1;
		OfflineBrimeZaEightBallClientGamePlay.needinvisiblecallhole = true;
		OfflineBrimeZaEightBallClientGamePlay.isselecthole = false;
		OfflineBrimeZaEightBallClientGamePlay.hasselecthole = -1;
		OfflineBrimeZaEightBallClientGamePlay.actioncode = OfflineBrimeZaEightBallClientGamePlay.actioncode2 = 7;
		OfflineBrimeZaEightBallClientGamePlay.supactioncode = -1;
		OfflineBrimeZaEightBallClientGamePlay.decision = 7;
		OfflineBrimeZaEightBallClientGamePlay.oldshottype = -1;
		OfflineBrimeZaEightBallClientGamePlay.aftershottime = Time.time;
		OfflineBrimeZaEightBallClientGamePlay.isrecv = true;
	}

	void resetalltimeline()
	{
		OfflineBrimeZaTotalTimer.canceltime = true;
		timeRemaining = MAX_DRAW * MAX_TIME;
		CancelInvoke();
		timelinemasterplayer.GetComponent<UISlider>().value = 0;
		timelineslaveplayer.GetComponent<UISlider>().value = 0;
	}
}
