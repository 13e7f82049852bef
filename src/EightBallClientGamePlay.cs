/*
 * Runs the client side of an online eight-ball match: it sends each finished shot's result to the
 * server, applies the server's verdict on the turn, and handles the end of the match. Listener
 * callbacks (doneaftershot, doneendtimeline, donereqendgame, donexinthua, donexuly6timeline) only
 * store values in static fields and raise flags. Update reads those flags each frame and does the
 * scene work: turn swaps, ball-in-hand, hole calling, stick sprites and queued messages.
 * setparaaftershot is the outgoing path: it rounds ball positions, sends them through testtour and
 * synAfterShotData, and arms the reply wait and the network watchdog. On-screen lines go into
 * arraymes and are shown one at a time by the CallMessage coroutine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityPluginForWindowsPhone;

public class EightBallClientGamePlay : MonoBehaviour, actioncodeListener, endgameListener, endtimelineListener, xinthuaListener, xuly6timelineListener
{
	public GameObject StickScene;
	public GameObject loadingObject;
	public GameObject totalObject;
	public Sprite[] StickTable;
	
	/// <summary>
	/// Base time in seconds for the network watchdog in Update; its three stages use 1.5x, 2x and
	/// 2.5x this value, so 6, 8 and 10 seconds.
	/// </summary>
	const float TIMEOUT = 4f;

	public static bool isshootable;
	public static bool isdoistick;
	public static bool selectballforfirstplayer;
	public static bool selectballforsecondplayer;
	public int shottype;

	public static GameObject gamemes;
	public static GameObject gamemenumng;
	public static OfflineBrimeZaMessageManager msgmng;
	public static BallMenuManager menumng;
	public static bool penalty;
	public static bool endgameplayer1, endgameplayer2;
	public static double cueballposxindouble, cueballposyindouble, cueballposzindouble;
	
	public static bool initflag = false;
	
	public static bool isrecv;
	
	/// <summary>
	/// Result fields written by doneaftershot or doneendtimeline and read in Update's isrecv block.
	/// actioncode picks the turn outcome. actioncode2 is used in its place for the end-of-game
	/// result when hostplayer is 2. decision and oldshottype pick the lines in showmesaftershot.
	/// </summary>
	public static int actioncode,actioncode2,supactioncode,decision,oldshottype;
	
	public static bool isnewshot;
	public static int firstmoveadv;
	public static bool penaltyadv;
	public static bool isselectball;
	public static bool isrecvreqendgame, reqendgame;
	
	/// <summary>
	/// Time when the match result became known, or -100 when there is none. Update waits 3 seconds
	/// past a positive value before leaving the match.
	/// </summary>
	public static float wintime;

	public static bool isrestart;
	
	public static bool iswaitingaftershot;
	public static bool inupdaterecv;
	
	public bool needsynshot;
	
	/// <summary>
	/// Set back to 0 in OnEnable and reStart.
	/// </summary>
	public static int endtimelinenum;

	/// <summary>
	/// Sequence number of the last shot result accepted. doneaftershot drops any result whose
	/// number is not greater, so duplicate or late results are ignored.
	/// </summary>
	public static int lawnum;
	/// <summary>
	/// Turn counter kept in step with the server. Both result callbacks expect the server's turn to
	/// be exactly one ahead and drop the UDP session when it is not.
	/// </summary>
	public static int turnnum;
	public static int hitnum;
	
	/// <summary>
	/// Starts as NaN in every component until reStart copies the cue ball's real position.
	/// </summary>
	public static Vector3 cueballpos = new Vector3(float.NaN,float.NaN,float.NaN);
	
	/// <summary>
	/// Pocket state per group, indexed by ball number minus 1 for balls 1–7 (smallball) and minus 9
	/// for balls 9–15 (bigball). A true entry means the ball is still on the table; setsmallbigball
	/// clears entries and initsbb sets them all back to true.
	/// </summary>
	public static bool[] smallball = new bool[7];
	public static bool[] bigball = new bool[7];
	
	/// <summary>
	/// Watchdog timestamps, each -100 when idle. setparaaftershot starts checklownetwork, and each
	/// stage that expires starts the next one. They are all cleared once a result arrives
	/// (isnewshot) or the game ends.
	/// </summary>
	public static float checklownetwork3;
	public static float checklownetwork2;
	public static float checklownetwork;

	public float timeketthuc6luot;
	
	/// <summary>
	/// Held while an outgoing message is built and sent, so testtour and synAfterShotData never
	/// interleave their writes.
	/// </summary>
	public static System.Object locksend = new System.Object();
	
	public GameObject poker;
	public GameObject callpoker1;
	public GameObject callpoker2;
	public GameObject callpoker3;
	public GameObject callpoker4;
	public GameObject callpoker5;
	public GameObject callpoker6;
	public GameObject p1, p2, p3, p4, p5, p6;
	public GameObject sFrameMessage;
    public GameObject stvMessage;
	public GameObject sPivotOnMessage;
	public GameObject sPivotOffMessage;
	public GameObject bgwinmes;
	public GameObject scriptdisable;
	
	public static bool batmes = true;
	
	/// <summary>
	/// FIFO of lines waiting to be shown. Update starts CallMessage whenever this is non-empty and
	/// no message is running.
	/// </summary>
	public static List<string> arraymes = new List<string>();
	
	public static bool messageon = true;
	
	public static int nbih;
	public static int tempnbih;
	/// <summary>
	/// Ball numbers pocketed on the last shot, with nbih as the count used. The menu refresh in
	/// Update and showmenubyinfornetwork read only the first nbih entries, up to six.
	/// </summary>
	public static int[] localbih;
	public static int[] templocalbih;
	
	public static bool localnewballinhole;
	public static bool localball0inhole;
	public static bool localball8inhole;
	public static bool localsmallballinwall;
	public static bool localbigballinwall;
	public static int localballfirsttouch;
	public static int localnumberballinhole;
	public static int localnumberballinwall;
	
	public static bool localselectholehasball;
	public static bool localselectholehasbigball;
	public static bool localselectholehassmallball;
	
	private string nickxinthua;
	private bool isxinthua;
	private bool ketthuc6luot;
	
	public static bool isfinished;
	
	/// <summary>
	/// True while a CallMessage cycle is on screen; it keeps Update from starting a second one.
	/// </summary>
	public static bool endruniteew;
	
	public static int tourid;
	
	public static bool needinvisiblecallhole;
	/// <summary>
	/// Hole chosen for the current shot, 1–6, or -1 when no hole has been called.
	/// </summary>
	public static int hasselecthole;
	public static bool isselecthole;
	
	/// <summary>
	/// Last end-of-shot message built by synAfterShotData, together with the
	/// needsendendshotmes/timeneedsendendshotmes pair it sets.
	/// </summary>
	public static Message endshotmessage;
	
	public static int needsendendshotmes;
	public static float timeneedsendendshotmes;
	
	
	
	public static int totaltime1;
	public static int totaltime2;
	public static float turntime;
	
	
	
	/// <summary>
	/// Marks all 14 group balls as still on the table before a new rack.
	/// </summary>
	public void initsbb(){
		for(int i1 = 0; i1 < 7; i1++){
			smallball[i1] = true;
			bigball[i1] = true;
		}
	}
	
	/// <summary>
	/// Runs each time the scene object is enabled. It clears static state left over from an earlier
	/// match, registers this component for every server callback, and finds the message and
	/// ball-menu managers by object name. The full setup is left to init, which Update calls once
	/// ClientMoveBall.init is true.
	/// </summary>
	void OnEnable(){
		resetstaticvar();
		// resetstaticvar just set these to 0, so the 180-second clocks are set again here.
		totaltime1 = 180;
		totaltime2 = 180;
		turntime = Time.time;
		wintime = -100f;
		arraymes.Clear();
		
		ShareNetWork.session.itsMessenger.setActionCodeListener(this);
		ShareNetWork.session.itsMessenger.setEndgameListener(this);
		ShareNetWork.session.itsMessenger.setXinthuaListener(this);
		ShareNetWork.session.itsMessenger.setEndTimeLineListener(this);
		ShareNetWork.session.itsMessenger.setgoitin126Listener(this);
		
		gamemes = GameObject.Find("Messages");
		msgmng = gamemes.GetComponent<OfflineBrimeZaMessageManager>();
		
		gamemenumng = GameObject.Find("BallMenuScript");
		menumng = gamemenumng.GetComponent<BallMenuManager>();
		
		timeneedsendendshotmes = -1f;
		needsendendshotmes = 0;
		
		endtimelinenum = turnnum = hitnum = lawnum = 0;
		endshotmessage = null;
		
		initflag = false;
	}
	
	/// <summary>
	/// Called once from Update; raising initflag stops later frames from calling it again.
	/// </summary>
	void init(){
		reStart();
		
		initflag = true;
	}
	
	public static void setrestart(){
		isrestart = true;
	}
	/// <summary>
	/// Builds the start-of-turn state. When playcontrol.initbyotherplayer is set (a reconnect),
	/// every rule flag, score clock, pocketed list and hole call is restored from playcontrol's
	/// snapshot. Otherwise a welcome line is queued that depends on who breaks. Any exception while
	/// doing this drops the UDP session instead of leaving the table half set up.
	/// </summary>
	void reStart(){
		try{
			initsbb();
			arraymes.Clear();
			shottype = EightBallShotType.FIRST_SHOT;
			isrecvreqendgame = false;
			isselectball = false;
			penalty = false;
			batmes = true;
			OfflineBrimeZaEightBallClientGamePlay.batmes = true;
			endgameplayer1 = false;
			endgameplayer2 = false;
			
			oldshottype = -1;
			
			wintime = -100f;
			localball0inhole = false;
			checklownetwork3 = checklownetwork2 = checklownetwork = timeketthuc6luot = -100f;
			
			isfinished = ketthuc6luot = false;
			
			isrecv = false;
			messageon = false;
			EightBallMoveCueBall.firstmove = 1;
			firstmoveadv = 1;
			penaltyadv = false;
			inupdaterecv = false;
			turnnum = hitnum = 0;
			totaltime1 = totaltime2 = 180;
			isnewshot = playcontrol.isnewshot;
			isshootable = playcontrol.isshootable;

			nbih = 0;
			localbih = new int[6];
			localballfirsttouch = 0;
			localnumberballinhole = 0;
			localnumberballinwall = 0;
			
			supactioncode = -2;
			
			needsynshot = false;
			
			iswaitingaftershot = false;
			
			// Read before the reconnect branch, because that branch's hole-calling rules depend on
			// tourid.
			tourid = ShareNetWork.player.table.tourid;
			
			isselecthole = false;
			needinvisiblecallhole = false;
			
			isxinthua = false;
			
			hasselecthole = -1;
			endtimelinenum = 0;
			lawnum = 0;
			
			localselectholehassmallball = localselectholehasbigball = localselectholehasball = false;
			timeneedsendendshotmes = -1f;
			needsendendshotmes = 0;
			
			// The two clocks reach TotalTimer in seat order. For hostplayer 2 the snapshot's pair
			// is swapped, the same mapping doneaftershot uses.
			TotalTimer.totaltime1 = TotalTimer.totaltime2 = 180;
			if(playcontrol.initbyotherplayer){
				playcontrol.initbyotherplayer = false;
				turnnum = playcontrol.turnnum;
				hitnum = playcontrol.hitnum;
				if(playcontrol.hostplayer==1){
					TotalTimer.totaltime1 = playcontrol.totaltime1;
					TotalTimer.totaltime2 = playcontrol.totaltime2;
				}else if(playcontrol.hostplayer==2){
					TotalTimer.totaltime1 = playcontrol.totaltime2;
					TotalTimer.totaltime2 = playcontrol.totaltime1;
				}
				firstmoveadv = playcontrol.myfirstmoveadv;
				penaltyadv = playcontrol.mypenaltyadv;
				EightBallMoveCueBall.firstmove = playcontrol.myfirstmove;
				penalty = playcontrol.mypenalty;
				localbih = playcontrol.mylocalbih;
				nbih = playcontrol.mynbih;
				selectballforfirstplayer = playcontrol.mys1;
				selectballforsecondplayer = playcontrol.mys2;
				endgameplayer1 = playcontrol.mye1;
				endgameplayer2 = playcontrol.mye2;
				isselectball = playcontrol.isselectball;
				smallball = playcontrol.mysmallball;
				bigball = playcontrol.mybigball;
				
				// Parsed as (tourid > 1 and local tourId < 0) or local tourId >= 2, the same
				// condition displayallholes uses for calling the hole on the eight.
				if(tourid>1&&ShareNetWork.player.tourId<0 || ShareNetWork.player.tourId>=2){
					hasselecthole = playcontrol.hasselecthole;
					// Hole calling on the eight applies to whoever is at the table now. When
					// hosting as player 1 and shooting, that is endgameplayer1; when not shooting,
					// endgameplayer2. For hostplayer 2 the pairing is reversed.
					if(endgameplayer1||endgameplayer2){
						if(playcontrol.hostplayer==1&&isshootable){
							if(endgameplayer1){
								isselecthole = true;
							}else{
								isselecthole = false;
							}
						}else if(playcontrol.hostplayer==1&&!isshootable){
							if(endgameplayer2){
								isselecthole = true;
							}else{
								isselecthole = false;
							}
						}else if(playcontrol.hostplayer==2&&isshootable){
							if(endgameplayer2){
								isselecthole = true;
							}else{
								isselecthole = false;
							}
						}else if(playcontrol.hostplayer==2&&!isshootable){
							if(endgameplayer1){
								isselecthole = true;
							}else{
								isselecthole = false;
							}
						}
					}
					
					if(!isselecthole){
						// Second rule, parsed as (tourid > 3, tourid not 8 and local tourId < 0)
						// or local tourId >= 4: once groups are assigned, every shot needs a
						// called hole.
						if(tourid>3 && tourid!=8 && ShareNetWork.player.tourId<0 || ShareNetWork.player.tourId>=4){
							if(isselectball)
								isselecthole = true;
							else
								isselecthole = false;
						}
					}
					
					// If a hole was already called before the reconnect, its marker is shown and
					// the call is closed. Otherwise every hole is highlighted and, for the
					// shooter, made touchable so a hole can be picked.
					if(isselecthole){
						if(hasselecthole!=-1){
							isselecthole = false;
							CallHole.hasselectedhole = hasselecthole;
							setcallpoker(hasselecthole);
						}else{
							CallHole.hasselectedhole = -1;
							callpoker1.SetActive(false);
							callpoker2.SetActive(false);
							callpoker3.SetActive(false);
							callpoker4.SetActive(false);
							callpoker5.SetActive(false);
							callpoker6.SetActive(false);
							setcolorallholes(new Color(0,200,200));
							poker.SetActive(true);
							if(isshootable)
								CallHole.cantouch = true;
						}
					}
				}
				showmenubyinfornetwork();
				localballfirsttouch = playcontrol.myfirsttouch;
				localnewballinhole = playcontrol.mynewbih;
				localball0inhole = playcontrol.myball0inhole;
				localball8inhole = playcontrol.myball8inhole;
				localnumberballinwall = playcontrol.mynumbinwall;
				localsmallballinwall = playcontrol.mysmallballinwall;
				localbigballinwall = playcontrol.mybigballinwall;
				localselectholehasball = playcontrol.myselectholehasball;
				localselectholehasbigball = playcontrol.myselectholehasbigball;
				localselectholehassmallball = playcontrol.myselectholehassmallball;
				// With ball-in-hand pending, any ball in play whose 2D distance from the cue ball
				// is under 15 * 0.04572 = 0.6858 scene units makes ClientMoveBall move the cue
				// ball again, so it is not placed on top of that ball.
				if(EightBallMoveCueBall.firstmove > 0){
					for(int i = 1; i < 16; i++){
						if(AssemblyCSharp.myProgram.balls.ball[i].in_game != 0){
							float d2 = (float)System.Math.Sqrt((double)((ClientMoveBall.Ball[0].transform.position.x - ClientMoveBall.Ball[i].transform.position.x) * (ClientMoveBall.Ball[0].transform.position.x - ClientMoveBall.Ball[i].transform.position.x) + (ClientMoveBall.Ball[0].transform.position.y - ClientMoveBall.Ball[i].transform.position.y) * (ClientMoveBall.Ball[0].transform.position.y - ClientMoveBall.Ball[i].transform.position.y)));
							if(d2 < 15*0.04572f){
								ClientMoveBall.callgetballfromhole();
								break;
							}
						}
					}
				}
				// The reconnect came back while this player still had to shoot. The stick is
				// lowered and isnewshot cleared, and needsynshot is raised for the shot sync.
				if(playcontrol.iscasereconnectshouldshot){
					needsynshot = true;
					if(Stick.isinup||Stick.ismoveup){
						Stick.ismoveup = false;
						Stick.movedownstick();
					}
					isnewshot = false;
				}
			}else{
				if(isshootable)
					arraymes.Add(VN.chaomungbanthamgiachoibanphabong);
				else
					arraymes.Add(VN.chaomungbanthamgiachoidoithuphabong);
			}
			if(!isshootable){
				EightBallMoveCueBall.setInvisibleAll();
			}
			// The aiming points are built around the cue ball's current position, so this has to
			// come after any cue ball move above.
			cueballpos = ClientMoveBall.Ball[0].transform.position;
			AssemblyCSharp.vmath.initPointInCircle(ClientClickManager.MAX_ANGLE_DIVIDE, ClientClickManager.CUR_MAGNITUDE, cueballpos.x,cueballpos.y, ClientClickManager.alpha);
			
			endruniteew = false;
		}catch(Exception){
			ShareNetWork.session.setnullUDP();
		}
	}
	
	/// <summary>
	/// Puts every static field back to its idle value. Sentinels: -2 for supactioncode, -1 for the
	/// action codes and hole, -100 for timestamps, and null for localbih. winlosegame and OnEnable
	/// both call it, so a new match never sees the previous one's flags.
	/// </summary>
	public static void resetstaticvar(){
		batmes = true;
		isshootable = false;
		isrecvreqendgame = false;
		isselectball = inupdaterecv = false;
		penalty = false;
		endgameplayer1 = false;
		endgameplayer2 = false;
		
		oldshottype = -1;
		
		wintime = -100f;
		localball0inhole = false;
		checklownetwork3 = checklownetwork2 = checklownetwork = -100f;
		totaltime1 = totaltime2 = 0;
		
		isfinished = false;
		
		isrecv = false;
		messageon = false;
		firstmoveadv = 1;
		penaltyadv = false;
		endtimelinenum = lawnum = turnnum = 0;

		isnewshot = false;
		nbih = hitnum = 0;
		localbih = null;
		localballfirsttouch = 0;
		localnumberballinhole = 0;
		localnumberballinwall = 0;
		
		supactioncode = -2;
		actioncode = actioncode2 = decision = -1;

		iswaitingaftershot = false;
		
		tourid = -1;
		isselecthole = false;
		needinvisiblecallhole = false;
		
		hasselecthole = -1;
		
		localselectholehassmallball = localselectholehasbigball = localselectholehasball = false;
		timeneedsendendshotmes = -1f;
		needsendendshotmes = 0;
		initflag = false;
	}
	
	/// <summary>
	/// Shows the marker for called hole hsh (1–6): green when this player is shooting, red when the
	/// opponent called it. A value outside 1–6 shows nothing, but touching the holes is still
	/// turned off for the shooter so the call cannot be changed.
	/// </summary>
	void setcallpoker(int hsh){
		if(isshootable){
			if(hsh==1){
				callpoker1.GetComponent<SpriteRenderer>().color = Color.green;
			}if(hsh==2){
				callpoker2.GetComponent<SpriteRenderer>().color = Color.green;
			}if(hsh==3){
				callpoker3.GetComponent<SpriteRenderer>().color = Color.green;
			}if(hsh==4){
				callpoker4.GetComponent<SpriteRenderer>().color = Color.green;
			}if(hsh==5){
				callpoker5.GetComponent<SpriteRenderer>().color = Color.green;
			}if(hsh==6){
				callpoker6.GetComponent<SpriteRenderer>().color = Color.green;
			}
		}else{
			if(hsh==1){
				callpoker1.GetComponent<SpriteRenderer>().color = Color.red;
			}if(hsh==2){
				callpoker2.GetComponent<SpriteRenderer>().color = Color.red;
			}if(hsh==3){
				callpoker3.GetComponent<SpriteRenderer>().color = Color.red;
			}if(hsh==4){
				callpoker4.GetComponent<SpriteRenderer>().color = Color.red;
			}if(hsh==5){
				callpoker5.GetComponent<SpriteRenderer>().color = Color.red;
			}if(hsh==6){
				callpoker6.GetComponent<SpriteRenderer>().color = Color.red;
			}
		}
		
		if(isshootable)
			CallHole.cantouch = false;
		
		if(hsh==1){
			callpoker1.SetActive(true);
		}if(hsh==2){
			callpoker2.SetActive(true);
		}if(hsh==3){
			callpoker3.SetActive(true);
		}if(hsh==4){
			callpoker4.SetActive(true);
		}if(hsh==5){
			callpoker5.SetActive(true);
		}if(hsh==6){
			callpoker6.SetActive(true);
		}
	}
	
	public void resetballmenu(){
		menumng.reStart();
	}
	
	/// <summary>
	/// Hides all six pocketed-ball slots and every ball icon from 1 to 16 except 8, which is left
	/// as it is.
	/// </summary>
	public static void resetmsgmng(){
		for(int i = 1; i <= 6; i++)
			msgmng.setBallMenuInvisible(i);
		for(int i = 1; i <= 16; i++){
			if(i!=8)
				msgmng.setInvisible(i);
		}
	}
	
	/// <summary>
	/// Clears the per-turn UI before a shot plays. It drops ball-in-hand (firstmove 0), penalty,
	/// the hit-point marker and hole touching, and asks the timeline to restart.
	/// </summary>
	public static void setparabeforeshot(){
		resetmsgmng();
				
		EightBallTimeLine.resettimeline = true;
		EightBallMoveCueBall.firstmove = 0;
		EightBallMoveCueBall.setInvisibleAll();
		penalty = false;
		HitPoint.needreset = true;
		isnewshot = false;
		
		MainListAudio.numsound = 100;
		
		CallHole.cantouch = false;
	}
	
	/// <summary>
	/// Handles the end of the local shot simulation. It rounds every ball position to 10 decimals
	/// so all sides agree, puts any balls that left the table back into play, and applies the rule
	/// for pocketing the eight. It then sends the result through testtour and synAfterShotData,
	/// starts the watchdog and keeps the pocketed list for the next turn's menus.
	/// </summary>
	public static void setparaaftershot(int ballfirsttouch, bool newballinhole, bool ball0inhole, int numberballinhole, bool ball8inhole, int[] bih, int numberballinwall, bool smallballinwall, bool bigballinwall, int holeball8in, bool selectholehasball, bool selectholehasbigball, bool selectholehassmallball, int numberballouttable, int[] bot){
		testtour(hitnum,turnnum);
		
		for(int i = 0; i < 16; i++){
			AssemblyCSharp.myProgram.balls.ball[i].r.x = autoround(AssemblyCSharp.myProgram.balls.ball[i].r.x);
			AssemblyCSharp.myProgram.balls.ball[i].r.y = autoround(AssemblyCSharp.myProgram.balls.ball[i].r.y);
		}
		
		// Balls listed in bot are put back at their simulation position. Scene x is r.x * 10 +
		// 1.25 and y is r.y * 10, with the shadow at z = -1. For example, r = (0.5, 0.2) gives
		// (6.25, 2).
		for(int i = 0; i < numberballouttable; i++){
			int balln = bot[i];
			AssemblyCSharp.myProgram.balls.ball[balln].in_game = 1;
			ClientMoveBall.Ball[balln].GetComponent<Renderer>().enabled = true;
			ClientMoveBall.BallShadow[balln].SetActive(true);
			ClientMoveBall.Ball[balln].transform.position = new Vector3((float)AssemblyCSharp.myProgram.balls.ball[balln].r.x * 10f + 1.25f,(float)AssemblyCSharp.myProgram.balls.ball[balln].r.y * 10f, 0f);
			ClientMoveBall.BallShadow[balln].transform.position = new Vector3((float)AssemblyCSharp.myProgram.balls.ball[balln].r.x * 10f + 1.25f,(float)AssemblyCSharp.myProgram.balls.ball[balln].r.y * 10f,-1f);
			ClientMoveBall.flag[balln] = false;
		}
		
		isrecv = false;
		
		// The pocketed list may end early with -1. nih becomes the count before that marker, so
		// the message carries only real ball numbers; the rest of templocalbih stays 0.
		int nih = numberballinhole;
		int[] templocalbih = new int[nih];
		for(int i = 0; i < nih; i++){
			if(bih[i]==-1){
				nih = i;
				break;
			}
			templocalbih[i] = bih[i];
		}
		
		// Snapshots of in_game and position for all 16 balls, taken after the rounding and after
		// out-of-table balls were restored, so the server receives the corrected table.
		int[] singame = new int[16];
		for(int i = 0; i < 16; i++){
			singame[i] = AssemblyCSharp.myProgram.balls.ball[i].in_game;
		}
		
		double[] sposx = new double[16];
		double[] sposy = new double[16];
		for(int i = 0; i < 16; i++){
			sposx[i] = AssemblyCSharp.myProgram.balls.ball[i].r.x;
			sposy[i] = AssemblyCSharp.myProgram.balls.ball[i].r.y;
		}
		
		// When the eight drops while a hole is called, it must drop in the pocket paired with the
		// called hole (the same pairing as hamchuyendoilo: 1↔5, 2↔2, 3↔4, 4↔3, 5↔1, 6↔6). Any
		// other pocket, or an unknown pocket (-1), is reported as a cue-ball foul by setting
		// ball0inhole. For example, holeball8in 3 with hole 4 called passes, but holeball8in 3
		// with hole 1 called sets it.
		if(endgameplayer1||endgameplayer2){
			if(ball8inhole&&CallHole.hasselectedhole!=-1){
				if(holeball8in==1&&CallHole.hasselectedhole!=5&&!ball0inhole){
					ball0inhole = true;
				}else if(holeball8in==2&&CallHole.hasselectedhole!=2&&!ball0inhole){
					ball0inhole = true;
				}else if(holeball8in==3&&CallHole.hasselectedhole!=4&&!ball0inhole){
					ball0inhole = true;
				}else if(holeball8in==4&&CallHole.hasselectedhole!=3&&!ball0inhole){
					ball0inhole = true;
				}else if(holeball8in==5&&CallHole.hasselectedhole!=1&&!ball0inhole){
					ball0inhole = true;
				}else if(holeball8in==6&&CallHole.hasselectedhole!=6&&!ball0inhole){
					ball0inhole = true;
				}else if(holeball8in==-1){
					ball0inhole = true;
				}
			}
		}
		
		synAfterShotData(ballfirsttouch, newballinhole, ball0inhole, nih, ball8inhole, templocalbih, numberballinwall, smallballinwall, bigballinwall, selectholehasball, selectholehasbigball, selectholehassmallball, sposx, sposy, singame);
		
		// The called hole is used up by this shot. Update hides its marker next frame through
		// needinvisiblecallhole.
		if(CallHole.hasselectedhole!=-1){
			needinvisiblecallhole = true;
			CallHole.hasselectedhole = -1;
		}
		isselecthole = false;
		hasselecthole = -1;
		
		// Starts the first watchdog stage; Update escalates if no result comes back.
		checklownetwork = Time.time;
		
		cueballpos = ClientMoveBall.Ball[0].transform.position;
		
		nbih = numberballinhole;
		localbih = bih;
		// No pocketed balls gives an empty six-slot list, so the menu code never reads a null
		// array.
		if(nbih <= 0){
			nbih = 0;
			localbih = new int[6];
		}
		
		localballfirsttouch = ballfirsttouch;
		localnewballinhole = newballinhole;
		localball0inhole = ball0inhole;
		localball8inhole = ball8inhole;
		localsmallballinwall = smallballinwall;
		localbigballinwall = bigballinwall;
		localnumberballinwall = numberballinwall;
		
		localselectholehasball = selectholehasball;
		localselectholehasbigball = selectholehasbigball;
		localselectholehassmallball = selectholehassmallball;
	}
	
	/// <summary>
	/// Used after a reconnect to rebuild the pocketed-ball slots and, when groups are assigned, the
	/// group menus. The group pairing is swapped for hostplayer 2.
	/// </summary>
	void showmenubyinfornetwork(){
		for(int i = 0; i < 6; i++){
			if(i<nbih){
				msgmng.setBallMenuVisible(i+1);
				msgmng.setVisible(localbih[i]);
				msgmng.setBallPos(localbih[i],i+1);
			}else{
				msgmng.setBallMenuInvisible(i+1);
			}
		}
		if(isselectball){
			menumng.setVisiblaAll();
			if(playcontrol.hostplayer==1){
				menumng.setrightpos(selectballforfirstplayer,1);
				menumng.setrightpos(selectballforsecondplayer,2);
			}else{
				menumng.setrightpos(selectballforsecondplayer,1);
				menumng.setrightpos(selectballforfirstplayer,2);
			}
			displayball();
		}
	}
	
	/// <summary>
	/// Called by iTween when a message has slid off. It starts the next message if one is queued;
	/// otherwise it clears endruniteew so Update can start one later.
	/// </summary>
	void checkcompletemsg(){
		if(arraymes.Count>0){
			StartCoroutine("CallMessage");
		}else{
			endruniteew = false;
		}
	}

	/// <summary>
	/// One message cycle: takes the head of arraymes, slides the frame in for 0.75 s, holds for 4 s
	/// and slides out for 0.8 s. Its completion calls checkcompletemsg, so queued lines play back
	/// to back about 5.55 s apart. Callers must make sure the queue is not empty, because it reads
	/// arraymes[0] at once.
	/// </summary>
	IEnumerator CallMessage(){
		endruniteew = true;
        stvMessage.GetComponent<UILabel>().text = arraymes[0];
        arraymes.RemoveAt(0);
        iTween.MoveTo(sFrameMessage, new Vector3(sPivotOnMessage.transform.position.x, sPivotOnMessage.transform.position.y, sPivotOnMessage.transform.position.z), 0.75f);
        yield return new WaitForSeconds(4f);
        iTween.MoveTo(sFrameMessage, iTween.Hash("x", sPivotOffMessage.transform.position.x, "y", sPivotOffMessage.transform.position.y, "time", 0.8f, "oncomplete", "checkcompletemsg", "onCompleteTarget", gameObject));
	}
	
	/// <summary>
	/// Leaves the match. It clears guides, balls, menus and overlays, and stores result b in
	/// ShareNetWork.iGameOver only for non-tournament play or a lost UDP link. It resets the static
	/// state of this class and of playcontrol, ClientMoveBall and Messenger, then swaps the table
	/// for the loading object.
	/// </summary>
	public void winlosegame(int b){ 
		wintime = -100f;
		ClientClickManager.resetposforguideline();
		ClientMoveBall.setVisibleAllBallAndShadow(false);
		
		resetmsgmng();
		resetballmenu();
		bgwinmes.SetActive(false);
		scriptdisable.SetActive(false);
		MainListAudio.numsound = 100;
		
		if(ShareNetWork.player.tourId<0||ShareNetWork.disconnectudp){
			ShareNetWork.iGameOver = b;
		}else if(ShareNetWork.stagetournament==2){
			ShareNetWork.dangdautranfinaltour = true;
		}
		
		playcontrol.resetstaticvar();
		ClientMoveBall.resetstaticvar();
		resetstaticvar();
		Messenger.resetstaticvar();
		
		System.GC.Collect();
		
		LoadingControl.vaoscene = false;
		loadingObject.SetActive(true);
		totalObject.SetActive(false);
	}
	
	/// <summary>
	/// ac 0 leaves at once with result 2. ac 4 sets iwin to 0, shows bgwinmes and stamps wintime,
	/// so Update leaves 3 seconds later.
	/// </summary>
	void xulyxinthua(int ac){
		isfinished = true;
		ShareNetWork.player.table.tattay = true;
		if(ac==0){
			if(Stick.isinup||Stick.ismoveup){
				Stick.ismoveup = false;
				Stick.movedownstick();
			}
			winlosegame(2);
		}else if(ac==4){
			ShareNetWork.player.table.iwin = 0;
			if(Stick.isinup||Stick.ismoveup){
				Stick.ismoveup = false;
				Stick.movedownstick();
			}
			bgwinmes.SetActive(true);
			wintime = Time.time;
		}
	}
	
	/// <summary>
	/// Applies an end-of-game code from the server. Code 0 queues a line and sets iwin to 1; code 4
	/// sets iwin to 0 and shows bgwinmes. Both lower the stick and stamp wintime for the 3-second
	/// wait in Update. Any other code only sets isfinished.
	/// </summary>
	void treatcodeendgame(int ac){
		isfinished = true;
		if(ac==0){
			arraymes.Add(VN.banlanguoithuacuoc);
			ShareNetWork.player.table.iwin = 1;
			if(Stick.isinup||Stick.ismoveup){
				Stick.ismoveup = false;
				Stick.movedownstick();
			}
			wintime = Time.time;
		}else if(ac==4){
			ShareNetWork.player.table.iwin = 0;
			bgwinmes.SetActive(true);
			
			if(Stick.isinup||Stick.ismoveup){
				Stick.ismoveup = false;
				Stick.movedownstick();
			}
			wintime = Time.time;
		}
	}
	
	/// <summary>
	/// Frame loop. It waits for ClientMoveBall, then handles, in order: the message queue,
	/// one-frame events from Messenger (each ends the frame), the call-hole marker, the watchdog,
	/// the timeline gate, the six-turn exit, the result timer, concede and end-game requests, and
	/// finally the pending shot result.
	/// </summary>
	void Update () {

		if(!initflag){
			if(!ClientMoveBall.init){
				return;
			}
			init();
		}

		if(arraymes.Count>0&&!endruniteew){
			StartCoroutine("CallMessage");
		}
		if(Messenger.isrecvforxinthua||Messenger.isrecvnormalxinthua){
			Messenger.isrecvforxinthua = false;
			Messenger.isrecvnormalxinthua = false;
			nickxinthua = Messenger.nickxinthua;
			isxinthua = true;
			return;
		}else if(ShareNetWork.thangluon){
			ShareNetWork.thangluon = false;
			for(int i = 0; i < ShareNetWork.player.table.Listlayer.Count; i++){
				if(!ShareNetWork.player.table.Listlayer[i].nick.Equals(ShareNetWork.player.nick)){
					nickxinthua = ShareNetWork.player.table.Listlayer[i].nick;
				}
			}
			
			isxinthua = true;
			return;
		}else if(Messenger.isrecvforcallhole){
			Messenger.isrecvforcallhole = false;
			// A called hole is applied only when it belongs to the current turn; a call stamped
			// for another turn is dropped.
			if(Messenger.isrecvforcallholeturnnum==turnnum){
				isselecthole = false;
				poker.SetActive(false);
				hasselecthole = Messenger.calledhole;
				CallHole.hasselectedhole = hasselecthole;
				setcallpoker(hasselecthole);
			}
			return;
		}
		
		if(needinvisiblecallhole){
			needinvisiblecallhole = false;
			
			poker.SetActive(false);
			if(CallHole.hasselectedhole == -1){
				callpoker1.SetActive(false);
				callpoker2.SetActive(false);
				callpoker3.SetActive(false);
				callpoker4.SetActive(false);
				callpoker5.SetActive(false);
				callpoker6.SetActive(false);
			}
		}
		
		if(isdoistick){
			isdoistick = false;
			setstickuser(isshootable);
		}
		
		// Watchdog escalation. After a shot, 6 s with no result queues the first notice and starts
		// stage three. 8 s more queues the second notice and starts stage two, and 10 s more drops
		// the UDP session, so 24 s in all. Stage two is tested first so that once it is running,
		// the later stages cannot fire again.
		if(isfinished||isnewshot){
			checklownetwork = -100f;
			checklownetwork2 = -100f;
			checklownetwork3 = -100f;
		}else if(Time.time - checklownetwork2 > TIMEOUT*2.5f&&checklownetwork2>0&&!isnewshot){
			checklownetwork2 = -100f;
			myDebug.mDebug(1,"\n---Timeout, reconnect do da ve xong nhung ko thay server gui endshot ve\n");
			ShareNetWork.session.setnullUDP();
		}else if(Time.time - checklownetwork3 > TIMEOUT*2 && checklownetwork3>0&&!isnewshot){
			checklownetwork3 = -100f;
			checklownetwork2 = Time.time;
			arraymes.Add(VN.doithuketnoikem);
		}else if(Time.time - checklownetwork > TIMEOUT*1.5f && checklownetwork>0&&!isnewshot){
			checklownetwork = -100f;
			checklownetwork3 = Time.time;
			arraymes.Add(VN.doithuketnoikemdoigiaylat);
		}

		// Nothing below runs until the timeline has set its safe start time.
		if(!EightBallTimeLine.initsafetime){
			return ;
		}
		
		if(ketthuc6luot){
			ketthuc6luot = false;
			timeketthuc6luot = Time.time;
		}
		
		// Eight seconds after the six-turn notice, the stored table and tournament ids are cleared
		// and saved, so a restart does not try to rejoin, and then the session is dropped.
		if(Time.time - timeketthuc6luot > 8f && timeketthuc6luot>0){
			ShareNetWork.player.simpleplayId = -1;
			
			if(ShareNetWork.player.table!=null){
				ShareNetWork.player.table.tableId = -1;
				ShareNetWork.player.tableidpref = -1;
				ShareNetWork.player.touridpref = -1;
				ShareNetWork.player.idtournamentpref = -1;
				ShareNetWork.player.simplepref = true;
				ShareNative.SaveInformationToPref(ShareNetWork.player.simpleplayId,ShareNetWork.player.table.tableId,ShareNetWork.player.idtournamentpref,true);
			}
			ShareNetWork.session.setnullUDP();
		}
		
		// Three seconds after the result. In tourid 8, ShareNetWork.ratio is read as "nick:a:b",
		// where a is the named player's count. For example, "me:1:0" read by "me" gives
		// iwintattay1 = 1 and iwintattay2 = 0. The finished game then adds one point to the
		// winner's side, and a side reaching 2 ends the series through tattay.
		if(Time.time - wintime > 3 && wintime>0){
			if(tourid==8){
				string ratio = ShareNetWork.ratio;
				if(ratio.Split(':')[0].Equals(ShareNetWork.player.nick)){
					ShareNetWork.player.table.iwintattay1 = System.Convert.ToInt16(ratio.Split(':')[1]);
					ShareNetWork.player.table.iwintattay2 = System.Convert.ToInt16(ratio.Split(':')[2]);
				}else{
					ShareNetWork.player.table.iwintattay2 = System.Convert.ToInt16(ratio.Split(':')[1]);
					ShareNetWork.player.table.iwintattay1 = System.Convert.ToInt16(ratio.Split(':')[2]);
				}
				// actioncode 0 (or actioncode2 for hostplayer 2) is counted as a point for side 2,
				// and any other code as a point for side 1.
				if(playcontrol.hostplayer==1){
					if(actioncode==0)
						ShareNetWork.player.table.iwintattay2 += 1;
					else
						ShareNetWork.player.table.iwintattay1 += 1;
				}else{
					if(actioncode2==0)
						ShareNetWork.player.table.iwintattay2 += 1;
					else
						ShareNetWork.player.table.iwintattay1 += 1;
				}
				if(ShareNetWork.player.table.iwintattay1 == 2 || ShareNetWork.player.table.iwintattay2 == 2){
					ShareNetWork.player.table.tattay  = true;
				}
				winlosegame(10);
			}else if(tourid<0 && ShareNetWork.player.tourId < 0){
				ShareNetWork.session.setnullUDP();
			}else{
				winlosegame(1);
			}
		}
		
		if(isxinthua){
			isxinthua = false;
			if(nickxinthua.Equals(ShareNetWork.player.nick)){
				// The match clock ran out (the server's 98 with the player's own nick): the line at once,
				// then the result screen's wait, as for a lost game.
				if(ShareNetWork.player.tourId>=0 && TotalTimer.totaltime1<2){
					isfinished = true;
					StopCoroutine("CallMessage");
					endruniteew = false;
					arraymes.Insert(0, VN.ketthucthoigiantong);
					wintime = Time.time;
				}else
				xulyxinthua(0);
			}else{
				// The opponent conceded. A line with their name is queued, unless this is a
				// tournament and TotalTimer.totaltime2 is under 2, which queues the clock line.
				// Then the win path of xulyxinthua runs.
				for(int i = 0; i < ShareNetWork.player.table.Listlayer.Count; i++){
					if(ShareNetWork.player.table.Listlayer[i].nick.Equals(nickxinthua)){
						if(ShareNetWork.player.tourId<0 || (ShareNetWork.player.tourId>=0 && TotalTimer.totaltime2>=2))
							arraymes.Add(ShareNetWork.player.table.Listlayer[i].name+VN.cachdabocuoc);
						else
							arraymes.Add(VN.thangdothoigiantong);
						break;
					}
				}
				xulyxinthua(4);
			}
		}
		if(isrecvreqendgame){
			isrecvreqendgame = false;
			// reqendgame false sets iwin to 1 and queues a line; true sets iwin to 0 and shows
			// bgwinmes. Both stamp wintime so Update leaves 3 seconds later.
			if(!reqendgame){
				isfinished = true;
				
				ShareNetWork.player.table.iwin = 1;
				if(Stick.isinup||Stick.ismoveup){
					Stick.ismoveup = false;
					Stick.movedownstick();
				}
				arraymes.Add(VN.banlanguoithuacuoc);
				wintime = Time.time;
			}else{
				isfinished = true;
				ShareNetWork.player.table.iwin = 0;
				if(Stick.isinup||Stick.ismoveup){
					Stick.ismoveup = false;
					Stick.movedownstick();
				}
				bgwinmes.SetActive(true);
				wintime = Time.time;
			}
		}
		
		// Applies the server's verdict stored by a callback. The result is refused, and the
		// session dropped, if ClientMoveBall.shoted is still set. It is also refused when the code
		// is neither 6 nor 7 and ClientMoveBall.shotdeal is not set.
		if(isrecv){
			if(ClientMoveBall.shoted){
				ShareNetWork.session.setnullUDP();
			}
			inupdaterecv = true;
			
			// Codes 6 and 7 can come without a finished local shot, so the pre-shot reset runs
			// here and any called hole is cleared.
			if(actioncode==6 || actioncode==7){
				setparabeforeshot();
				ClientClickManager.setInVisibleAll();
				
				if(CallHole.hasselectedhole!=-1){
					CallHole.hasselectedhole = -1;
				}
				poker.SetActive(false);
				if(CallHole.hasselectedhole == -1){
					callpoker1.SetActive(false);
					callpoker2.SetActive(false);
					callpoker3.SetActive(false);
					callpoker4.SetActive(false);
					callpoker5.SetActive(false);
					callpoker6.SetActive(false);
				}
				isselecthole = false;
				hasselecthole = -1;
			}else if(!ClientMoveBall.shotdeal){
				ShareNetWork.session.setnullUDP();
			}
			
			setsmallbigball(localbih, nbih);
			
			MainListAudio.numsound = 100;
			
			for(int i = 0; i < 6; i++){
				if(i<nbih){
					msgmng.setBallMenuVisible(i+1);
					msgmng.setVisible(localbih[i]);
					msgmng.setBallPos(localbih[i],i+1);
				}else{
					msgmng.setBallMenuInvisible(i+1);
				}
			}
			
			// Turn outcomes: 3 passes the turn with no ball-in-hand. 7, 20 and 21 pass it with
			// ball-in-hand (firstmove 5); 20 also brings the cue ball back from the pocket. 6
			// passes it with firstmove 1. 1 and 5 keep the turn. 11 and 12 keep it and assign
			// groups. 0 and 4 end the game. For the shooter, penalty and firstmove are set;
			// otherwise the adv fields record what the opponent got.
			if(actioncode==3 || actioncode==7){
				isshootable = !isshootable;
				EightBallTimeLine.setclienttimeline = true;
				if(actioncode==3){
					penalty = false;
					EightBallMoveCueBall.firstmove = 0;
					firstmoveadv = 0;
					penaltyadv = false;
				}else if(actioncode==7){
					if(isshootable){
						penalty = true;
						EightBallMoveCueBall.firstmove = 5;
						firstmoveadv = 0;
						penaltyadv = false;
					}else{
						firstmoveadv = 5;
						penaltyadv = true;
					}
				}
			}else if(actioncode == 20 ){ // dua bong cai sang giua khi no vao lo
				isshootable = !isshootable;
				EightBallTimeLine.setclienttimeline = true;
				getCueBallFromHole();
				cueballpos = ClientMoveBall.Ball[0].transform.position;
				if(isshootable){
					penalty = true;
					EightBallMoveCueBall.firstmove = 5;
					firstmoveadv = 0;
					penaltyadv = false;
				}else{
					firstmoveadv = 5;
					penaltyadv = true;
				}
			}else if(actioncode == 21){
				isshootable = !isshootable;
				EightBallTimeLine.setclienttimeline = true;
				if(isshootable){
					penalty = true;
					EightBallMoveCueBall.firstmove = 5;
					firstmoveadv = 0;
					penaltyadv = false;
				}else{
					firstmoveadv = 5;
					penaltyadv = true;
				}
			}else if(actioncode==5 || actioncode==1){
				EightBallTimeLine.setclienttimeline = true;
				penalty = false;
				EightBallMoveCueBall.firstmove = 0;
				firstmoveadv = 0;
				penaltyadv = false;
			}else if(actioncode==0 || actioncode==4){
				isshootable = false;
				if(playcontrol.hostplayer == 1){
					treatcodeendgame(actioncode);
				}else{
					treatcodeendgame(actioncode2);
				}
			}else if(actioncode==6){
				isshootable = !isshootable;
				EightBallTimeLine.setclienttimeline = true;
				if(isshootable){
					penalty = true;
					EightBallMoveCueBall.firstmove = 1;
					firstmoveadv = 0;
					penaltyadv = false;
				}else{
					firstmoveadv = 1;
					penaltyadv = true;
				}
			}else if(actioncode==11){
				EightBallTimeLine.setclienttimeline = true;
				penalty = false;
				EightBallMoveCueBall.firstmove = 0;
				firstmoveadv = 0;
				penaltyadv = false;
				isselectball = true;
				menumng.setVisiblaAll();
				selectballforfirstplayer = false;
				selectballforsecondplayer = true;
				if(playcontrol.hostplayer==1){
					arraymes.Add(VN.bansedanhbongmau);
				}else{
					arraymes.Add(VN.bansedanhbongkhoang);
				}
				if(playcontrol.hostplayer==1){
					menumng.setrightpos(false,1);
					menumng.setrightpos(true,2);
				}else{
					menumng.setrightpos(true,1);
					menumng.setrightpos(false,2);
				}
			}else if(actioncode==12){
				EightBallTimeLine.setclienttimeline = true;
				penalty = false;
				EightBallMoveCueBall.firstmove = 0;
				firstmoveadv = 0;
				penaltyadv = false;
				isselectball = true;
				menumng.setVisiblaAll();
				selectballforfirstplayer = true;
				selectballforsecondplayer = false;
				if(playcontrol.hostplayer==1){
					arraymes.Add(VN.bansedanhbongkhoang);
				}else{
					arraymes.Add(VN.bansedanhbongmau);
				}
				if(playcontrol.hostplayer==1){
					menumng.setrightpos(true,1);
					menumng.setrightpos(false,2);
				}else{
					menumng.setrightpos(false,1);
					menumng.setrightpos(true,2);
				}
			}
			displayball();
			
			// The turn sound plays only when this player now shoots and the game goes on.
			if(isshootable && actioncode!=0 && actioncode!=4){
				MainListAudio.volume = 1f;
				MainListAudio.numsound = 5;
			}
			showmesaftershot();
			stickmoveaftershot();
			setstickuser(isshootable);
			displayallholes();
			
			// Clears the per-shot lists and flags and raises isnewshot. That stops the watchdog
			// and lets the next shot begin.
			ClientClickManager.batmesbatgl = true;
			ClientMoveBall.shotdeal = false;
			EightBallMoveCueBall.listmoveball.Clear();
			ClientClickManager.listalphaprocess.Clear();
			ClientClickManager.firstendshot = true;
			isrecv = false;
			inupdaterecv = false;
			isnewshot = true;
		}
	}
	
	/// <summary>
	/// The stick sprite index is the player's idstick minus 1, so idstick 1 picks StickTable[0].
	/// The shooter's own stick is used on their turn and the opponent's (sale) otherwise.
	/// </summary>
	void setstickuser(bool isshootable){
		if(isshootable){
			StickScene.GetComponent<SpriteRenderer>().sprite = StickTable[(int)(ShareNetWork.player.table.you.idstick-1)];
			ClientClickManager.cuestick.GetComponent<SpriteRenderer>().sprite = StickTable[(int)(ShareNetWork.player.table.you.idstick-1)];
		}else{
			StickScene.GetComponent<SpriteRenderer>().sprite = StickTable[(int)(ShareNetWork.player.table.sale.idstick-1)];
			ClientClickManager.cuestick.GetComponent<SpriteRenderer>().sprite = StickTable[(int)(ShareNetWork.player.table.sale.idstick-1)];
		}
	}
	
	/// <summary>
	/// Decides, after each result, whether the coming shot needs a called hole, using the same two
	/// tour rules as reStart. If it does, a line is queued, the holes are highlighted and, for the
	/// shooter, hole touching is enabled. It does nothing once the game is finished.
	/// </summary>
	void displayallholes(){
		if(isfinished){
			return ;
		}
		
		if(ShareNetWork.player.tourId < 0 && tourid>1 ||
				ShareNetWork.player.tourId>=2){
			if(endgameplayer1||endgameplayer2){
				if(playcontrol.hostplayer==1&&isshootable){
					if(endgameplayer1){
						isselecthole = true;
					}else{
						isselecthole = false;
					}
				}else if(playcontrol.hostplayer==1&&!isshootable){
					if(endgameplayer2){
						isselecthole = true;
					}else{
						isselecthole = false;
					}
				}else if(playcontrol.hostplayer==2&&isshootable){
					if(endgameplayer2){
						isselecthole = true;
					}else{
						isselecthole = false;
					}
				}else if(playcontrol.hostplayer==2&&!isshootable){
					if(endgameplayer1){
						isselecthole = true;
					}else{
						isselecthole = false;
					}
				}
			}
		}
		
		if(!isselecthole){
			if(tourid > 3 && tourid!=8 && ShareNetWork.player.tourId < 0 ||
					ShareNetWork.player.tourId>=4){
				if(isselectball)
					isselecthole = true;
				else
					isselecthole = false;
			}
		}
		
		if(isselecthole){
			if(isshootable)
				arraymes.Add(VN.banduocgoilo);
			else
				arraymes.Add(VN.doithudcgoilo);
			
			setcolorallholes(new Color(0,200,200));
			poker.SetActive(true);
			if(isshootable)
				CallHole.cantouch = true;
		}
	}
	
	void setcolorallholes(Color color){
		p1.GetComponent<UISprite>().color = color;
		p2.GetComponent<UISprite>().color = color;
		p3.GetComponent<UISprite>().color = color;
		p4.GetComponent<UISprite>().color = color;
		p5.GetComponent<UISprite>().color = color;
		p6.GetComponent<UISprite>().color = color;
	}
	
	/// <summary>
	/// Fills both group menus. For hostplayer 1, selectballforfirstplayer true shows the small
	/// group in menu 1; hostplayer 2 uses the opposite mapping. The eight-ball slot's visibility is
	/// then set per endgame flag, again with sides swapped for hostplayer 2.
	/// </summary>
	public void displayball(){
		if(isselectball){
			if(playcontrol.hostplayer==1){
				if(selectballforfirstplayer){
					menumng.setballpos(getsmallballcol(),1);
				}else{
					menumng.setballpos(getbigballcol(),1);
				}
				if(selectballforsecondplayer){
					menumng.setballpos(getsmallballcol(),2);
				}else{
					menumng.setballpos(getbigballcol(),2);
				}
			}else{
				if(selectballforfirstplayer){
					menumng.setballpos(getbigballcol(),1);
				}else{
					menumng.setballpos(getsmallballcol(),1);
				}
				if(selectballforsecondplayer){
					menumng.setballpos(getbigballcol(),2);
				}else{
					menumng.setballpos(getsmallballcol(),2);
				}
			}
			
			if(playcontrol.hostplayer == 1){
				if(endgameplayer1){
					menumng.setVisibleSecondBallMenu8(false);
				}
				if(endgameplayer2){
					menumng.setVisibleFirstBallMenu8(true);
				}
			}else{
				if(endgameplayer1){
					menumng.setVisibleSecondBallMenu8(true);
				}
				if(endgameplayer2){
					menumng.setVisibleFirstBallMenu8(false);
				}
			}
		}
	}
	
	public static void setPosforCueBall(){
		ClientMoveBall.setposforcueball = true;
	}
	public static void getCueBallFromHole(){
		ClientMoveBall.getballfromhole = true;
	}
	/// <summary>
	/// Marks the first nnih pocketed balls as gone from their group. Balls 1–7 clear smallball[n-1]
	/// and 9–15 clear bigball[n-9]; 0, 8 and other values are skipped. For example, 11 clears
	/// bigball[2].
	/// </summary>
	public static void setsmallbigball(int[] bih, int nnih){
		for(int i = 0; i < nnih; i++){
			if(bih[i]>0 && bih[i]<8){
				smallball[bih[i]-1] = false;
			}else if(bih[i]>8 && bih[i]<16){
				bigball[bih[i]-9] = false;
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
	/// Sends message 22 with the player, the table, the hit and turn counters, the Messenger
	/// shorts, and entries 0, 1, 8 and 15 of newpos (ints) and newarc (doubles). Each array that is
	/// null is replaced by four -1 values, so the message length is the same either way.
	/// </summary>
	public static void testtour(int hitnumint, int turnnumint){
		lock(locksend){
			Message a2 = new Message(22);
			myIO.writeInt(ShareNetWork.player.userid,a2);
			myIO.writeInt(ShareNetWork.player.table.tableId,a2);
			myIO.writeInt(hitnumint,a2);
			myIO.writeInt(turnnumint,a2);
			myIO.writeShort(Messenger.v1,a2);
			myIO.writeShort(Messenger.v2,a2);
			myIO.writeShort(Messenger.v3,a2);
			myIO.writeShort(Messenger.v4,a2);
			myIO.writeShort(Messenger.v5,a2);
			myIO.writeShort(Messenger.v6,a2);
			myIO.writeShort(Messenger.hsb,a2);
			
			if(ShareNetWork.newpos!=null){
				myIO.writeInt(ShareNetWork.newpos[0],a2);
				myIO.writeInt(ShareNetWork.newpos[1],a2);
				myIO.writeInt(ShareNetWork.newpos[8],a2);
				myIO.writeInt(ShareNetWork.newpos[15],a2);
			}else{
				myIO.writeInt(-1,a2);
				myIO.writeInt(-1,a2);
				myIO.writeInt(-1,a2);
				myIO.writeInt(-1,a2);
			}
			if(ShareNetWork.newarc!=null){
				myIO.writeDouble(ShareNetWork.newarc[0],a2);
				myIO.writeDouble(ShareNetWork.newarc[1],a2);
				myIO.writeDouble(ShareNetWork.newarc[8],a2);
				myIO.writeDouble(ShareNetWork.newarc[15],a2);
				
			}else{
				myIO.writeDouble(-1,a2);
				myIO.writeDouble(-1,a2);
				myIO.writeDouble(-1,a2);
				myIO.writeDouble(-1,a2);
			}
			ShareNetWork.session.sendMessageUDP(a2,1);
		}
	}
	
	/// <summary>
	/// Builds message 8 with the shot result. Its fields are the player, counters and shooter flag;
	/// 60 plus the pocketed count (two balls give 62); the flags; a zero byte; the pocketed ball
	/// numbers; then 16 x, 16 y and 16 in_game values. It keeps the message in endshotmessage and
	/// raises iswaitingaftershot, which doneaftershot requires before it accepts a reply.
	/// </summary>
	public static void synAfterShotData(int ballfirsttouch, bool newballinhole, bool ball0inhole, int numberballinhole, bool ball8inhole, int[] bih, int numberballinwall, bool smallballinwall, bool bigballinwall, bool selectholehasball, bool selectholehasbigball, bool selectholehassmallball, double[] sposx, double[] sposy, int[] singame){
		lock(locksend){
			Message a2 = new Message(8);
			myIO.writeInt(ShareNetWork.player.userid,a2);
			myIO.writeInt(hitnum,a2);
			myIO.writeInt(turnnum,a2);
			myIO.writeBoolean(isshootable,a2);
			myIO.writeInt(60 + numberballinhole,a2);
			
			myIO.writeInt(ballfirsttouch,a2);
			myIO.writeBoolean(newballinhole,a2);
			myIO.writeBoolean(ball0inhole,a2);
			myIO.writeInt(numberballinhole,a2);
			myIO.writeBoolean(ball8inhole,a2);
			myIO.writeInt(numberballinwall,a2);
			myIO.writeBoolean(smallballinwall,a2);
			myIO.writeBoolean(bigballinwall,a2);
			
			myIO.writeBoolean(selectholehasball,a2);
			myIO.writeBoolean(selectholehasbigball,a2);
			myIO.writeBoolean(selectholehassmallball,a2);
			myIO.writeByte(0,a2);
			// Exactly numberballinhole entries are read from bih, so the array must hold at least
			// that many.
			for(int i = 0; i < numberballinhole; i++){
				myIO.writeInt(bih[i],a2);
			}
			for(int i = 0; i < 16; i++){
				myIO.writeDouble(sposx[i],a2);
			}
			for(int i = 0; i < 16; i++){
				myIO.writeDouble(sposy[i],a2);
			}
			for(int i = 0; i < 16; i++){
				myIO.writeInt(singame[i],a2);
			}
			endshotmessage = a2;
			ShareNetWork.session.sendMessageUDP(a2,1);
		}
		timeneedsendendshotmes = -1f;
		needsendendshotmes = 1;
		iswaitingaftershot = true;
	}
	
	/// <summary>
	/// Server reply to a shot. A result is ignored unless vn is greater than lawnum and a reply is
	/// awaited. A turn number that is not exactly one ahead drops the session but still records the
	/// result. tt1 and tt2 are stored in seat order, swapped for hostplayer 2, and isrecv hands
	/// everything to Update. For example, with turnnum 4, trangthaiban 5 moves it to 5.
	/// </summary>
	public virtual void doneaftershot(int ac, int ac2, int sac, bool eg1, bool eg2, int dec, int ost, int vn, int trangthaiban, byte tt1, byte tt2){
		if(lawnum >= vn){
			return;
		}
		
		if(!iswaitingaftershot){
			return;
		}
		if(turnnum != trangthaiban - 1){
			ShareNetWork.session.setnullUDP();
		}else{
			turnnum = trangthaiban;
		}
		lawnum = vn;
		iswaitingaftershot = false;
		
		if(playcontrol.hostplayer==1){
			if(TotalTimer.totaltime1 != tt1)
				TotalTimer.totaltime1 = tt1;
			if(TotalTimer.totaltime2 != tt2)
				TotalTimer.totaltime2 = tt2;
		}else if(playcontrol.hostplayer==2){
			if(TotalTimer.totaltime1 != tt2)
				TotalTimer.totaltime1 = tt2;
			if(TotalTimer.totaltime2 != tt1)
				TotalTimer.totaltime2 = tt1;
		}
		actioncode = ac;
		actioncode2 = ac2;
		supactioncode = sac;
		endgameplayer1 = eg1;
		endgameplayer2 = eg2;
		decision = dec;
		oldshottype = ost;
		isrecv = true;
	}
	
	/// <summary>
	/// Server notice that a turn timed out without a shot. It uses the same turn check and clock
	/// mapping as doneaftershot. With oldshottype -1, showmesaftershot queues only the turn line,
	/// and decision is fixed at 7.
	/// </summary>
	public virtual void doneendtimeline(int ac, int tn, byte tt1, byte tt2){
		if(turnnum != tn - 1){
			ShareNetWork.session.setnullUDP();
		}else{
			turnnum = tn;
		}
		
		EightBallTimeLine.resettimeline = true;
		if(playcontrol.hostplayer==1){
			if(TotalTimer.totaltime1 != tt1)
				TotalTimer.totaltime1 = tt1;
			if(TotalTimer.totaltime2 != tt2)
				TotalTimer.totaltime2 = tt2;
		}else if(playcontrol.hostplayer==2){
			if(TotalTimer.totaltime1 != tt2)
				TotalTimer.totaltime1 = tt2;
			if(TotalTimer.totaltime2 != tt1)
				TotalTimer.totaltime2 = tt1;
		}
		actioncode = ac;
		supactioncode = -1;
		decision = 7;
		oldshottype = -1;
		isrecv = true;
	}
	
	/// <summary>
	/// Queues the notice and raises ketthuc6luot; Update turns that into a timestamp and leaves the
	/// table 8 seconds later.
	/// </summary>
	public virtual void donexuly6timeline(byte bt){
		arraymes.Add(VN.ketthucbando6luotkodanh);
		ketthuc6luot = true;
	}
	
	public virtual void donereqendgame(bool reg){
		reqendgame = reg;
		isrecvreqendgame = true;
	}
	
	public virtual void donexinthua(string nick){
		nickxinthua = nick;
		isxinthua = true;
	}
	
	/// <summary>
	/// Queues two lines for the shot's type and the server's decision: a turn line and a reason
	/// line. The reason line is shown only for decisions that name a foul. Unknown shot types queue
	/// only the turn line; a known type with an unlisted decision queues nothing.
	/// </summary>
	public void showmesaftershot(){
		if(oldshottype == 0){
			if(decision == 0){
				if(isshootable){
					arraymes.Add(VN.denluotban);
					arraymes.Add(VN.banduocdichuyenbongcaidodoithudanhloi);
				}else{
					arraymes.Add(VN.danhbongbiloi);
					arraymes.Add(VN.banbimatluotdanh);
				}
			}else if(decision == 2){
				if(isshootable){
					arraymes.Add(VN.denluotban);
					arraymes.Add(VN.banduocdichuyenbongcai);
				}else{
					arraymes.Add(VN.loidobongcaixuonglo);
					arraymes.Add(VN.banbimatluotdanh);
				}
			}else if(decision == 3){
				if(isshootable){
					arraymes.Add(VN.denluotban);
					arraymes.Add(VN.dichuyenbongcaidochambangnho4);
				}else{
					arraymes.Add(VN.loisobongchambangnho4);
					arraymes.Add(VN.banbimatluotdanh);
				}
			}else if(decision == 4){
				if(isshootable){
					arraymes.Add(VN.denluotban);
				}else{
					arraymes.Add(VN.banbimatluotdanh);
				}
			}
		}else if(oldshottype == 1){
			if(decision == 0){
				if(isshootable){
					arraymes.Add(VN.denluotban);
					arraymes.Add(VN.banduocdichuyenbongcaidodanhbongbiloi);
				}else{
					arraymes.Add(VN.danhbongbiloi);
					arraymes.Add(VN.banbimatluotdanh);
				}
			}else if(decision == 2){
				if(isshootable){
					arraymes.Add(VN.denluotban);
					arraymes.Add(VN.banduocdichuyenbongcai);
				}else{
					arraymes.Add(VN.loidobongcaixuonglo);
					arraymes.Add(VN.banbimatluotdanh);
				}
			}else if(decision == 3){
				if(isshootable){
					arraymes.Add(VN.denluotban);
					arraymes.Add(VN.banduocdichuyenbongcaidochambong8truoc);
				}else{
					arraymes.Add(VN.loichambongtam8truoc);
					arraymes.Add(VN.banbimatluotdanh);
				}
			}else if(decision == 4){
				if(isshootable){
					arraymes.Add(VN.denluotban);
				}else{
					arraymes.Add(VN.banbimatluotdanh);
				}
			}

		}else if(oldshottype == 2){
			if(decision == 0){
				if(isshootable){
					arraymes.Add(VN.denluotban);
					arraymes.Add(VN.banduocdichuyenbongcaidodanhbongbiloi);
				}else{
					arraymes.Add(VN.danhbongbiloi);
					arraymes.Add(VN.banbimatluotdanh);
				}
			}else if(decision == 2){
				if(isshootable){
					arraymes.Add(VN.denluotban);
					arraymes.Add(VN.banduocdichuyenbongcai);
				}else{
					arraymes.Add(VN.loidobongcaixuonglo);
					arraymes.Add(VN.banbimatluotdanh);
				}
			}else if(decision == 3){
				if(isshootable){
					arraymes.Add(VN.denluotban);
					arraymes.Add(VN.bandichuyenbongcaidodoithudanhsaibong);
				}else{
					arraymes.Add(VN.loikochambongminh);
					arraymes.Add(VN.banbimatluotdanh);
				}
			}else if(decision == 4){
				if(isshootable){
					arraymes.Add(VN.denluotban);
					arraymes.Add(VN.banduocdichuyenbongcaidokhongvabang);
				}else{
					arraymes.Add(VN.loikhongbongnaovabang);
					arraymes.Add(VN.banbimatluotdanh);
				}
			}else if(decision == 5){
				if(isshootable){
					arraymes.Add(VN.denluotban);
				}else{
					arraymes.Add(VN.banbimatluotdanh);
				}
			}
		}else{
			if(isshootable){
				arraymes.Add(VN.denluotban);
			}else{
				arraymes.Add(VN.banbimatluotdanh);
			}
		}
	}
	
	/// <summary>
	/// Raises the stick for the shooter and lowers it for the waiting player. It is always lowered
	/// when the code ends the game; moving it is skipped when it is already where it should be.
	/// </summary>
	public void stickmoveaftershot(){
		if(actioncode==0 || actioncode==4){
			if(Stick.isinup||Stick.ismoveup){
				Stick.ismoveup = false;
				Stick.movedownstick();
			}
		}else if(isshootable){
			if(Stick.isindown||Stick.ismovedown){
				Stick.ismovedown = false;
				Stick.moveupstick();
			}
		}else{
			if(Stick.isinup||Stick.ismoveup){
				Stick.ismoveup = false;
				Stick.movedownstick();
			}
		}
	}

	
	/// <summary>
	/// Maps hole numbers 1–6 to their paired number (1→5, 2→2, 3→4, 4→3, 5→1, 6→6), the same
	/// pairing setparaaftershot checks for the eight-ball pocket. Anything else gives 0.
	/// </summary>
	public static int hamchuyendoilo(int i){
		if(i == 1)
			return 5;
		if(i == 2)
			return 2;
		if(i == 3)
			return 4;
		if(i == 4)
			return 3;
		if(i == 5)
			return 1;
		if(i == 6)
			return 6;
		return 0;
	}
	
	/// <summary>
	/// Rounds to 10 decimal places by going through the number's string form, so both clients and
	/// the server hold the same positions. Example: 1.23456789016 becomes 1.2345678902. The string
	/// form is fixed-point with 15 decimals, so it always has a point and never an exponent.
	/// </summary>
	private static double autoround(double d){
		string stringd = d.ToString("F15", System.Globalization.CultureInfo.InvariantCulture);
		string[] split1 = stringd.Split('.');
		string split_include;
		string split_real;
		// A negative value keeps its digits after the minus sign and is rebuilt as positive before
		// being negated, so -0.5 is handled like 0.5 with bl false.
		if(split1[0].Contains("-")){
			string[] sp2 = split1[0].Split('-');
			split_include = sp2[1];
			if(split1.Length > 1){
				split_real = split1[1];
				if(split_real.Length <= 10){
					double ppp = taosodoubleamnhanh1(split_include,split_real,false); 
					return ppp;
				}
				// Eleven fraction digits are kept so that lamtron can round the eleventh into the
				// first ten.
				split_real = split_real.Substring(0,11);
				string split_real_real = lamtron(split_real);
				double ffff = taosodoubleamnhanh2(split_include,split_real_real,false);
				return ffff;
			}
			return int.Parse(split_include);
		}
		split_include = split1[0];
		if(split1.Length >1){
			split_real = split1[1];
			if(split_real.Length <= 10){
				double ppp = taosodoubleamnhanh1(split_include,split_real,true); 
				return ppp;
			}
			split_real = split_real.Substring(0,11);
			string split_real_real = lamtron(split_real);
			double ffff = taosodoubleamnhanh2(split_include,split_real_real,true);
			return ffff;
		}
		return int.Parse(split_include);
	}
	
	/// <summary>
	/// Rebuilds a double from the integer digits and lamtron's output. An "a" prefix adds the carry
	/// to the integer part. The ten fraction digits are read as two five-digit halves, h1 * 1e-5 +
	/// h2 * 1e-10, which keeps each int small. For example, "b-2345678902" gives 23456e-5 +
	/// 78902e-10 = 0.2345678902.
	/// </summary>
	private static double taosodoubleamnhanh2(string integer_part, string phanthuc, bool bl){
		double ret = 0;
		int ret_integer_part = int.Parse(integer_part);
		string[] split1 = phanthuc.Split('-');
		if(split1[0].Equals("a")){
			ret_integer_part ++;
			string ret_phan_thap_phan_1 = split1[1].Substring(0,5);
			string ret_phan_thap_phan_2 = split1[1].Substring(5,5);
			int int_phan_thap_phan_1 = int.Parse(ret_phan_thap_phan_1);
			int int_phan_thap_phan_2 = int.Parse(ret_phan_thap_phan_2);
			ret = System.Convert.ToDouble(int_phan_thap_phan_2);
			ret *= 0.0000000001d;
			ret += (System.Convert.ToDouble(int_phan_thap_phan_1) * 0.00001d);
			ret = System.Convert.ToDouble(ret_integer_part) + ret;
			if(!bl){
				ret = -ret;
			}
		}else{
			string ret_phan_thap_phan_1 = split1[1].Substring(0,5);
			string ret_phan_thap_phan_2 = split1[1].Substring(5,5);
			int int_phan_thap_phan_1 = int.Parse(ret_phan_thap_phan_1);
			int int_phan_thap_phan_2 = int.Parse(ret_phan_thap_phan_2);
			ret = System.Convert.ToDouble(int_phan_thap_phan_2);
			ret *= 0.0000000001d;
			ret += (System.Convert.ToDouble(int_phan_thap_phan_1) * 0.00001d);
			ret = System.Convert.ToDouble(ret_integer_part) + ret;
			if(!bl){
				ret = -ret;
			}
		}
		return ret;
	}
	
	/// <summary>
	/// Same rebuild without a carry. A fraction shorter than ten digits is padded with zeros first,
	/// so "5" becomes "5000000000" and gives 0.5.
	/// </summary>
	private static double taosodoubleamnhanh1(string integer_part, string phanthuc, bool bl){
		double ret = 0;
		int ret_integer_part = int.Parse(integer_part);
		if(phanthuc.Length < 10){
			int len = 10 - phanthuc.Length;
			for(int i = 0; i < len; i++){
				phanthuc += "0";
			}
		}
		string ret_phan_thap_phan_1 = phanthuc.Substring(0,5);
		string ret_phan_thap_phan_2 = phanthuc.Substring(5,5);
		int int_phan_thap_phan_1 = int.Parse(ret_phan_thap_phan_1);
		int int_phan_thap_phan_2 = int.Parse(ret_phan_thap_phan_2);
		ret = System.Convert.ToDouble(int_phan_thap_phan_2);
		ret *= 0.0000000001d;
		ret += (System.Convert.ToDouble(int_phan_thap_phan_1) * 0.00001d);
		ret = System.Convert.ToDouble(ret_integer_part) + ret;
		if(!bl){
			ret = -ret;
		}
		return ret;
	}
  
    /// <summary>
    /// Rounds a digit string to one digit fewer, half up, by carrying from the last digit towards
    /// the front. The result is prefixed "a-" when the carry runs past the first digit and "b-"
    /// otherwise. For example, "99999999996" gives "a-0000000000", so 0.99999999996 becomes 1.0.
    /// </summary>
    private static string lamtron(string real){
		int lenreal = real.Length;
		bool up = false;
		int i = real.Length-2;
		int lastnum = int.Parse(real[lenreal-1]+"");
		if(lastnum>=5){
			up = true;
		}
		int leveup = 0;
		string ret = string.Empty;
		for(; i >= 0; i--){
			if(up){
				up = false;
				leveup = int.Parse(real[i]+"");
				leveup ++;
				if(leveup==10){
					leveup = 0;
					up = true;
					ret = leveup+""+ret;
				}else{
					ret = leveup+""+ret;
				}
			}else{
				leveup = int.Parse(real[i]+"");
				ret = leveup+""+ret;
			}
		}
		
		if(up){
			ret = "a-"+ret;
		}else{
			ret = "b-"+ret;
		}
		return ret;
    }
}
