/*
 * Runs the per-turn shot clock and reacts when it runs out. The clock counts ticks: a full turn is
 * MAX_DRAW × MAX_TIME = 150 ticks, and InvokeRepeating removes one every 0.2 s. The master or
 * slave UISlider shows the fraction left, depending on whether this client may shoot. Update calls
 * reStart once EightBallClientGamePlay.initflag is set, starts the countdown, applies the server's
 * end-of-timeline message under _lock, and watches for a stalled network after a turn times out.
 * Time used in a turn is also tied to TotalTimer's per-player totals, which are charged on resume
 * and cap the turn in tournaments.
 */
using System;
using UnityEngine;
using UnityPluginForWindowsPhone;
public class EightBallTimeLine: MonoBehaviour
{
    /// <summary>
    /// Delay in seconds before the first tick; the tick interval is BEGIN_TIME / MAX_DRAW = 0.2 s.
    /// </summary>
    public const float BEGIN_TIME=1;
    public float MAX_TIME=30.0f;
    /// <summary>
    /// Ticks per second, so timeRemaining / MAX_DRAW is seconds.
    /// </summary>
    public readonly float MAX_DRAW = 5.0f;
    public static int hostplayer = 0;
    public static bool initflag = false;
    public static bool initsafetime=false;
    /// <summary>
    /// Update holds this while it reads and clears the reset and end-of-timeline flags.
    /// </summary>
    public static UnityEngine.Object _lock = new UnityEngine.Object();
	void OnEnable ()
	{
		resetstaticvar ();
		initflag = false;
		MAX_TIME = 30.0f;
	}
    void reStart() {
       
        resetalltimeline();
        // A negative playcontrol.timeremain starts a full turn. Otherwise the saved remainder
        // loses 5 ticks for each second since ShareNetWork.timevaogameplay.
        if (playcontrol.timeremain < 0)
        {
            timeRemaining = MAX_DRAW * MAX_TIME;
        }
        else
        {
            float vaoto = Time.time - ShareNetWork.timevaogameplay;
            timeRemaining = playcontrol.timeremain;
            timeRemaining -= MAX_DRAW * (vaoto);
            if (timeRemaining < 0) timeRemaining = 0;
            // Seconds already used in this turn, charged to the total of whoever is shooting. A
            // remainder of 100 ticks after 4 s gives 80 ticks, and (150 - 80) / 5 = 14.
            int totalminus=(int)(((MAX_DRAW * MAX_TIME) - timeRemaining)/MAX_DRAW);
          
            if (EightBallClientGamePlay.isshootable)
            {
                TotalTimer.totaltime1 -= totalminus;
				if(TotalTimer.totaltime1 < 0) TotalTimer.totaltime1 = 0;
            }
            else
            {
                TotalTimer.totaltime2-=totalminus;
				if(TotalTimer.totaltime2 < 0) TotalTimer.totaltime2 = 0;
            }
			myDebug.mDebug(1, " xuly totaltime endtimline luc xuly timeremain"+TotalTimer.totaltime1 +" "+TotalTimer.totaltime2);
		}

        timelinemasterplayer.GetComponent<UISlider>().value = 0;
        timelineslaveplayer.GetComponent<UISlider>().value = 0;
        resettimeline = false;
        hostplayer = playcontrol.hostplayer;
        // The countdown is armed only when time is left and iscasereconnectshouldshot is not set;
        // that flag is cleared here once used.
        if (!playcontrol.iscasereconnectshouldshot)
        {
            if (timeRemaining > 0)
            {
                setclienttimeline = true;
            }
        }
        else {
            setclienttimeline = false;
            playcontrol.iscasereconnectshouldshot = false;
        }
        
        hasendtimeline = stopstick = false;
        invokenum = 0;
        // -100 disarms both network watchdogs; any positive value is a start time.
        checklownetwork = checklownetwork2 = -100.0f;
        Messenger.isrecv17 = false;
        // Update sets initsafetime to true 0.25 s after this.
        safetime = Time.time;
        init = true;
    }
    /// <summary>
    /// Ticks left in the turn; -1 after resetstaticvar.
    /// </summary>
    public static float timeRemaining ;
    public static bool resettimeline=false;
    public static bool setclienttimeline=false;
    public static bool newtimeline=false;
    public static bool newclienttimeline=false;
    public static bool init=false;
    public static bool hasendtimeline=false;
    public static bool stopstick=false;
    public static int invokenum = 0;
	public static float checklownetwork; 
	public static float checklownetwork2; 
	public static float safetime;
    public GameObject timelineslaveplayer;
    public GameObject timelinemasterplayer;
    public static void resetstaticvar() {
        timeRemaining = -1.0f;
        resettimeline = setclienttimeline= false;
        hostplayer = 0;
        initsafetime = stopstick = initflag = init = false;
        hasendtimeline = false;
        invokenum = 0;
        safetime = -1f;
    }
    void Update()
    {
        // On the first frame after gameplay init, runs reStart, and raises an empty remainder to 3
        // ticks.
        if (!initflag) { 
			if (!EightBallClientGamePlay.initflag) return;
            reStart();
            initflag = true;
            if (timeRemaining <= 0) timeRemaining = 3.0f;
        }
        if (safetime > 0 && !initsafetime && Time.time - safetime > 0.25f)
            initsafetime = true;
		lock (_lock) {
			// At game end the clock is reset every frame and nothing else in the lock runs.
			if(TotalTimer.endgame)
				resettimeline = true;
			if(resettimeline){
				resetalltimeline();
				resettimeline=false;
				if(TotalTimer.endgame)
					return;
			}
			// Starts the countdown unless the server's end-of-timeline message is pending.
			if (setclienttimeline && !Messenger.isrecvforendtimeline) {
				hasendtimeline = false;
				Stick.sticksend = false;
				stopstick = true;
				settimelineforClientPlayer ();
				setclienttimeline = false;
			}
			// The server closed the turn: the clock stops, both totals are taken from the message,
			// and its action code goes to the gameplay. Host 1 takes tt1 and tt2 as they are,
			// while host 2 swaps them.
			if (initflag && Messenger.isrecvforendtimeline) {
				Messenger.isrecvforendtimeline = false;
				resetalltimeline ();
				if (playcontrol.hostplayer == 1) {
					if (TotalTimer.totaltime1 != Messenger.tt1) {
						TotalTimer.totaltime1 = Messenger.tt1;
					}
					if (TotalTimer.totaltime2 != Messenger.tt2) {
						TotalTimer.totaltime2 = Messenger.tt2;
					}
					
				} else if (playcontrol.hostplayer == 2) {
					if (TotalTimer.totaltime1 != Messenger.tt2) {
						TotalTimer.totaltime1 = Messenger.tt2;
					}
					if (TotalTimer.totaltime2 != Messenger.tt1) {
						TotalTimer.totaltime2 = Messenger.tt1;
					}
				}
				EightBallClientGamePlay.actioncode = Messenger.code;
                EightBallClientGamePlay.supactioncode = -1;
				EightBallClientGamePlay.decision = 7;
                EightBallClientGamePlay.oldshottype = -1;
                // Action codes 6 and 7 also set EightBallClientGamePlay.isrecv.
                if (EightBallClientGamePlay.actioncode == 6 || EightBallClientGamePlay.actioncode==7)
                {
                    EightBallClientGamePlay.isrecv = true;
                }
			} 
		}
		// A finished game or a new shot disarms the watchdog. If 8 s pass after treatendtimeline
		// with no new shot, a notice is queued in arraymes and the second stage is armed. If 8 s
		// more pass, the UDP session is dropped with setnullUDP.
		if (EightBallClientGamePlay.isfinished || EightBallClientGamePlay.isnewshot) {
			checklownetwork = -100.0f;
			checklownetwork2 = -100.0f;
		}
		else if (Time.time - checklownetwork2 > 8.0f && checklownetwork2 > 0 && !EightBallClientGamePlay.isnewshot) {
			checklownetwork2 = -100.0f;
			myDebug.mDebug(1,"\n---Timeout, reconnect do ko thay server gui timeline moi ve\n");
			ShareNetWork.session.setnullUDP ();
		}
		else if (Time.time - checklownetwork > 8.0f && checklownetwork > 0 && !EightBallClientGamePlay.isnewshot) {
			checklownetwork = -100.0f;
			checklownetwork2 = Time.time;
			EightBallClientGamePlay.arraymes.Add (VN.ketnoibichamxindoi);
		}
	}

