/*
 * Runs one offline eight-ball match between the local player (player1) and a second side whose
 * turns drive the AI flags in OfflineBrimeZaClientClickManager. Almost all state is static and
 * shared with the other OfflineBrimeZa classes: OnEnable clears it, and Update waits for
 * OfflineBrimeZaControl.initcontrol and the ball objects before reStart either restores a saved
 * match from PlayerPrefs or saves a fresh one. After each shot, setparaaftershot gives the
 * pocketing results to the game rule and turns its decision into an action code. doneaftershot
 * then either flags Update to apply the turn change two seconds later or, for a finished game,
 * sends message 75 and starts a network watchdog. Each applied non-final shot is written back to
 * PlayerPrefs and sent as message 74, and queued strings in arraymes are shown one at a time by
 * the CallMessage coroutine.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityPluginForWindowsPhone;
public class OfflineBrimeZaEightBallClientGamePlay : MonoBehaviour, goitin74Listener,brimezaendcodeListener{
	/// <summary>
	/// Base delay of the watchdog in Update: the first warning comes TIMEOUT after an end-game
	/// send, the second 2*TIMEOUT after that, and the UDP session is nulled TIMEOUT later, so 4 + 8
	/// + 4 = 16 seconds in all unless a reply callback or isfinished stops it.
	/// </summary>
	private const float TIMEOUT = 4.0f;
	public GameObject StickScene;
	public GameObject totalObject, loadingObject;
	public Sprite[] StickTable ;
	/// <summary>
	/// reStart sets one of these true and the other false, and Update swaps both together. player1
	/// selects the local stick in setstickuser and gates saveshootinfo.
	/// </summary>
	public static bool player1 = false, player2 = false;
	/// <summary>
	/// Group assignment: true means that side plays balls 1-7 (smallball), false balls 9-15
	/// (bigball); the flags only matter once isselectball is true.
	/// </summary>
	public static bool selectballforfirstplayer = false, selectballforsecondplayer = false;
	public int shottype = 0;
	public static GameObject gamemes, gamemenumng;
	public static OfflineBrimeZaMessageManager msgmng;
	public static OfflineLowAIBallMenuManager menumng;
	public static bool penalty = false, endgameplayer1 = false, endgameplayer2 = false;
	public static bool isrecv = false;
	/// <summary>
	/// actioncode is the rule's verdict for the last shot, remapped by getAction and replaced by 11
	/// or 12 when groups are assigned; Update's after-shot block switches on it, and decision picks
	/// the texts in showmesaftershot.
	/// </summary>
	public static int actioncode, actioncode2, supactioncode, decision;
	public static int oldshottype;
	public static bool isnewshot = false;
	public static int firstmoveadv;
	public static bool penaltyadv = false;
	public static bool isselectball = false;
	public static bool isrecvreqendgame = false, reqendgame = false;
	public static float wintime, quittime;
	public static bool isrestart = false;
	public static bool iswaitingaftershot = false;
	public bool needsynshot = false;
	public static int turnnum = 0;
	/// <summary>
	/// NaN until reStart copies the cue ball's transform; it is refreshed after each shot and used
	/// as the centre for initPointInCircle.
	/// </summary>
	public static Vector3 cueballpos = new Vector3(Single.NaN,Single.NaN,Single.NaN);
	public static bool initflag = false, batmes = true;
	/// <summary>
	/// smallball[i] stays true while ball i+1 is still on the table, and bigball[i] while ball i+9
	/// is; setsmallbigball clears them and checkendball tests whether all are false.
	/// </summary>
	public static bool[] smallball = new bool[7], bigball = new bool[7];
	/// <summary>
	/// Watchdog timestamps in Time.time; -100 means that stage is idle.
	/// </summary>
	public static float checklownetwork2, checklownetwork, checklownetwork3;
	public static OfflineBrimeZaEightBallGameRule gamerule;
	public static float aftershottime;
	public static bool isdoistick = false;

	public static float gameplay_timeRemaining;
	
	public static float timeplayer1giuturn=0, timeplayer2giuturn=0;

	public static int isshooting=0, virisshooting=0;

	private bool isrecvendgame = false;
	public GameObject poker, callpoker1, callpoker2, callpoker3, callpoker4, callpoker5, callpoker6;
	public GameObject p1, p2, p3, p4, p5, p6;
	
	public GameObject sFrameMessage, stvMessage, sPivotOnMessage, sPivotOffMessage;
	public GameObject bgwinmes, scriptdisable;

	/// <summary>
	/// FIFO of message strings; Update starts CallMessage when it is non-empty and no message is on
	/// screen.
	/// </summary>
	public static List<String> arraymes = new List<string>();
	public static bool messageon = true;

	/// <summary>
	/// nbih is how many balls the last shot pocketed and localbih holds their numbers in pocketing
	/// order; both drive the six ball-menu slots.
	/// </summary>
	public static int nbih=0,tempnbih=0;	
	public static int[] localbih = null, templocalbih=null;
	public static bool localnewballinhole=false, localball0inhole=false, localball8inhole=false, localsmallballinwall = false, localbigballinwall = false;
	public static int localballfirsttouch = 0, localnumberballinhole = 0, localnumberballinwall = 0;
	public static bool isinsaveinfo=false;
	private bool isquitgame = false;
	private string nickxinthua;
	private bool isxinthua;
	public static int tourid;
	public static bool needinvisiblecallhole;
	public static int hasselecthole;
	public static bool isselecthole;
	public static Message sendmessage;
	public static Message sendmessage74;
	public static int needsendmes;
	public static int needsendmes74;
	public static float timeneedsendmes;
	public static float timeneedsendmes74;
	/// <summary>
	/// Held while a UDP message is sent and stored in sendmessage or sendmessage74, so the two
	/// sends do not interleave.
	/// </summary>
	public static object locksend = new object();
	/// <summary>
	/// Marks all 14 group balls as on the table; reStart calls it before any restore overwrites the
	/// arrays.
	/// </summary>
	public void initsbb(){
		for (int i=0; i<7; i++) {
			smallball[i]=true;
			bigball[i]=true;
		}
	}

	/// <summary>
	/// Clears the static state left by a previous match and finds the message and menu managers by
	/// GameObject name; the match itself is set up later from Update, once the controls and balls
	/// are ready.
	/// </summary>
	void OnEnable(){
		resetstaticvar ();
		wintime = -100.0f;
		arraymes.Clear ();
		isrestart = false;
		isrecvendgame = false;
		initflag = false;
		gamemes = GameObject.Find ("BallMesScript");
		msgmng = gamemes.GetComponent<OfflineBrimeZaMessageManager> ();
		gamemenumng = GameObject.Find ("BallMenuScript");
		menumng = gamemenumng.GetComponent<OfflineLowAIBallMenuManager> ();
	}
	/// <summary>
	/// initflag stops Update from calling init again until resetstaticvar clears it.
	/// </summary>
	private void init(){
		reStart ();
		initflag = true;
	}

	public static void setrestart(){
		isrestart = true;
	}

	/// <summary>
	/// Builds the turn state for a match. Defaults come first, then either the PlayerPrefs restore,
	/// which may overwrite any of them, or a fresh save; the stick, cue ball position and aiming
	/// circle come last because they depend on which side is to play.
	/// </summary>
	private void reStart(){
		initsbb ();
		arraymes.Clear ();
		isrestart = false;
		// Registers this object with the messenger so the callbacks donequitgame and donegoitin74
		// below are reached.
		ShareNetWork.session.itsMessenger.setBrimeZaEndCodeListener (this);
		ShareNetWork.session.itsMessenger.setgoitin74Listener (this);
		shottype = EightBallShotType.FIRST_SHOT;
		gamerule = new OfflineBrimeZaEightBallGameRule (shottype);
		isshooting = virisshooting = 0;
		isrecvreqendgame = false;
		isselectball = false;
		penalty = false;
		isquitgame = false;
		endgameplayer1 = false;
		endgameplayer2 = false; oldshottype = -1;
		wintime = quittime = -100.0f;
		checklownetwork3 = checklownetwork2 = checklownetwork = -100.0f;
		isfinished = false;
		isrecv = false;
		messageon = false;
		OfflineBrimeZaEightBallMoveCueBall.firstmove = 1;
		firstmoveadv = 1;
		penaltyadv = false;
		turnnum = 1;
		isnewshot = true;
		// ShareNetWork.virfirstturn decides who breaks; a restore below may override it.
		if (ShareNetWork.virfirstturn) {
			player1 = true; player2 = false; 
		}
		else {
			player1 = false; player2 = true;
		}
		nbih=0;
		// Six slots, matching the six ball-menu entries redrawn in Update.
		localbih = new int[6] { 0, 0, 0, 0, 0, 0 };
		localballfirsttouch = 0;
		localnumberballinhole = 0;
		localnumberballinwall = 0;
		supactioncode = -2;
		needsynshot = false;
		iswaitingaftershot = false;
		needsendmes = 0;
		timeneedsendmes = -1.0f;
		needsendmes74 = 0;
		timeneedsendmes74 = -1.0f;
		isselecthole = false; needinvisiblecallhole = false;
		isxinthua=false;
		hasselecthole = -1;
		isinsaveinfo=false;
		batmes=true;
		EightBallClientGamePlay.batmes = true;
		OfflineBrimeZaTotalTimer.totaltime1=180; OfflineBrimeZaTotalTimer.totaltime2=180;
		timeplayer1giuturn = timeplayer2giuturn = 0;
		// Restore runs only when a save exists and loadvirdatafirsttime is 0. A fresh match saves
		// at once, sets loadvirdata and clears loadvirdatafirsttime, so later sessions resume it.
		if (ShareNetWork.virtualuser && PlayerPrefs.GetInt("loadvirdata",0)==1 && PlayerPrefs.GetInt("loadvirdatafirsttime",0)==0) {
			// Each value was written as a string by savevirtualinfo, so Boolean.Parse reads the
			// "True"/"False" text produced there; an absent key yields an empty string, which
			// makes the parse throw.
			shottype = int.Parse (PlayerPrefs.GetString("shottype"));
			gamerule.shottype = shottype;
			player1 = Boolean.Parse(PlayerPrefs.GetString("player1"));
			player2 = Boolean.Parse(PlayerPrefs.GetString("player2"));
			penalty = Boolean.Parse(PlayerPrefs.GetString("penalty"));
			isselectball = Boolean.Parse(PlayerPrefs.GetString("isselectball"));
			selectballforfirstplayer = Boolean.Parse(PlayerPrefs.GetString("selectballforfirstplayer"));
			selectballforsecondplayer = Boolean.Parse(PlayerPrefs.GetString("selectballforsecondplayer"));
			endgameplayer1 = Boolean.Parse(PlayerPrefs.GetString("endgameplayer1"));
			endgameplayer2 = Boolean.Parse(PlayerPrefs.GetString("endgameplayer2"));
			OfflineBrimeZaEightBallMoveCueBall.firstmove = int.Parse(PlayerPrefs.GetString("firstmove"));
			hasselecthole = int.Parse(PlayerPrefs.GetString("hasselecthole"));
			tourid = int.Parse(PlayerPrefs.GetString("tourid"));
			// Each group is stored as seven space-separated booleans and pushed into the game rule
			// so both copies agree.
			String[] sbb = (PlayerPrefs.GetString("smallball")).Split(' ');
			for (int i=0; i<7; i++) {
				smallball[i] = Boolean.Parse(sbb[i].Trim());
			}
			gamerule.setsmallball(smallball);
			String[] bbb = (PlayerPrefs.GetString("bigball")).Split(' ');
			for (int i=0; i<7; i++) {
				bigball[i] = Boolean.Parse(bbb[i].Trim());
			}
			gamerule.setbigball(bigball);
			// Only the first nbih entries are stored; the rest of localbih keeps the zeros set
			// above.
			nbih = int.Parse ((PlayerPrefs.GetString ("nbih")).Trim());
			string[] bihbih = (PlayerPrefs.GetString ("localbih")).Split (' ');
			for (int i=0; i<nbih; i++) {
				localbih[i] = int.Parse(bihbih[i]);
			}
			// Rebuilds the pocketed-ball menu: slot i+1 shows ball localbih[i] for the first nbih
			// slots and is hidden otherwise.
			for (int i=0; i<6; i++) {
				if (i < nbih) {
					msgmng.setBallMenuVisible(i+1);
					msgmng.setVisible(localbih[i]);
					msgmng.setBallPos(localbih[i],i+1);
				}
				else msgmng.setBallMenuInvisible(i+1);
			}

			if(isselectball){
				menumng.setVisiblaAll();
				menumng.setrightpos(selectballforsecondplayer,1);
				menumng.setrightpos(selectballforfirstplayer,2);
				displayball();
			}


			gameplay_timeRemaining = float.Parse((PlayerPrefs.GetString ("timeline")).Trim());
			DateTime timesaved = DateTime.Parse(PlayerPrefs.GetString("playtime"));
			if (ShareNetWork.player.tourId >= 0) {
				OfflineBrimeZaTotalTimer.totaltime1 = int.Parse((PlayerPrefs.GetString ("totaltimer1","1")).Trim());
				OfflineBrimeZaTotalTimer.totaltime2 = int.Parse((PlayerPrefs.GetString ("totaltimer2","1")).Trim());
			}
			// interval is the whole seconds since the save, rounded up, and each second costs 5
			// timeline units below.
			float interval = (float)Math.Ceiling((DateTime.Now-timesaved).TotalSeconds);
			// Local player's turn: if the clock survives the absence it is reduced but never below
			// 35, e.g. saved 148 and 10 s away gives 148 - 50 = 98; otherwise the turn passes to
			// player2 and the overrun is split below.
			if (player1) {
				if (gameplay_timeRemaining - 5.0f*interval > 0) {
					gameplay_timeRemaining -= 5.0f*interval;
					if (gameplay_timeRemaining < 35.0f) gameplay_timeRemaining = 35.0f;
					isshooting = PlayerPrefs.GetInt("isshooting",0);
				}
				else {
					player1 = false; player2 = true;
					// With saved 148: 40 s away gives 200 - 148 - 115 = -63, so timeplayer1giuturn
					// = 148 and the clock becomes 148 + 150 - 200 = 98; 60 s away gives 300 - 148
					// - 115 = 37, so timeplayer1giuturn = 2*37/3 ≈ 24.7 and the clock is 35.
					if (5*interval - gameplay_timeRemaining-115.0f >= 0) {
						timeplayer1giuturn = 2*(5*interval - gameplay_timeRemaining-115.0f)/3;
						gameplay_timeRemaining = 35.0f;
					}
					else {
						timeplayer1giuturn = gameplay_timeRemaining;
						gameplay_timeRemaining = gameplay_timeRemaining+150.0f-5.0f*interval;
						timeplayer2giuturn = gameplay_timeRemaining;
					}
					OfflineBrimeZaClientClickManager.useraovuasangturn=true;
				}
			} else {
				// Second side's turn: any overrun is recorded as two thirds of it, e.g. saved 148
				// and 40 s away gives 2*(200 - 148)/3 ≈ 34.7, and the clock is reduced and clamped
				// to 35 without changing turns.
				if (5*interval - gameplay_timeRemaining >= 0) {
					timeplayer1giuturn = 2*(5*interval - gameplay_timeRemaining)/3;
				}
				gameplay_timeRemaining -= 5.0f*interval;
				if (gameplay_timeRemaining < 35.0f) gameplay_timeRemaining = 35.0f;
				if (player2) {
					OfflineBrimeZaClientClickManager.useraovuasangturn=true;
					virisshooting = PlayerPrefs.GetInt("virisshooting",0);
					// In a tournament, a second-side shot flagged at save time sets the AI to
					// shoot at once.
					if(virisshooting==1 && ShareNetWork.player.tourId >= 0){
						OfflineBrimeZaClientClickManager.useraovuasangturn=false;
						OfflineBrimeZaClientClickManager.AIwillshoot = true; OfflineBrimeZaClientClickManager.chodanh = true;
					}
				}
				else OfflineBrimeZaClientClickManager.useraovuasangturn=false;
			}
			// Restores call-hole mode for tours above 1: the side to play picks a hole only once
			// its group is cleared, and a hole already picked (hasselecthole != -1) is redrawn and
			// closes picking mode.
			if (tourid > 1 && !isfinished) {
				if(player1){
					if(endgameplayer1) isselecthole = true;
					else isselecthole = false;
				}
				else if(player2) {
					if(endgameplayer2) isselecthole = true;
					else isselecthole = false;
				}
				if(isselecthole){
					setcolorallholes(new Color(0,200,200));
					poker.SetActive(true);
					OfflineBrimeZaCallHole.cantouch = true;
				}
				if(hasselecthole!=-1){
					isselecthole = false; poker.SetActive(false);
					OfflineBrimeZaCallHole.hasselectedhole = hasselecthole;
					setcallpoker(hasselecthole);
				}
				else{
					OfflineBrimeZaCallHole.hasselectedhole = -1;
					if(isselecthole && player2) {
						// Starts the AI's hole-pick timer when the second side still has to
						// choose.
						OfflineBrimeZaCallHoleAI.AISelectHoleTime = Time.time;
					}
				}
			}
		}
		else{
			// Fresh match: the tour id comes from the table and the opening message depends on who
			// breaks.
			tourid = ShareNetWork.player.table.tourid;
			if (player1) {
				arraymes.Add(VN.chaomungbanthamgiachoibanphabong);
			}
			else {
				arraymes.Add(VN.chaomungbanthamgiachoidoithuphabong);
			}
			// Saved with firsttime = true, so the timeline is stored as 148 rather than the live
			// timer.
			savevirtualinfo(true);
			PlayerPrefs.SetInt("loadvirdata",1);
			PlayerPrefs.SetInt("loadvirdatafirsttime",0);
		}
		// The stick is lowered on the second side's turn and raised on the local player's, as
		// stickmoveaftershot does after each shot.
		if(player2){
			if(OfflineBrimeZaStick.isinup || OfflineBrimeZaStick.ismoveup){
				OfflineBrimeZaStick.ismoveup = false;
				OfflineBrimeZaStick.movedownstick();
			}
		}
		else{
			if(OfflineBrimeZaStick.isindown || OfflineBrimeZaStick.ismovedown){
				OfflineBrimeZaStick.ismovedown = false;
				OfflineBrimeZaStick.moveupstick();
			}
		}
		setstickuser (player1);
		cueballpos = OfflineBrimeZaClientMoveBall.Ball [0].transform.position;
		// The aiming circle starts at angle 0 around the cue ball; after each shot Update rebuilds
		// it with the current alpha.
		OfflineBrimeZaAssemblyCSharp.vmath.initPointInCircle (OfflineBrimeZaClientClickManager.MAX_ANGLE_DIVIDE, OfflineBrimeZaClientClickManager.CUR_MAGNITUDE, cueballpos.x, cueballpos.y, 0.0f);
		OfflineBrimeZaClientClickManager.corcueball3d = cueballpos;
		endruniteew=false;
	}

	/// <summary>
	/// Returns every shared static to its idle value (turnnum -1, timers -100, groups unassigned,
	/// gamerule null) so the next match starts clean; it is called from OnEnable and from
	/// winlosegame.
	/// </summary>
	public static void resetstaticvar(){
		// Each call increments ShareNetWork.vuachoidon when simpleplayId is non-negative, so both
		// OnEnable and winlosegame add one.
		if(ShareNetWork.player.simpleplayId >= 0)
		{
			ShareNetWork.vuachoidon++;
		}
		batmes = true;
		gamerule = null;
		player1 = false; player2 = false;
		isrecvreqendgame = false;
		isselectball = false;
		penalty = false;
		endgameplayer1 = false; endgameplayer2 = false; oldshottype = -1;
		timeplayer1giuturn = timeplayer2giuturn = 0;
		wintime = quittime = -100.0f;
		checklownetwork3 = checklownetwork2 = checklownetwork = -100.0f;
		isfinished = false;
		needsendmes = 0;
		timeneedsendmes = -1.0f;
		needsendmes74 = 0;
		timeneedsendmes74 = -1.0f;
		isrecv = false;
		messageon = false;
		firstmoveadv = 1;
		isshooting = virisshooting = 0;
		penaltyadv = false;
		turnnum = -1;
		isnewshot = false;
		nbih=0;
		localbih=null;
		localballfirsttouch=0;
		localnumberballinhole=0;
		localnumberballinwall = 0;
		supactioncode = -2;
		actioncode = -1; actioncode2 = -1; decision = -1;
		iswaitingaftershot = false;
		tourid = -1;
		isselecthole = false; needinvisiblecallhole = false;
		hasselecthole=-1;
		initflag = false;
		aftershottime = -1.0f;
		isinsaveinfo=false;
	}

	/// <summary>
	/// idstick is 1-based, so stick 1 uses StickTable[0]; true shows the "you" player's stick,
	/// false the "sale" player's.
	/// </summary>
	private void setstickuser(bool isshootable){
		if(isshootable){
			StickScene.GetComponent<SpriteRenderer>().sprite = StickTable [ShareNetWork.player.table.you.idstick - 1];
			OfflineBrimeZaClientClickManager.cuestick.GetComponent<SpriteRenderer>().sprite = StickTable [ShareNetWork.player.table.you.idstick - 1];
		}
		else{
			StickScene.GetComponent<SpriteRenderer>().sprite = StickTable [ShareNetWork.player.table.sale.idstick - 1];
			OfflineBrimeZaClientClickManager.cuestick.GetComponent<SpriteRenderer>().sprite = StickTable [ShareNetWork.player.table.sale.idstick - 1];
		}
	}

	public void resetballmenu(){
		menumng.reStart ();
	}

	/// <summary>
	/// Hides the six pocketed-ball slots and balls 1-16 except 8, which the loop skips at i == 7.
	/// </summary>
	public static void resetmsgmng(){
		for (int i=0; i<6; i++) {
			msgmng.setBallMenuInvisible(i+1);
		}
		for (int i=0; i<16; i++) {
			if(i!=7)
				msgmng.setInvisible(i+1);
		}
	}
	/// <summary>
	/// Shows the marker of called hole hsh (1-6), green when player1 is to play and red otherwise,
	/// and stops further hole touches; a value outside 1-6 shows no marker but still disables
	/// touching.
	/// </summary>
	private void setcallpoker(int hsh){
		if (player1) {
			if (hsh == 1)
				callpoker1.GetComponent<SpriteRenderer>().color = Color.green;
			if (hsh == 2)
				callpoker2.GetComponent<SpriteRenderer>().color = Color.green;
			if (hsh == 3)
				callpoker3.GetComponent<SpriteRenderer>().color = Color.green;
			if (hsh == 4)
				callpoker4.GetComponent<SpriteRenderer>().color = Color.green;
			if (hsh == 5)
				callpoker5.GetComponent<SpriteRenderer>().color = Color.green;
			if (hsh == 6)
				callpoker6.GetComponent<SpriteRenderer>().color = Color.green;
		}
		else{
				if (hsh == 1)
					callpoker1.GetComponent<SpriteRenderer>().color = Color.red;
				if (hsh == 2)
					callpoker2.GetComponent<SpriteRenderer>().color = Color.red;
				if (hsh == 3)
					callpoker3.GetComponent<SpriteRenderer>().color = Color.red;
				if (hsh == 4)
					callpoker4.GetComponent<SpriteRenderer>().color = Color.red;
				if (hsh == 5)
					callpoker5.GetComponent<SpriteRenderer>().color = Color.red;
				if (hsh == 6)
					callpoker6.GetComponent<SpriteRenderer>().color = Color.red;
		}
		OfflineBrimeZaCallHole.cantouch = false;
		if (hsh == 1)
			callpoker1.SetActive (true);
		if (hsh == 2)
			callpoker2.SetActive (true);
		if (hsh == 3)
			callpoker3.SetActive (true);
		if (hsh == 4)
			callpoker4.SetActive (true);
		if (hsh == 5)
			callpoker5.SetActive (true);
		if (hsh == 6)
			callpoker6.SetActive (true);
	}

	/// <summary>
	/// Called before a shot is played: clears the pocket menu, restarts the timeline, ends cue-ball
	/// placement and clears the penalty and new-shot flags.
	/// </summary>
	public static void setparabeforeshot(){
		resetmsgmng ();
		OfflineBrimeZaEightBallTimeLine.resettimeline = true;
		OfflineBrimeZaEightBallMoveCueBall.firstmove = 0;
		OfflineBrimeZaEightBallMoveCueBall.setInvisibleAll ();
		penalty = false;
		OfflineBrimeZaHitPoint.needreset = true;
		isnewshot = false;
		MainListAudio.numsound=100;
	}

	/// <summary>
	/// Entry point for a finished shot; bih holds the numberballinhole pocketed ball numbers and
	/// bot the numberballouttable balls that left the table. Order matters: off-table balls are put
	/// back first, the 8-ball call is checked before the rule sees ball0inhole, and oldshottype is
	/// captured before updateshottype may advance it.
	/// </summary>
	public static void setparaaftershot(int ballfirsttouch, bool newballinhole, bool ball0inhole, int numberballinhole, bool ball8inhole, int[] bih, int numberballinwall, bool smallballinwall, bool bigballinwall, int holeball8in, int numberballouttable, int[] bot){
		for (int i = 0; i < numberballouttable; i++) {
			int now = bot [i];
			OfflineBrimeZaAssemblyCSharp.myProgram.balls.ball [now].in_game = 1;
			OfflineBrimeZaClientMoveBall.Ball [now].GetComponent<Renderer> ().enabled = true;
			OfflineBrimeZaClientMoveBall.BallShadow [now].SetActive (true);
			// Physics coordinates map to scene units as x*10 + 1.25 and y*10; the shadow sits at z
			// = -1.
			OfflineBrimeZaClientMoveBall.Ball [now].transform.position = new Vector3 (OfflineBrimeZaAssemblyCSharp.myProgram.balls.ball[now].r.x * 10 + 1.25f, OfflineBrimeZaAssemblyCSharp.myProgram.balls.ball[now].r.y * 10, 0);
			OfflineBrimeZaClientMoveBall.BallShadow [now].transform.position = new Vector3 (OfflineBrimeZaAssemblyCSharp.myProgram.balls.ball[now].r.x * 10 + 1.25f, OfflineBrimeZaAssemblyCSharp.myProgram.balls.ball[now].r.y * 10, -1);
			OfflineBrimeZaClientMoveBall.flag [now] = false;
		}

		// When the 8 drops after a hole was called, a mismatch is scored as if the cue ball were
		// pocketed. holeball8in and the called hole are paired 1↔5, 2↔2, 3↔4, 4↔3, 5↔1, 6↔6:
		// called 5 with the 8 in hole 1 changes nothing, while called 2 with the 8 in hole 1
		// forces ball0inhole true.
		if (ball8inhole && OfflineBrimeZaCallHole.hasselectedhole != -1) {
			if (holeball8in == 1 && OfflineBrimeZaCallHole.hasselectedhole != 5 && !ball0inhole) {
				ball0inhole = true;
			} else
			if (holeball8in == 2 && OfflineBrimeZaCallHole.hasselectedhole != 2 && !ball0inhole) {
				ball0inhole = true;
			} else
			if (holeball8in == 3 && OfflineBrimeZaCallHole.hasselectedhole != 4 && !ball0inhole) {
				ball0inhole = true;
			} else
			if (holeball8in == 4 && OfflineBrimeZaCallHole.hasselectedhole != 3 && !ball0inhole) {
				ball0inhole = true;
			} else
			if (holeball8in == 5 && OfflineBrimeZaCallHole.hasselectedhole != 1 && !ball0inhole) {
				ball0inhole = true;
			} else
			if (holeball8in == 6 && OfflineBrimeZaCallHole.hasselectedhole != 6 && !ball0inhole) {
				ball0inhole = true;
			}
			else if(holeball8in == -1){
				ball0inhole = true;
			}
		}
		
		gamerule.setAllParas (ballfirsttouch, newballinhole, ball0inhole, numberballinhole, ball8inhole, bih, numberballinwall, smallballinwall, bigballinwall);
		cueballpos = OfflineBrimeZaClientMoveBall.Ball [0].transform.position;
		// Clearing the call and raising needinvisiblecallhole makes the next Update hide poker
		// and, since the call is now -1, all six markers.
		if(OfflineBrimeZaCallHole.hasselectedhole != -1){
			needinvisiblecallhole = true;
			OfflineBrimeZaCallHole.hasselectedhole = -1;
		}
		isselecthole = false; hasselecthole = -1;
		nbih = numberballinhole;
		localbih = bih;
		// Marks every pocketed group ball as gone in smallball and bigball before the end-game
		// checks in updateshottype.
		setsmallbigball (localbih,nbih);
		localballfirsttouch = ballfirsttouch;
		localnewballinhole = newballinhole;
		localball0inhole = ball0inhole;
		localball8inhole = ball8inhole;
		localsmallballinwall = smallballinwall;
		localbigballinwall = bigballinwall;
		localnumberballinwall = numberballinwall;
		// Only the side whose turn it was is judged, using its own end-game flag and group;
		// actioncode2 is preset to 5 before getAction replaces it.
		if (player1) {
			decision = gamerule.getDecision (endgameplayer1, selectballforfirstplayer);
			actioncode = gamerule.getActionAfterDecision (decision, endgameplayer1);
			actioncode2 = 5;
		}
		if (player2) {
			decision = gamerule.getDecision (endgameplayer2, selectballforsecondplayer);
			actioncode = gamerule.getActionAfterDecision (decision, endgameplayer2);
			actioncode2 = 5;
		}
		oldshottype = gamerule.getshottype ();
		updateshottype (actioncode);
		// getAction may also rewrite actioncode itself (2 becomes 20 or 21), so both codes agree
		// afterwards.
		actioncode2 = getAction (actioncode);
		// With nothing pocketed, localbih gets a fresh array of six zeros instead of the caller's
		// bih.
		if (nbih <= 0) {
			localbih = new int[6] { 0, 0, 0, 0, 0, 0 };
		}
		OfflineBrimeZaEightBallTimeLine.resettimeline = true;
		isrecv = false;

		// The trailing 1 becomes turnnum.
		doneaftershot (actioncode,actioncode2,gamerule.getshottype(),endgameplayer1, endgameplayer2,decision,oldshottype,1);
	}
	

	/// <summary>
	/// Builds message 74 from the userid, the group and end-game flags, the 14 ball flags,
	/// oldplayer (the side that shot before any turn change), nbih and both total timers, and sends
	/// it over UDP.
	/// </summary>
	private static void sendvirtualinfo(bool oldplayer){
		lock (locksend) {
			Message m = new Message((byte)74);
			myIO.writeInt (ShareNetWork.player.userid, m);
			myIO.writeBoolean (isselectball, m);
			myIO.writeBoolean (selectballforfirstplayer, m);
			myIO.writeBoolean (selectballforsecondplayer, m);
			myIO.writeBoolean (endgameplayer1, m);
			myIO.writeBoolean (endgameplayer2, m);
			for (int i=0; i<7; i++) {
				myIO.writeBoolean (smallball[i], m);
			}
			for (int i=0; i<7; i++) {
				myIO.writeBoolean (bigball[i], m);
			}
			myIO.writeBoolean (oldplayer, m);
			myIO.writeInt (nbih, m);
			myIO.writeInt (OfflineBrimeZaTotalTimer.totaltime1, m);
			myIO.writeInt (OfflineBrimeZaTotalTimer.totaltime2, m);
			ShareNetWork.session.sendMessageUDP (m, 1);
			sendmessage74 = m;
		}
		// After the send, the time is recorded and needsendmes74 is set to 1, with the message
		// kept in sendmessage74.
		timeneedsendmes74 = Time.time;
		needsendmes74 = 1;
	}

	/// <summary>
	/// Writes the match to PlayerPrefs as strings: ball positions and states as 16 space-separated
	/// values each, flags through bool-to-string, groups as seven values each. isinsaveinfo is true
	/// while it runs, and both shooting flags are reset to 0 at the end, so only a shot recorded
	/// after this save is flagged.
	/// </summary>
	private static void savevirtualinfo(bool firsttime){
		isinsaveinfo=true;
		string balllx = "";
		for (int i=0; i<16; i++) {
			if (balllx.Equals (""))
				balllx += OfflineBrimeZaAssemblyCSharp.myProgram.balls.ball [i].r.x;
			else
				balllx += " " + OfflineBrimeZaAssemblyCSharp.myProgram.balls.ball [i].r.x;
		}
		PlayerPrefs.SetString("ballpositionx",balllx);
		string bally = "";
		for (int i=0; i<16; i++) {
			if (bally.Equals (""))
				bally += OfflineBrimeZaAssemblyCSharp.myProgram.balls.ball [i].r.y;
			else
				bally += " " + OfflineBrimeZaAssemblyCSharp.myProgram.balls.ball [i].r.y;
		}
		PlayerPrefs.SetString("ballpositiony",bally);
		string ballh = "";
		for (int i=0; i<16; i++) {
			if (ballh.Equals (""))
				ballh += OfflineBrimeZaAssemblyCSharp.myProgram.balls.ball [i].in_hole;
			else
				ballh += " " + OfflineBrimeZaAssemblyCSharp.myProgram.balls.ball [i].in_hole;
		}
		PlayerPrefs.SetString("ballinhole",ballh);
		string ballg = "";
		for (int i=0; i<16; i++) {
			if (ballg.Equals (""))
				ballg += OfflineBrimeZaAssemblyCSharp.myProgram.balls.ball [i].in_game;
			else
				ballg += " " + OfflineBrimeZaAssemblyCSharp.myProgram.balls.ball [i].in_game;
		}
		PlayerPrefs.SetString("ballingame",ballg);
		

		// Taken from gamerule, which changeShotType advances; the shottype field is only set in
		// reStart.
		PlayerPrefs.SetString("shottype",""+gamerule.shottype);

		PlayerPrefs.SetString("player1",""+player1);
		PlayerPrefs.SetString("player2",""+player2);
		PlayerPrefs.SetString("penalty",""+penalty);
		PlayerPrefs.SetString("isselectball",""+isselectball);
		PlayerPrefs.SetString("selectballforfirstplayer",""+selectballforfirstplayer);
		PlayerPrefs.SetString("selectballforsecondplayer",""+selectballforsecondplayer);
		PlayerPrefs.SetString("endgameplayer1",""+endgameplayer1);
		PlayerPrefs.SetString("endgameplayer2",""+endgameplayer2);
		PlayerPrefs.SetString("firstmove",""+OfflineBrimeZaEightBallMoveCueBall.firstmove);
		PlayerPrefs.SetString("hasselecthole",""+hasselecthole);
		PlayerPrefs.SetString("tourid",""+tourid);


		string smallb = "";
		for (int i=0; i<7; i++) {
			if (smallb.Equals (""))
				smallb += smallball [i];
			else
				smallb += " " + smallball [i];
		}
		PlayerPrefs.SetString("smallball", smallb);
		string bigb = "";
		for (int i=0; i<7; i++) {
			if (bigb.Equals (""))
				bigb += bigball [i];
			else
				bigb += " " + bigball [i];
		}
		PlayerPrefs.SetString("bigball", bigb);
		// A first save stores 148; later saves store the live timeline.
		if (!firsttime) {
			PlayerPrefs.SetString ("timeline", "" + OfflineBrimeZaEightBallTimeLine.timeRemaining);
		}
		else{
			float newtimeremain = 148.0f;
			PlayerPrefs.SetString ("timeline", ""+newtimeremain);
		}
		// playtime is the reference point for the absence penalty reStart computes.
		PlayerPrefs.SetString ("playtime", ""+DateTime.Now);
		PlayerPrefs.SetString ("totaltimer1", ""+OfflineBrimeZaTotalTimer.totaltime1);
		PlayerPrefs.SetString ("totaltimer2", ""+OfflineBrimeZaTotalTimer.totaltime2);
		string localbihh = "";
		// Only the nbih used entries of localbih are joined, matching how reStart reads them back.
		for(int i=0;i<nbih;i++){
			if(i==0) localbihh += ""+localbih[i];
			else localbihh += " " + localbih[i];
		}
		PlayerPrefs.SetString("nbih",""+nbih);
		PlayerPrefs.SetString("localbih",""+localbihh);
		String str = "" + ShareNetWork.player.table.Listlayer [0].userid + " "
			+ ShareNetWork.player.table.Listlayer [0].nick + " "
				+ ShareNetWork.player.table.Listlayer [0].name + " "
				+ ShareNetWork.player.table.Listlayer [0].xp + " "
				+ ShareNetWork.player.table.Listlayer [0].login+ " "
				+ ShareNetWork.player.table.Listlayer [0].idstick;
		PlayerPrefs.SetString("playerinfo1",str);
		String str2 = "" + ShareNetWork.player.table.Listlayer [1].userid + " "
				+ ShareNetWork.player.table.Listlayer [1].nick + " "
				+ ShareNetWork.player.table.Listlayer [1].name + " "
				+ ShareNetWork.player.table.Listlayer [1].xp + " "
				+ ShareNetWork.player.table.Listlayer [1].login+ " "
				+ ShareNetWork.player.table.Listlayer [1].idstick;
		PlayerPrefs.SetString("playerinfo2",str2);
		PlayerPrefs.SetString("touridvir",str2);
		PlayerPrefs.SetString("tableidvir",str2);
		PlayerPrefs.SetString("moneyvir",str2);
		PlayerPrefs.SetString("simplevir",str2);
		PlayerPrefs.SetInt("isshooting",0);
		PlayerPrefs.SetInt("virisshooting",0);
		isinsaveinfo=false;
	}

	/// <summary>
	/// Records the local player's shot parameters and sets isshooting, which reStart reads back;
	/// when it is not player1's turn only the flag is cleared.
	/// </summary>
	public static void saveshootinfo(float dx, float dy, float dz, float pw, float hitx, float hity, float cuex, float cuey){
		if(player1){
		PlayerPrefs.SetInt("isshooting",1);
		PlayerPrefs.SetString("dxx",""+dx);
		PlayerPrefs.SetString("dyy",""+dy);
		PlayerPrefs.SetString("dzz",""+dz);
		PlayerPrefs.SetString("pww",""+pw);
		PlayerPrefs.SetString("hitxx",""+hitx);
		PlayerPrefs.SetString("hityy",""+hity);
		PlayerPrefs.SetString("cuexx",""+cuex);
		PlayerPrefs.SetString("cueyy",""+cuey);}
		else{
			PlayerPrefs.SetInt("isshooting",0);
		}
	}
	/// <summary>
	/// Same for the second side, also storing both total timers; reStart uses virisshooting to let
	/// the AI shoot at once in a tournament.
	/// </summary>
	public static void savevirshootinfo(float dx, float dy, float dz, float pw, float hitx, float hity, float cuex, float cuey){
		if(player2){
		PlayerPrefs.SetInt("virisshooting",1);
		PlayerPrefs.SetString("virdxx",""+dx);
		PlayerPrefs.SetString("virdyy",""+dy);
		PlayerPrefs.SetString("virdzz",""+dz);
		PlayerPrefs.SetString("virpww",""+pw);
		PlayerPrefs.SetString("virhitxx",""+hitx);
		PlayerPrefs.SetString("virhityy",""+hity);
		PlayerPrefs.SetString("vircuexx",""+cuex);
		PlayerPrefs.SetString("vircueyy",""+cuey);
		PlayerPrefs.SetString("totaltimer1",""+OfflineBrimeZaTotalTimer.totaltime1);
		PlayerPrefs.SetString("totaltimer2",""+OfflineBrimeZaTotalTimer.totaltime2);}
		else{
			PlayerPrefs.SetInt("virisshooting",0);
		}
	}

	/// <summary>
	/// Remaps the rule's action code: 4 and 0 swap, 2 becomes 20 when the cue ball went down and 21
	/// otherwise (overwriting both static codes), and every other code, 3 included, passes through.
	/// </summary>
	public static int getAction(int code){
		if (code == 4)
			return 0;
		if (code == 0)
			return 4;
		if (code == 2) {
			if (gamerule.getBall0InHole ()) {
				actioncode = 20;
				actioncode2 = 20;
				return 20;
			}
			actioncode = 21;
			actioncode2 = 21;
			return 21;
		}
		if (code == 3)
			return 3;
		return code;
	}
	/// <summary>
	/// Advances the game phase after a shot. With groups assigned, a side whose seven group flags
	/// are all false enters end game. With groups open, action 1 plus balls of only one group
	/// pocketed assigns groups from the first pocketed ball and advances the shot type; the break
	/// (FIRST_SHOT) always advances.
	/// </summary>
	public static void updateshottype(int ac1){
		if (gamerule.getshottype () == EightBallShotType.SHOT_BALL_HAS_SPEC) {
			if (!endgameplayer1) {
				bool[] ballcols;
				if (selectballforfirstplayer)
					ballcols = gamerule.getsmallballcol ();
				else
					ballcols = gamerule.getbigballcol ();
				bool checkend = checkendball (ballcols);
				if (checkend){
					endgameplayer1 = true;
				}
			}
			if (!endgameplayer2) {
				bool[] ballcols;
				if (selectballforsecondplayer)
					ballcols = gamerule.getsmallballcol ();
				else
					ballcols = gamerule.getbigballcol ();
				bool checkend = checkendball (ballcols);
				if (checkend) {
					endgameplayer2 = true;
				}
			}
		}
		if (player1 && gamerule.getshottype ()==EightBallShotType.SHOT_BALL_NOT_SPEC && ac1 == 1 && !checkonetypeballinhole (gamerule.getNumberBallInHole (), gamerule.getBallInHole ())) {
			gamerule.changeShotType();
			setballcollectionformaster (gamerule.getNumberBallInHole (), gamerule.getBallInHole ());
		}
		if (player2 && gamerule.getshottype ()==EightBallShotType.SHOT_BALL_NOT_SPEC && ac1 == 1 && !checkonetypeballinhole (gamerule.getNumberBallInHole (), gamerule.getBallInHole ())) {
			gamerule.changeShotType();
			setballcollectionforslave (gamerule.getNumberBallInHole (), gamerule.getBallInHole ());
		}
		if (gamerule.getshottype ()==EightBallShotType.FIRST_SHOT) {
			gamerule.changeShotType();
		}
	}
	//after player1 turn
	public static void setballcollectionformaster(int numballinhole, int[] bih){
		if (numballinhole == 0) {
			return;
		}
		if (bih[0] < 8) {
			selectballforfirstplayer = true; selectballforsecondplayer = false; actioncode = 11;
		} else {
			selectballforfirstplayer = false; selectballforsecondplayer = true; actioncode = 12;
		}
	}
	//after player2 turn
	public static void setballcollectionforslave(int numballinhole, int[] bih){
		if (numballinhole == 0) {
			return;
		}
		if (bih[0] < 8) {
			selectballforfirstplayer = false; selectballforsecondplayer = true; actioncode = 12;
		} else {
			selectballforfirstplayer = true; selectballforsecondplayer = false; actioncode = 11;
		}
	}
	/// <summary>
	/// True only when all seven flags are false, that is, the group is cleared.
	/// </summary>
	public static bool checkendball(bool[] bc){
		bool rs = true;
		for (int i=0; i<7; i++) {
			if (bc[i]) {rs = false;break;}
		}
		return rs;
	}
	/// <summary>
	/// True when nothing was pocketed or when both a ball 1-7 and a ball above 8 went down; false
	/// means one group only, which is when updateshottype assigns groups. Balls 0 and 8 count for
	/// neither.
	/// </summary>
	public static bool checkonetypeballinhole(int numballinhole, int[] bih){
		bool rs1 = false, rs2 = false;
		if (numballinhole == 0) {
			return true;
		}
		for (int i=0; i<numballinhole; i++) {
			if(bih[i] < 8 && bih[i] > 0) rs1 = true;
			if(bih[i] > 8) rs2 = true;
		}
		if (rs1 && rs2)
			return true;
		return false;
	}

	/// <summary>
	/// oncomplete target of the slide-out tween: chains the next queued message or clears
	/// endruniteew so Update may start one later.
	/// </summary>
	private void checkcompletemsg(){
		if (arraymes.Count > 0) {
			StartCoroutine ("CallMessage");
		} else {
			endruniteew = false;
		}
	}
	public static bool endruniteew = false;

	/// <summary>
	/// Shows one message: takes it off the front of arraymes, slides the frame in over 0.75 s,
	/// holds 4 s and slides out over 0.8 s; endruniteew stays true for the whole cycle, chained
	/// messages included.
	/// </summary>
	private IEnumerator CallMessage()
	{
		endruniteew = true;
		stvMessage.GetComponent<UILabel>().text = arraymes[0];
		arraymes.RemoveAt(0);
		
		iTween.MoveTo(sFrameMessage, new Vector3(sPivotOnMessage.transform.position.x, sPivotOnMessage.transform.position.y, sPivotOnMessage.transform.position.z), 0.75f);
		
		yield return new WaitForSeconds(4.0f);
		iTween.MoveTo(sFrameMessage, iTween.Hash("x", sPivotOffMessage.transform.position.x, "y", sPivotOffMessage.transform.position.y, "time", 0.8f, "oncomplete", "checkcompletemsg", "onCompleteTarget", gameObject));
	}

	/// <summary>
	/// Leaves the match: resets the other classes' statics and this one's, sets the result for
	/// ShareNetWork and switches to the loading object. i = 0 is the quit path and leaves bgwinmes
	/// as it is; b becomes iGameOver only outside a tournament or when UDP is down.
	/// </summary>
	public void winlosegame(int i, int b){
		wintime = -100.0f;
		OfflineBrimeZaClientClickManager.resetposforguideline ();
		OfflineBrimeZaClientMoveBall.setVisibleAllBallAndShadow (false);
		resetmsgmng ();
		resetballmenu ();
		if (i != 0)
			bgwinmes.SetActive (false);
		MainListAudio.numsound=100;
		OfflineBrimeZaControl.resetstaticvar ();
		OfflineBrimeZaClientClickManager.resetstaticvar ();
		OfflineBrimeZaEightBallMoveCueBall.resetstaticvar ();
		OfflineBrimeZaEightBallTimeLine.resetstaticvar ();
		resetstaticvar ();
		OfflineBrimeZaClientMoveBall.resetstaticvar ();
		if (ShareNetWork.player.tourId < 0 || ShareNetWork.disconnectudp) {
			ShareNetWork.iGameOver = b;
		}
		else if(ShareNetWork.stagetournament == 2){
			ShareNetWork.dangdautranfinaltour = true;
		}

		OfflineBrimeZaLoadingControl.vaoscene = false;
		loadingObject.SetActive (true);
		totalObject.SetActive (false);
	}
	public static bool isfinished = false;
	/// <summary>
	/// Ends the match locally: 0 queues a message and 4 shows bgwinmes, both lower the stick and
	/// set wintime, and Update calls winlosegame 3 s later; isfinished also stops the watchdog and
	/// further saves.
	/// </summary>
	private void treatcodeendgame(int ac){
		isfinished = true;
		if(ac==0){
			arraymes.Add(VN.banlanguoithuacuoc);
			if(OfflineBrimeZaStick.isinup || OfflineBrimeZaStick.ismoveup){
				OfflineBrimeZaStick.ismoveup = false;
				OfflineBrimeZaStick.movedownstick();
			}
			wintime = Time.time;
		}
		else if(ac==4){
			if(OfflineBrimeZaStick.isinup || OfflineBrimeZaStick.ismoveup){
				OfflineBrimeZaStick.ismoveup = false;
				OfflineBrimeZaStick.movedownstick();
			}
			bgwinmes.SetActive(true);
			wintime = Time.time;
		}
	}

	/// <summary>
	/// Per-frame driver, in order: pending restart, deferred init, hiding call-hole markers, stick
	/// refresh, quit timing, the end-game watchdog, win/quit transitions and message display, then
	/// applying the stored after-shot result.
	/// </summary>
	void Update () {
		if(OfflineBrimeZaControl.initcontrol && isrestart){
			reStart();
		}
		// init waits for OfflineBrimeZaClientMoveBall.init because reStart reads the cue ball's
		// transform.
		if (OfflineBrimeZaControl.initcontrol && !initflag) {
			if(!OfflineBrimeZaClientMoveBall.init){
				return;
			}
			init();
		}
		// Set by setparaaftershot; the markers stay visible if a new hole was called since.
		if(needinvisiblecallhole){
			needinvisiblecallhole = false;
			poker.SetActive(false);
			if(OfflineBrimeZaCallHole.hasselectedhole == -1){
				callpoker1.SetActive (false);
				callpoker2.SetActive (false);
				callpoker3.SetActive (false);
				callpoker4.SetActive (false);
				callpoker5.SetActive (false);
				callpoker6.SetActive (false);
			}
		}
		// isdoistick is a request from other classes to redraw the stick for the side to play.
		if (isdoistick) {
			isdoistick = false;
			setstickuser (player1);
		}
		// While isquitgame is set, quittime follows the current time, which sends Update into
		// winlosegame(0,2) below once the timeline is ready.
		if(isquitgame){
			quittime = Time.time;
			
		}
		// Any reply callback or a finished match disarms every stage, and the flags are cleared so
		// the next send can be watched again.
		if(isfinished || danhangoitin74 || danhangoitin75){
			checklownetwork = -100.0f;
			checklownetwork2 = -100.0f;
			checklownetwork3 = -100.0f;
			danhangoitin74 = danhangoitin75 = false;
		}
		else if (Time.time - checklownetwork2 > TIMEOUT && checklownetwork2 > 0) {
			checklownetwork2 = -100.0f;
			ShareNetWork.session.setnullUDP ();
		} else if (Time.time - checklownetwork3 > 2*TIMEOUT && checklownetwork3 > 0) {
			checklownetwork2 = Time.time;
			checklownetwork3 = -100.0f;
			arraymes.Clear ();
			arraymes.Add (VN.ketnoimangcovande);
		} else if (Time.time - checklownetwork > TIMEOUT && checklownetwork > 0) {
			checklownetwork3 = Time.time;
			checklownetwork = -100.0f;
			arraymes.Clear ();
			arraymes.Add (VN.ketnoimangcovande);
		}

		if (OfflineBrimeZaEightBallTimeLine.initflag) {
			// wintime is set by treatcodeendgame, so the match closes 3 s after the end-game
			// result is applied.
			if(Time.time - wintime > 3.0f && wintime > 0){
				winlosegame(1,1);
			}
			if(quittime > 0){
				winlosegame(0,2);
			}
			// endruniteew keeps a second CallMessage from starting while one is on screen.
			if(arraymes.Count > 0 && !endruniteew){
				StartCoroutine("CallMessage");
			}
		}

		// Applies a stored result once: immediately for one from donequitgame, otherwise when
		// isrecv is set, the balls are no longer marked shoted and 2 s have passed since
		// doneaftershot.
		if ((isrecvendgame && OfflineBrimeZaEightBallTimeLine.initflag) || (isrecv && OfflineBrimeZaEightBallTimeLine.initflag && !OfflineBrimeZaClientMoveBall.shoted && Time.time - aftershottime > 2) ){
			MainListAudio.numsound=100;
			// oldplayer remembers who shot, for message 74 and the chat chance below.
			bool oldplayer=player1;
			for (int i=0; i<6; i++) {
				if(i<nbih){
					msgmng.setBallMenuVisible(i+1);
					msgmng.setVisible(localbih[i]);
					msgmng.setBallPos(localbih[i],i+1);
				}
				else msgmng.setBallMenuInvisible(i+1);
			}
			// Codes that pass the turn: 3 is a plain change, while 7, 20, 21 and 6 add a penalty
			// with firstmove 5 (6 uses 1); 20 also brings the cue ball out of the hole and
			// re-reads its position.
			if (actioncode == 3 || actioncode == 7) {
				isnewshot = true;
				player1 = !player1; player2 = !player2;
				OfflineBrimeZaEightBallTimeLine.setclienttimeline = true;
				if (actioncode == 3) {
					penalty = false;
					OfflineBrimeZaEightBallMoveCueBall.firstmove = 0;
					firstmoveadv = 0;
					penaltyadv = false;
				} else if (actioncode == 7) {
					penalty = true;
					OfflineBrimeZaEightBallMoveCueBall.firstmove = 5;
					firstmoveadv = 0;
					penaltyadv = false;
				}
			} else if (actioncode == 20) {
				isnewshot = true;
				player1 = !player1; player2 = !player2;
				OfflineBrimeZaEightBallTimeLine.setclienttimeline = true;
				getCueBallFromHole ();
				cueballpos = OfflineBrimeZaClientMoveBall.Ball [0].transform.position;
				penalty = true;
				OfflineBrimeZaEightBallMoveCueBall.firstmove = 5;
				firstmoveadv = 0;
				penaltyadv = false;
			} else if (actioncode == 21) {
				isnewshot = true;
				player1 = !player1; player2 = !player2;
				OfflineBrimeZaEightBallTimeLine.setclienttimeline = true;
				penalty = true;
				OfflineBrimeZaEightBallMoveCueBall.firstmove = 5;
				firstmoveadv = 0;
				penaltyadv = false;
			} else if (actioncode == 5 || actioncode == 1) {
				isnewshot = true;
				OfflineBrimeZaEightBallTimeLine.setclienttimeline = true;
				penalty = false;
				OfflineBrimeZaEightBallMoveCueBall.firstmove = 0;
				firstmoveadv = 0;
				penaltyadv = false;
			}else if(actioncode==0 || actioncode==4){
				treatcodeendgame(actioncode);
			} else if (actioncode == 6) {
				isnewshot = true;
				player1 = !player1; player2 = !player2;
				OfflineBrimeZaEightBallTimeLine.setclienttimeline = true;
				penalty = true;
				OfflineBrimeZaEightBallMoveCueBall.firstmove = 1;
				firstmoveadv = 0;
				penaltyadv = false;
			} else if (actioncode == 11) {
				isnewshot = true;
				OfflineBrimeZaEightBallTimeLine.setclienttimeline = true;
				penalty = false;
				OfflineBrimeZaEightBallMoveCueBall.firstmove = 0;
				firstmoveadv = 0;
				penaltyadv = false;
				isselectball = true;
				menumng.setVisiblaAll();
				menumng.setrightpos(false,1);
				menumng.setrightpos(true,2);
				arraymes.Add(VN.bansedanhbongmau);
			} else if (actioncode == 12) {
				isnewshot = true;
				OfflineBrimeZaEightBallTimeLine.setclienttimeline = true;
				penalty = false;
				OfflineBrimeZaEightBallMoveCueBall.firstmove = 0;
				firstmoveadv = 0;
				penaltyadv = false;
				isselectball = true;
				menumng.setVisiblaAll();
				menumng.setrightpos(true,1);
				menumng.setrightpos(false,2);
				arraymes.Add(VN.bansedanhbongkhoang);
			}
			if(!isfinished){
				savevirtualinfo(false);
				sendvirtualinfo(oldplayer);
			}
			displayball();
			if(player1 && actioncode!=0 && actioncode!=4){
				MainListAudio.volume = 1;
				MainListAudio.numsound=5;
			}
			showmesaftershot();
			displayallholes ();
			stickmoveaftershot();
			setstickuser(player1);
			// Next(1, 41) gives 1-40, so a turn just passed to the local player starts a chat on
			// 1-8 (8 in 40, 20%), and a kept turn in setrandomchat2 on 1-3 (7.5%).
			if(!oldplayer && player1){
				setrandomchat();
			}
			else if(oldplayer && player1){
				setrandomchat2();
			}
			// The aiming circle is rebuilt round the new cue ball position, keeping the current
			// alpha.
			OfflineBrimeZaAssemblyCSharp.vmath.initPointInCircle (OfflineBrimeZaClientClickManager.MAX_ANGLE_DIVIDE, OfflineBrimeZaClientClickManager.CUR_MAGNITUDE, cueballpos.x, cueballpos.y, OfflineBrimeZaClientClickManager.alpha);
			OfflineBrimeZaClientClickManager.corcueball3d = cueballpos;
			OfflineBrimeZaClientMoveBall.shotdeal=false;
			OfflineBrimeZaClientClickManager.chodanh = false; OfflineBrimeZaClientClickManager.AIwillshoot = false; OfflineBrimeZaClientClickManager.dachonxongAI=false; OfflineBrimeZaClientClickManager.batmesbatgl=true;
			// Clearing isrecv makes this block run only once per result.
			isrecv = false;
			if (isrecvendgame) {
				isrecvendgame = false;
			}
		}
	}
	public void setrandomchat(){
		System.Random random = new System.Random ();
		int number = random.Next (1, 41);
		if (number < 9 && number != 0)
			ChatInGameControl.isrndchat = number;
	}
	public void setrandomchat2(){
		System.Random random = new System.Random ();
		int number = random.Next (1, 41);
		if (number < 4 && number != 0)
			ChatInGameControl.isrndchat = number;
	}
	/// <summary>
	/// In tours above 1 the side to play picks a hole once its group is cleared: the local player
	/// by touch, the second side through the AI timer.
	/// </summary>
	private void displayallholes(){
		if (isfinished) {
			return;
		}
		if (tourid > 1 && endgameplayer1 && player1) {
			arraymes.Add(VN.banduocgoilo);
			isselecthole=true;
			setcolorallholes(new Color(0,200,200));
			poker.SetActive(true);
			OfflineBrimeZaCallHole.cantouch = true;
		}
		if (tourid > 1 && endgameplayer2 && player2) {
			arraymes.Add (VN.doithudcgoilo);
			isselecthole=true;
			setcolorallholes (new Color(0,200,200));
			poker.SetActive (true);
			OfflineBrimeZaCallHole.cantouch = false;
			OfflineBrimeZaCallHoleAI.AISelectHoleTime = Time.time;
		}
	}
	private void setcolorallholes(Color color){
		p1.GetComponent<UISprite> ().color = color;
		p2.GetComponent<UISprite> ().color = color;
		p3.GetComponent<UISprite> ().color = color;
		p4.GetComponent<UISprite> ().color = color;
		p5.GetComponent<UISprite> ().color = color;
		p6.GetComponent<UISprite> ().color = color;
	}
	/// <summary>
	/// Draws each side's group in the menu, slot 1 for player1 and slot 2 for player2, chosen by
	/// the selectball flags.
	/// </summary>
	public void displayball(){
		if (isselectball) {
			if(selectballforfirstplayer) {
				menumng.setballpos (getsmallballcol(),1);
			}
			else {
				menumng.setballpos (getbigballcol(),1);
			}
			if(selectballforsecondplayer) {
				menumng.setballpos (getsmallballcol(),2);
			}
			else {
				menumng.setballpos (getbigballcol(),2);
			}
			if(endgameplayer1) menumng.setVisibleSecondBallMenu8(false);
			if(endgameplayer2) menumng.setVisibleFirstBallMenu8(true);
		}
	}
	public static void setPosforCueBall(){
		OfflineBrimeZaClientMoveBall.setposforcueball = true;
	}
	/// <summary>
	/// Asks OfflineBrimeZaClientMoveBall to bring the cue ball back and resets ball 0.
	/// </summary>
	public static void getCueBallFromHole(){
		OfflineBrimeZaClientMoveBall.getballfromhole = true;
		OfflineBrimeZaClientMoveBall.resetball0 ();
	}
	/// <summary>
	/// Ball n from 1 to 7 clears smallball[n-1] and n from 9 to 15 clears bigball[n-9], e.g. ball
	/// 11 clears bigball[2]; 0 and 8 are ignored.
	/// </summary>
	public static void setsmallbigball(int[] bih, int nnih){
		for (int i=0; i<nnih; i++) {
			if(bih[i] > 0 && bih[i] < 8){
				smallball [bih[i]-1] = false;
			}
			else if(bih[i] > 8 && bih[i] < 16){
				bigball [bih[i]-9] = false;
			}
		}
	}
	public bool[] getsmallballcol(){
		return smallball;
	}
	public bool[] getbigballcol(){
		return bigball;
	}
	/// <summary>
	/// Compares every pair of balls still in game and nulls the UDP session when any two centres
	/// are closer than 0.06857 in physics coordinates.
	/// </summary>
	public static void kiemtrabonglongnhau(){
		for (int i=0; i<16; i++) {
			if(OfflineBrimeZaAssemblyCSharp.myProgram.balls.ball [i].in_game != 0){
				for (int j=i; j<16; j++) {
					
					if(i!=j && OfflineBrimeZaAssemblyCSharp.myProgram.balls.ball [j].in_game != 0 && OfflineBrimeZaAssemblyCSharp.vmath.vec_abs(OfflineBrimeZaAssemblyCSharp.vmath.vec_diff(OfflineBrimeZaAssemblyCSharp.myProgram.balls.ball[i].r, OfflineBrimeZaAssemblyCSharp.myProgram.balls.ball [j].r)) < 0.06857f){
						ShareNetWork.session.setnullUDP();
					}
				}
			}
		}
	}
	/// <summary>
	/// Queues post-shot texts chosen by the shot type before the shot (oldshottype) and the rule's
	/// decision, worded for whichever side now plays; shot types outside 0-2 get only the turn
	/// text.
	/// </summary>
	public void showmesaftershot(){
		if (oldshottype == 0) {
			if (decision == 0) {
				if (player1) {
					arraymes.Add (VN.denluotban);
					arraymes.Add (VN.banduocdichuyenbongcaidodoithudanhloi);
				}
				if (player2) {
					arraymes.Add (VN.danhbongbiloi);
					arraymes.Add (VN.banbimatluotdanh);
				}
				
			} else if (decision == 2) {
				if (player1) {
					arraymes.Add (VN.denluotban);
					arraymes.Add (VN.banduocdichuyenbongcai);
				}
				if (player2) {
					arraymes.Add (VN.loidobongcaixuonglo);
					arraymes.Add (VN.banbimatluotdanh);
				}
			} else if (decision == 3) {
				if (player1) {
					arraymes.Add (VN.denluotban); 
					arraymes.Add (VN.dichuyenbongcaidochambangnho4);
				}
				if (player2) {
					arraymes.Add (VN.loisobongchambangnho4);
					arraymes.Add (VN.banbimatluotdanh);
				}
			} else if (decision == 4) {
				if (player1) {
					arraymes.Add (VN.denluotban);
				}
				if (player2) {
					arraymes.Add (VN.banbimatluotdanh);
				}
			}
			
		} else if (oldshottype == 1) {
			if (decision == 0) {
				if (player1) {
					arraymes.Add (VN.denluotban);
					arraymes.Add (VN.banduocdichuyenbongcaidodanhbongbiloi);
				} 
				if (player2) {
					arraymes.Add (VN.danhbongbiloi);
					arraymes.Add (VN.banbimatluotdanh);
				}
			} else if (decision == 2) {
				if (player1) {
					arraymes.Add (VN.denluotban);
					arraymes.Add (VN.banduocdichuyenbongcai);
				}
				if (player2) {
					arraymes.Add (VN.loidobongcaixuonglo);
					arraymes.Add (VN.banbimatluotdanh);
				}
			} else if(decision==3) {
				if (player1) {
					arraymes.Add (VN.denluotban);
					arraymes.Add (VN.banduocdichuyenbongcaidochambong8truoc);
				}
				if (player2) {
					arraymes.Add (VN.loichambongtam8truoc);
					arraymes.Add (VN.banbimatluotdanh);
				}
			}
			else if (decision == 4) {
				if (player1) {
					arraymes.Add (VN.denluotban);
				}
				if (player2) {
					arraymes.Add (VN.banbimatluotdanh);
				}
			}
		} else if (oldshottype == 2) {
			if(decision==0){
				if (player1) {
					arraymes.Add (VN.denluotban);
					arraymes.Add (VN.banduocdichuyenbongcaidodanhbongbiloi);
				}
				if (player2) {
					arraymes.Add (VN.danhbongbiloi);
					arraymes.Add (VN.banbimatluotdanh);
				}
			}
			else if (decision == 2) {
				if (player1) {
					arraymes.Add (VN.denluotban);
					arraymes.Add (VN.banduocdichuyenbongcai);
				}
				if (player2) {
					arraymes.Add (VN.loidobongcaixuonglo);
					arraymes.Add (VN.banbimatluotdanh);
				}
			} else if (decision==3) {
				if (player1) {
					arraymes.Add (VN.denluotban);
					arraymes.Add (VN.bandichuyenbongcaidodoithudanhsaibong);
				}
				if (player2) {
					arraymes.Add (VN.loikochambongminh);
					arraymes.Add (VN.banbimatluotdanh);
				}
			} else if (decision == 4) {
				if (player1) {
					arraymes.Add (VN.denluotban);
					arraymes.Add (VN.banduocdichuyenbongcaidokhongvabang);
				}
				if (player2) {
					arraymes.Add (VN.loikhongbongnaovabang);
					arraymes.Add (VN.banbimatluotdanh);
				}
			} else if (decision == 5) {
				if (player1) {
					arraymes.Add (VN.denluotban);
				}
				if (player2) {
					arraymes.Add (VN.banbimatluotdanh);
				}
			}
		} else {
			if (player1) {
				arraymes.Add (VN.denluotban);
			}
			if (player2) {
				arraymes.Add (VN.banbimatluotdanh);
			}
		}
	}
	/// <summary>
	/// The stick goes down at game end or on the second side's turn, and up for the local player
	/// unless a hole must be called first.
	/// </summary>
	public void stickmoveaftershot(){
		if (actioncode == 0 || actioncode == 4 || player2) {
			if(OfflineBrimeZaStick.isinup || OfflineBrimeZaStick.ismoveup){
				OfflineBrimeZaStick.ismoveup = false;
				OfflineBrimeZaStick.movedownstick();
			}
		}
		else{
			if(OfflineBrimeZaStick.isindown || OfflineBrimeZaStick.ismovedown){
				if (!isselecthole) {
					OfflineBrimeZaStick.ismovedown = false;
					OfflineBrimeZaStick.moveupstick();
				}
			}
		}
	}
	/// <summary>
	/// Delivers a shot result. Codes other than 0 and 4 are stored with a timestamp for Update. 0
	/// and 4 go out as message 75 with sendcode 2 or 1 when player1 shot and 4 or 3 when player2
	/// did, arm the first watchdog stage and set needsendmes to 1.
	/// </summary>
	public static void doneaftershot(int ac,int ac2,int sac,bool eg1, bool eg2, int dec, int ost,int tn){
		if (ac != 0 && ac != 4) {
			iswaitingaftershot=false;
			actioncode = ac;
			actioncode2 = ac2;
			supactioncode = sac;
			endgameplayer1 = eg1;
			endgameplayer2 = eg2;
			decision = dec;
			oldshottype = ost;
			turnnum = tn;
			aftershottime = Time.time;
			isrecv = true;
		} else {
			int sendcode = 0;
			if(player1){
				if(ac==0){
					sendcode = 2;
				}
				else sendcode = 1;
			}
			else if (player2) {
				if(ac==0){
					sendcode = 4;
				}
				else sendcode = 3;
			}
			isrecv = false;
			// All stages are disarmed first, so only the first stage is armed.
			checklownetwork = checklownetwork2 = checklownetwork3 = -100.0f;
			checklownetwork = Time.time;
			Message m = new Message((byte)75);
			myIO.writeInt(ShareNetWork.player.userid, m);
			myIO.writeByte(sendcode, m);
			lock(locksend){
				ShareNetWork.session.sendMessageUDP (m,1);
				sendmessage = m;
			}
			timeneedsendmes=Time.time;
			needsendmes=1;
		}
	}

	/// <summary>
	/// Returns -1 before groups are assigned; otherwise 2 while the rule reports the active side's
	/// group as not null, and 0 (small) or 1 (big) once it does.
	/// </summary>
	public static int getballcollection(){
		if (gamerule.getshottype () == EightBallShotType.SHOT_BALL_NOT_SPEC || gamerule.getshottype () == EightBallShotType.FIRST_SHOT)
			return -1;
		if (player1) {
			if (selectballforfirstplayer) {
				if (!checksmallballnull())
					return 2;
				else
					return 0;
			} else {
				if (!checkbigballnull())
					return 2;
				else
					return 1;
			}
		} else if (player2) {
			if (selectballforsecondplayer) {
				if (!checksmallballnull())
					return 2;
				else
					return 0;
			} else {
				if (!checkbigballnull())
					return 2;
				else
					return 1;
			}
		}
		return -1;
	}
	public static bool checksmallballnull(){
		return gamerule.checksmallballnull ();
	}
	public static bool checkbigballnull(){
		return gamerule.checkbigballnull ();
	}
	private bool danhangoitin74 = false;
	private bool danhangoitin75 = false;
	/// <summary>
	/// Reply callback: ac 0 starts the quit path; 2 and 3 set actioncode 0 and iwin 1, any other
	/// value actioncode 4 and iwin 0, and isrecvendgame makes Update apply it without the 2 s wait.
	/// In every case the watchdog is disarmed on the next Update.
	/// </summary>
	public virtual void donequitgame(byte ac){
		danhangoitin75 = true;
		if (ac == 0) { //xin thua
			isquitgame = true;
		}
		else{
			if(ac==2 || ac==3){
				actioncode = 0;
				ShareNetWork.player.table.iwin = 1;
			}
			else {
				actioncode = 4;
				ShareNetWork.player.table.iwin = 0;
			}
			iswaitingaftershot = false;
			isrecvendgame = true;
		}
	}
	/// <summary>
	/// Only disarms the watchdog on the next Update; the byte is ignored.
	/// </summary>
	public virtual void donegoitin74(byte bt){
		danhangoitin74 = true;
	}
}