    /// <summary>
    /// Runs every 0.2 s while the opponent shoots, and the slider shows timeRemaining / 150. At 25
    /// ticks (5 s left), sound 3 is queued at full volume.
    /// </summary>
    void decreaseTimeRemainingforSlavePlayer()
    {
        timeRemaining--;
        timelineslaveplayer.GetComponent<UISlider>().value = 1f / (MAX_DRAW * MAX_TIME) * timeRemaining;
        if (timeRemaining == 25)
        {
            MainListAudio.volume = 1.0f;
            MainListAudio.numsound=3;
        }
        if (timeRemaining <= 0)
        {
            timeElapsed();
        }
    }
    /// <summary>
    /// Same tick for this client's own turn, shown on the master slider.
    /// </summary>
    void decreaseTimeRemainingforMasterPlayer()
    {
        timeRemaining--;
        timelinemasterplayer.GetComponent<UISlider>().value = 1f / (MAX_DRAW * MAX_TIME) * timeRemaining;
        if (timeRemaining == 25)
        {
            MainListAudio.volume = 1.0f;
            MainListAudio.numsound = 3;
        }
        if (timeRemaining <= 0)
        {
            timeElapsed();
        }
    }
    void resettimeRemaining()
    {
        timeRemaining = MAX_DRAW*MAX_TIME;
    }
    /// <summary>
    /// Stops the countdown and lowers the stick if it is raised, then runs the shared end-of-turn
    /// handling.
    /// </summary>
    void timeElapsed()
    {
		Stick.resetstick ();
        if (Stick.isinup || Stick.ismoveup)
        {
            Stick.ismoveup = false;
            Stick.movedownstick();
        }
        hasendtimeline = true; 
		invokenum=0;
		CancelInvoke();
        treatendtimeline();
    }
    /// <summary>
    /// Does nothing more when a shot is already under way (stick sent or shot, or
    /// ClientMoveBall.shoted). Otherwise it clears the pocket selection and starts the network
    /// watchdog by stamping checklownetwork.
    /// </summary>
    public static void treatendtimeline()
    {
        TotalTimer.canceltime = true;
        if (Stick.sticksend || Stick.stickshot || ClientMoveBall.shoted)
            return;
        EightBallClientGamePlay.setparabeforeshot();
        ClientClickManager.setInVisibleAll();
        if (CallHole.hasselectedhole != -1)
        {
            CallHole.hasselectedhole = -1;
        }
        EightBallClientGamePlay.needinvisiblecallhole = true;
        EightBallClientGamePlay.isselecthole = false;
        EightBallClientGamePlay.hasselecthole = -1;
        EightBallTimeLine.checklownetwork = Time.time;
      
    }
    
    /// <summary>
    /// Returns to a full 150-tick clock with both sliders empty and no countdown running.
    /// </summary>
    void resetalltimeline()
    {
		TotalTimer.canceltime = true;
		timeRemaining = MAX_DRAW * MAX_TIME;
        invokenum = 0;
        CancelInvoke();
        timelinemasterplayer.GetComponent<UISlider>().value = 0;
        timelineslaveplayer.GetComponent<UISlider>().value = 0;
    }

    /// <summary>
    /// In a tournament (tourId &gt;= 0) the turn is capped by the shooter's remaining total, so
    /// totaltime1 = 10 limits it to 50 ticks.
    /// </summary>
    void settimelineforClientPlayer()
    {

		if (ShareNetWork.player.tourId>=0) {
			if (EightBallClientGamePlay.isshootable) {
				TotalTimer.starttotaltime1 = true;
				if (TotalTimer.totaltime1*MAX_DRAW < timeRemaining) {
				timeRemaining=(int)TotalTimer.totaltime1*MAX_DRAW;
				}
			} else {
				TotalTimer.starttotaltime2 = true;
				if (TotalTimer.totaltime2*MAX_DRAW < timeRemaining) {
				timeRemaining=(int)TotalTimer.totaltime2*MAX_DRAW;
				}
			}
		}
			
        // Starts the tick for the side that is shooting. If invokenum shows a countdown was
        // already started, setnullUDP is called on the session.
        if (EightBallClientGamePlay.isshootable)
        {
            InvokeRepeating("decreaseTimeRemainingforMasterPlayer", BEGIN_TIME, BEGIN_TIME/MAX_DRAW); 
            timelinemasterplayer.GetComponent<UISlider>().value = 1f / (MAX_DRAW * MAX_TIME) * timeRemaining;
            timelineslaveplayer.GetComponent<UISlider>().value = 0;
            if (invokenum != 0)
            {
                ShareNetWork.session.setnullUDP();
            }
            invokenum = 1;
        }
        else
        {
            InvokeRepeating("decreaseTimeRemainingforSlavePlayer", BEGIN_TIME, BEGIN_TIME/MAX_DRAW);    
            timelinemasterplayer.GetComponent<UISlider>().value = 0;
            timelineslaveplayer.GetComponent<UISlider>().value = 1f / (MAX_DRAW * MAX_TIME) * timeRemaining;
            if (invokenum != 0)
            {
                ShareNetWork.session.setnullUDP();
            }
            invokenum = 2;
        }
    }
   
}
