/*
 * Runs the table screen of a two-player networked pool match. It shows the players' names, levels,
 * stake, win ratio and table art, and turns messenger callbacks into flags. OnEnable clears the
 * shared statics, draws the table, runs reStart to pick a fresh-start or reconnect path, and then
 * registers this object as the messenger's listener. The callbacks (join, start, reconnect, called
 * pocket, profile) only store values and raise flags such as isjointable, isstartgame,
 * reconnectinside and isviewprofile. Update acts on those flags each frame, after a two-second UDP
 * heartbeat that can return early. Most state is public static, so it outlives this component and
 * is cleared by resetstaticvar on enable and on disconnect.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityPluginForWindowsPhone;
using System;

/// <summary>
/// Implements the messenger's listener interfaces for a player joining, a called pocket, profile
/// results and the three reconnect variants. Registration happens in OnEnable, except the profile
/// listener, which is set each time a profile popup is requested.
/// </summary>
public class playcontrol : MonoBehaviour, UnityPluginForWindowsPhone.callholeListener, UnityPluginForWindowsPhone.jointableListener, UnityPluginForWindowsPhone.profilegameplayListener, UnityPluginForWindowsPhone.reconnectstartgameListener, UnityPluginForWindowsPhone.reconnectstartgamecase2Listener, UnityPluginForWindowsPhone.reconnectstartgamecase4Listener {
	//cap vao textmesh cua namemaster,nameother,levelmaster,levelother,moneytable va chedo do dau dua tren phan tram cuoc (Ti Le)
	public GameObject tvNameMaster,tvNameOther,tvLevelMaster,tvLevelOther,tvTiencuoc,tvRatio;
	
	//cap vao moveball xu ly chinh
	public GameObject moveballscript;
	
	//hien loading man hinh luc dang doi,va object tong
	public GameObject loadingObject,totalObject;
	
	//time
	public GameObject totaltimeobj;
	
	/// <summary>
	/// isjointable is raised by doneJoinTable and consumed by Update. isshootable is decided in
	/// Update from willshoot, or copied from the reconnect snapshot.
	/// </summary>
	public static bool isshootable, isjointable;
	/// <summary>
	/// 0 means no start is pending. donestartgame sets 1 when the local player is Listlayer[0] and
	/// 2 otherwise, and Update handles the value once and puts it back to 0.
	/// </summary>
	public static int isstartgame;
	/// <summary>
	/// Set to 1 or 2 by Update on a fresh start. On reconnect it is the inverse of
	/// ShareNetWork.hostplayerin.
	/// </summary>
	public static int hostplayer;
	/// <summary>
	/// Holds the local player's nick, so name loops treat the matching Listlayer entry as "master"
	/// and every other entry as the opponent.
	/// </summary>
	public static string hostname;
	/// <summary>
	/// Ball positions and angles copied from ShareNetWork at start, or at a case-2 reconnect before
	/// any shot; reStart nulls both first.
	/// </summary>
	public static int[] newpos;
	public static double[] newarc;
	public static bool isnewshot,reconnectinside, reconnectoutside;
	public static int[] myinhole;
	public static int[] myingame;
	public static double[] myposx, myposy;
	/// <summary>
	/// reStart and resetstaticvar set this to -10; reconnect handlers copy the remaining turn time
	/// into it.
	/// </summary>
	public static float timeremain;
	/// <summary>
	/// msl and sll hold nicks, mlevel and slevel hold level text, and tiencuoc holds the stake
	/// already formatted for display, such as "25K".
	/// </summary>
	public static string msl, sll, mlevel, slevel, tiencuoc;
	public static float[] mb0x, mb0y, mb0z, mb1x, mb1y, mb1z, mb2x, mb2y, mb2z;
	public static bool mupdate;

	public static bool mypenaltyadv, mypenalty;
	public static int myfirstmoveadv, myfirstmove;

	//bien tam
	public static bool initbyotherplayer, isselectball;
	public static int[] mylocalbih;
	public static bool[] mysmallball, mybigball;
	public static int mynbih;
	public static int mysupercode;
	public static bool mys1, mys2, mye1, mye2;
	public static bool iscasereconnectshouldshot;

	//xu li dieu khien
	public static float shotvar1, shotvar2, shotvar3, shotvar4, shotvar5, shotvar6;
	public static int myfirsttouch, mynumbinwall,hasselecthole;
	public static bool mynewbih, myball0inhole, myball8inhole, mysmallballinwall, mybigballinwall,myselectholehasball,myselectholehasbigball,myselectholehassmallball,isselecthole;

	//bien tam
	public static bool initmoveball,initgameplay,initcontrol,initlistener,isfirsttimeactive;
	/// <summary>
	/// resetstaticvar sets turnnum to -1, hitnum to 0 and both clocks to 180; reconnect handlers
	/// overwrite them from the saved snapshot.
	/// </summary>
	public static int turnnum,hitnum,totaltime1,totaltime2;
	private bool isXinthua;
	public static bool display=false;
	/// <summary>
	/// The local player's and the opponent's halves of ShareNetWork.ratio, ordered by whose nick
	/// leads the ratio string.
	/// </summary>
	private string iwin1,iwin2;
	
	//biến trong play
	public GameObject savataryou,savatarother,table,stick_bg;
	/// <summary>
	/// Atlases and sprites that veban picks from by table level; spritedefalut is the placeholder
	/// avatar for the profile popup.
	/// </summary>
	public UIAtlas a1,a2,a3,a4,a5;
	public Sprite t0,t1,t2,t3,t4,t5,t6,t7,st_bg0,st_bg1,st_bg2,st_bg3,st_bg4,st_bg5,st_bg6,st_bg7,st_bg8,spritedefalut;
	
	private int useridxinthua;
	private string messxinthua;
	/// <summary>
	/// Copied from ShareNetWork.shoot in donestartgame; Update reads it as "the first-listed player
	/// shoots" and inverts it for the second seat.
	/// </summary>
	private bool willshoot;
	
	//Cho coin và cup dạng hiện tại hay ẩn
	public GameObject coin,coinlb,ratiolb,cup,tourlb,debug1,debug2,debug3,debug4,debug5,debug6;
	
	public static int dong=0;
	//xu li timeline moi
	public float timelayudp;
	/// <summary>
	/// Time of the last heartbeat; Update sends message 105 once more than two seconds have passed
	/// since this value.
	/// </summary>
	private float lasttimeudpsyn;
	private float lastsendtest;
	private int isendtest;
	private bool issendtest;

	/// <summary>
	/// The order matters: statics are cleared before reStart, because reStart's reconnect handlers
	/// write the restored state into them, and clearing afterwards would wipe it.
	/// </summary>
	private void OnEnable() {
		if (ShareNetWork.player.simpleplayId >= 0)
			ShareNetWork.vuachoidon++;

		// Zeroes the heartbeat sent and received counters, so Update's ten-unanswered check starts
		// fresh for this match.
		ShareNetWork.gui105 = ShareNetWork.nhan105 = 0;
		lasttimeudpsyn = Time.time;
		dong = 0;
		resetstaticvar();
		// Stays false unless reStart gets through its whole setup without an exception.
		initcontrol = false;
		//giu man hinh
		Screen.sleepTimeout = -1;
		timelayudp = Time.time - 0.5f;
		// Draws the table art before reStart, so the correct table is shown even if reStart falls
		// back to the loading screen.
		veban();
		reStart();
		// Listeners are attached only after reStart has consumed any pending reconnect snapshot.
		ShareNetWork.session.itsMessenger.setReConnectStartGameListener(this);
		ShareNetWork.session.itsMessenger.setReConnectStartGameCase4Listener(this);
		ShareNetWork.session.itsMessenger.setReConnectStartGameCase2Listener(this);
		ShareNetWork.session.itsMessenger.setJoinTableListener(this);
		ShareNetWork.session.itsMessenger.setCallholeListener(this);
		initlistener = true;
	}

	/// <summary>
	/// Resets this instance's per-match state and then chooses how the match begins. If a re-entry
	/// is pending, numvaolai 19, 18 and 17 route to the case-2, case-4 and full reconnect handlers,
	/// and each clears the wait flag first. Otherwise donestartgame runs. After that it fills the
	/// tournament or stake labels, the ratio and the stake text. Any exception drops the UDP
	/// session and shows the loading screen, leaving initcontrol false.
	/// </summary>
	void reStart() {
		lastsendtest = Time.time;
		myposx=null;myposy=null;myingame=null;
		newpos=null;newarc=null;
		isendtest = 0;
		iwin1 = iwin2 = "0";
		totaltime1 = totaltime2 = 180;
		issendtest = true;
		isviewprofile = false;
		isXinthua = false;
		isjointable = false;
		isshootable = false;
		isnewshot = false;
		iscasereconnectshouldshot = false;
		reconnectoutside = false;
		reconnectinside = false;
		display = false;
		mupdate = false;
		initbyotherplayer = false;
		isstartgame = 0;
		hostplayer = 0;
		timeremain = -10;
		initmoveball = false;
		initgameplay = false;
		isfirsttimeactive = false;
		isselecthole = false;
		EightBallClientGamePlay.isdoistick = false;
		hasselecthole = -1;
		// -1 lets the first profile request pass the three-second guard in CallInfoYou and
		// CallInfoOther.
		callinfolasttime = -1;

		
		try {
			if (ShareNetWork.player.iswaitvaolai) {
				if (ShareNetWork.player.numvaolai == 19) {
					ShareNetWork.player.iswaitvaolai = false;
					ShareNetWork.player.numvaolai = 0;
					donereconnectstartgamecase2();
				}
				if (ShareNetWork.player.numvaolai == 18) {
					ShareNetWork.player.iswaitvaolai = false;
					ShareNetWork.player.numvaolai = 0;
					donereconnectstartgamecase4();
				}
				if (ShareNetWork.player.numvaolai == 17) {
					ShareNetWork.player.iswaitvaolai = false;
					ShareNetWork.player.numvaolai = 0;
					donereconnectstartgame();
				}
			} else {
				donestartgame();
			}
			if (ShareNetWork.player.tourId >= 0) {
				totaltimeobj.SetActive(true);
			}
			else totaltimeobj.SetActive(false);
			
			// An empty ratio is treated as a lost connection.
			if (ShareNetWork.ratio == null || ShareNetWork.ratio.Trim().Equals("")) {
				ShareNetWork.session.setnullUDP();
				xulydisconnect();
			}
			// The ratio string has the form nick:a:b. When the leading nick is the local player,
			// the local side is a; otherwise the two are swapped. For example, "p1:3:1" reads "3 :
			// 1" for p1 and "1 : 3" for the opponent.
			string[] tiens = ShareNetWork.ratio.Split(':');
			if (tiens [0].Equals (ShareNetWork.player.nick)) {
				iwin1 = tiens [1];
				iwin2 = tiens [2];
			} else {
				iwin2 = tiens [1];
				iwin1 = tiens [2];
			}
			tvRatio.GetComponent<UILabel> ().text = iwin1 + " : " + iwin2;
			tiencuoc= ""+ShareNetWork.player.table.money;
			// Stakes below 10000 are shown in full. From 10000 up they are divided by 1000 and
			// given K, or from one million up by 1000000 and given M, and text longer than four
			// characters is cut to three before the suffix. For example, 25000 gives "25K" and
			// 1234567 gives "1.2M".
			if (ShareNetWork.player.table.money >= 10000 && ShareNetWork.player.table.money < 1000000) {
				
				tiencuoc=""+((ShareNetWork.player.table.money)/1000.0);
				if(tiencuoc.Length>4){
					tiencuoc=tiencuoc.Substring(0,3)+"K";
				} else {
					tiencuoc+="K";
				}
			} else if (ShareNetWork.player.table.money >= 1000000) {

				tiencuoc=""+((ShareNetWork.player.table.money)/1000000.0);
				if(tiencuoc.Length>4){
					tiencuoc=tiencuoc.Substring(0,3)+"M";
				} else {
					tiencuoc+="M";
				}
			}	
			tvTiencuoc.GetComponent<UILabel>().text = tiencuoc;
			
			// A tournament match (tourId >= 0) hides the coin and ratio widgets and shows the cup
			// and stage label; a normal match does the reverse.
			if(ShareNetWork.player.tourId >= 0){
				coin.SetActive(false);
				coinlb.SetActive(false);
				ratiolb.SetActive(false);
				tourlb.SetActive(true);
				cup.SetActive(true);
				
			} else {
				coin.SetActive(true);
				coinlb.SetActive(true);
				ratiolb.SetActive(true);
				tourlb.SetActive(false);
				cup.SetActive(false);
			}
			if(ShareNetWork.player.tourId >= 0){
				// Stage 0, 1 and 2 choose the three stage captions from VN; any other stage leaves
				// the label unchanged.
				if(ShareNetWork.stagetournament == 0){
					tourlb.GetComponent<UILabel>().text = VN.tuket;
				} else if(ShareNetWork.stagetournament == 1){
					tourlb.GetComponent<UILabel>().text = VN.banket;
				} else if(ShareNetWork.stagetournament == 2){
					tourlb.GetComponent<UILabel>().text = VN.chungket;
				}
			}
			initcontrol = true;
		} catch (System.Exception) {
			ShareNetWork.session.setnullUDP();
			xulydisconnect();
		}
	}
	
	/// <summary>
	/// Clears the shared match statics. OnEnable calls it before reStart, and both disconnect paths
	/// call it. It leaves the position and ball arrays alone; reStart nulls some of those itself.
	/// </summary>
	public static void resetstaticvar() {
		isjointable = false;
		isshootable = false;
		isnewshot = false;
		totaltime1 = totaltime2 = 180;
		turnnum = -1;
		hitnum = 0;
		iscasereconnectshouldshot = false;
		reconnectoutside=false;
		reconnectinside = false;
		display = false;
		mupdate = false;
		initbyotherplayer = false;
		isstartgame = 0;
		hostplayer = 0;
		hostname = "";
		timeremain = -10;
		initmoveball = false;
		initgameplay = false;
		isfirsttimeactive = false;
		initcontrol = false;
		isselecthole = false;
		hasselecthole = -1;
		iscasereconnectshouldshot = false;
		initlistener = false;
	}

	// Update is called once per frame
	void Update() {
		//xu li trang thai host
		if (ShareNetWork.gui105 - ShareNetWork.nhan105 >= 10) {
			ShareNetWork.session.setnullUDP();
		}
		// Every two seconds it sends message 105 with the user id and a byte 1, and counts it as
		// sent. The early return pushes every other flag to the next frame.
		if (Time.time - lasttimeudpsyn > 2) {
			lasttimeudpsyn = Time.time;
			ShareNetWork.gui105++;
			Message send = new Message ((byte)105);
			myIO.writeInt(ShareNetWork.player.userid,send);
			myIO.writeByte(1,send);
			ShareNetWork.session.sendMessageUDP (send, 0);
			return;
		}
		// doneJoinTable appends the joiner, so the opponent's nick is read from the second seat.
		if (isjointable) {
			isjointable = false;
			tvNameOther.GetComponent<UILabel>().text = ShareNetWork.player.table.Listlayer[1].nick;
			return;
		}
		// The info window was closed elsewhere; the frame is hidden without clearing the window
		// flag again.
		if (WindownControl.iscloseinfo) {
			WindownControl.iscloseinfo = false;
			callclosedialoginfo(false);
			return;
		}
		if (isstartgame != 0) {
			// The local seat decides shooting. In seat 1 (Listlayer[0]) the player shoots when
			// willshoot is true, and in seat 2 when it is false. For example, willshoot=true makes
			// the first-listed player the shooter.
			if (isstartgame == 1) {
				if (willshoot) {
					isshootable = true;
				} else {
					isshootable = false;
				}
				isnewshot = true;
				hostplayer = 1;
			} else if (isstartgame == 2) {
				if (willshoot) {
					isshootable = false;
				} else {
					isshootable = true;
				}
				isnewshot = true;
				hostplayer = 2;
			}

			// Both init flags are cleared just before moveballscript is activated for the new
			// rack.
			initmoveball = false;
			initgameplay = false;
			moveballscript.SetActive(true);
			hostname = ShareNetWork.player.nick;
			for (int i = 0; i < ShareNetWork.player.table.Listlayer.Count; i++) {
				if (hostname.Equals(ShareNetWork.player.table.Listlayer[i].nick)) {
					msl = ShareNetWork.player.table.Listlayer[i].nick;
					mlevel = ""+ShareNetWork.player.getLevel();
					// The label shows the first word of the display name: up to 12 characters as
					// is, longer names cut to 9 characters plus "..". A name whose first word is
					// the literal "Khách" instead shows the full name when the second word has at
					// most 6 characters. Otherwise it shows the first word joined to the second
					// word's first 4 characters, plus "..". For example, "Khách 12345678" gives
					// "Khách1234..".
					if(ShareNetWork.player.table.Listlayer[i].name.Split(' ')[0].Trim().Length<=12){
						tvNameMaster.GetComponent<UILabel>().text = ShareNetWork.player.table.Listlayer[i].name.Split(' ')[0].Trim();
					} else {
						tvNameMaster.GetComponent<UILabel>().text = ShareNetWork.player.table.Listlayer[i].name.Split(' ')[0].Trim().Substring(0,9)+"..";
					}
					if(ShareNetWork.player.table.Listlayer[i].name.Split(' ')[0].Equals("Khách") && ShareNetWork.player.table.Listlayer[i].name.Split(' ')[1].Length> 6){
						tvNameMaster.GetComponent<UILabel>().text = ShareNetWork.player.table.Listlayer[i].name.Split(' ')[0] + ShareNetWork.player.table.Listlayer[i].name.Split(' ')[1].Substring(0,4) + "..";
					} else if(ShareNetWork.player.table.Listlayer[i].name.Split(' ')[0].Equals("Khách") && ShareNetWork.player.table.Listlayer[i].name.Split(' ')[1].Length<= 6){
						tvNameMaster.GetComponent<UILabel>().text = ShareNetWork.player.table.Listlayer[i].name;
					}
					tvLevelMaster.GetComponent<UILabel>().text = mlevel;
				} else {
					sll = ShareNetWork.player.table.Listlayer[i].nick;
					// The opponent's level comes from getLevelOther, while the local player's
					// comes from getLevel.
					slevel = ""+ShareNetWork.player.table.Listlayer[i].getLevelOther();
					if(ShareNetWork.player.table.Listlayer[i].name.Split(' ')[0].Trim().Length<=12){
						tvNameOther.GetComponent<UILabel>().text = ShareNetWork.player.table.Listlayer[i].name.Split(' ')[0].Trim();
					} else {
						tvNameOther.GetComponent<UILabel>().text = ShareNetWork.player.table.Listlayer[i].name.Split(' ')[0].Trim().Substring(0,9)+"..";
					}
					
					if(ShareNetWork.player.table.Listlayer[i].name.Split(' ')[0].Equals("Khách") && ShareNetWork.player.table.Listlayer[i].name.Split(' ')[1].Length> 6){
						tvNameOther.GetComponent<UILabel>().text = ShareNetWork.player.table.Listlayer[i].name.Split(' ')[0] + ShareNetWork.player.table.Listlayer[i].name.Split(' ')[1].Substring(0,4) + "..";
					} else if(ShareNetWork.player.table.Listlayer[i].name.Split(' ')[0].Equals("Khách") && ShareNetWork.player.table.Listlayer[i].name.Split(' ')[1].Length<= 6){
						tvNameOther.GetComponent<UILabel>().text = ShareNetWork.player.table.Listlayer[i].name;
					}
					tvLevelOther.GetComponent<UILabel>().text = slevel;
				}
			}
			isstartgame = 0;
		}
		// Raised last by the reconnect handlers. It redraws names with the same rules, using the
		// mlevel and slevel restored from the snapshot, then reloads avatars.
		if (reconnectinside) {
			reconnectinside = false;
			for (int i = 0; i < ShareNetWork.player.table.Listlayer.Count; i++) {
				if (hostname.Equals(ShareNetWork.player.table.Listlayer[i].nick)) {
					if(ShareNetWork.player.table.Listlayer[i].name.Split(' ')[0].Trim().Length<=12){
						tvNameMaster.GetComponent<UILabel>().text = ShareNetWork.player.table.Listlayer[i].name.Split(' ')[0].Trim();
					} else {
						tvNameMaster.GetComponent<UILabel>().text = ShareNetWork.player.table.Listlayer[i].name.Split(' ')[0].Trim().Substring(0,9)+"..";
					}
					
					if(ShareNetWork.player.table.Listlayer[i].name.Split(' ')[0].Equals("Khách") && ShareNetWork.player.table.Listlayer[i].name.Split(' ')[1].Length> 6){
						tvNameMaster.GetComponent<UILabel>().text = ShareNetWork.player.table.Listlayer[i].name.Split(' ')[0] + ShareNetWork.player.table.Listlayer[i].name.Split(' ')[1].Substring(0,4) + "..";
					} else if(ShareNetWork.player.table.Listlayer[i].name.Split(' ')[0].Equals("Khách") && ShareNetWork.player.table.Listlayer[i].name.Split(' ')[1].Length<= 6){
						tvNameMaster.GetComponent<UILabel>().text = ShareNetWork.player.table.Listlayer[i].name;
					}
					
					tvLevelMaster.GetComponent<UILabel>().text = mlevel;
				} else {
					if(ShareNetWork.player.table.Listlayer[i].name.Split(' ')[0].Trim().Length<=12){
						tvNameOther.GetComponent<UILabel>().text = ShareNetWork.player.table.Listlayer[i].name.Split(' ')[0].Trim();
					} else {
						tvNameOther.GetComponent<UILabel>().text = ShareNetWork.player.table.Listlayer[i].name.Split(' ')[0].Trim().Substring(0,9)+"..";
					}
					
					if(ShareNetWork.player.table.Listlayer[i].name.Split(' ')[0].Equals("Khách") && ShareNetWork.player.table.Listlayer[i].name.Split(' ')[1].Length> 6){
						tvNameOther.GetComponent<UILabel>().text = ShareNetWork.player.table.Listlayer[i].name.Split(' ')[0] + ShareNetWork.player.table.Listlayer[i].name.Split(' ')[1].Substring(0,4) + "..";
					} else if(ShareNetWork.player.table.Listlayer[i].name.Split(' ')[0].Equals("Khách") && ShareNetWork.player.table.Listlayer[i].name.Split(' ')[1].Length<= 6){
						tvNameOther.GetComponent<UILabel>().text = ShareNetWork.player.table.Listlayer[i].name;
					}
					tvLevelOther.GetComponent<UILabel>().text = slevel;
				}
			}
			//cap nhat tiencuoc
			tvTiencuoc.GetComponent<UILabel>().text = tiencuoc;
			//cap nhat avatar
			string uidyou, uidother;
			int chiso1, chiso2;
			// chiso1 is the local player's seat index and chiso2 the opponent's. Only accounts
			// with login 0 get their picture downloaded; the rest keep the current sprite.
			if (ShareNetWork.player.table.Listlayer [0].nick.Equals (hostname)) {
				uidother = ShareNetWork.player.table.Listlayer [1].nick;
				uidyou = ShareNetWork.player.table.Listlayer [0].nick;
				chiso2 = 1;
				chiso1 = 0;
			} else {
				uidyou = ShareNetWork.player.table.Listlayer [1].nick;
				uidother = ShareNetWork.player.table.Listlayer [0].nick;
				chiso1 = 1;
				chiso2 = 0;
			}
			if (ShareNetWork.player.table.Listlayer[chiso1].login == 0) {
				StartCoroutine (GetTextureYou (uidyou, savataryou));
			}
			if (ShareNetWork.player.table.Listlayer[chiso2].login == 0) {
				StartCoroutine (GetTextureOther (uidother, savatarother));
			}
		}
		// A dropped UDP link during an unfinished match ends it with game-over code 5. It clears
		// the statics of every gameplay script, hides the balls and swaps the table for the
		// loading object. When the match is already finished, Update returns here and the profile
		// branch waits.
		if (ShareNetWork.disconnectudp) {
			if (EightBallClientGamePlay.isfinished)
				return;
			ShareNetWork.iGameOver = 5;
			MainListAudio.numsound = 100;
			ClientClickManager.resetposforguideline();
			ClientMoveBall.setVisibleAllBallAndShadow(false);
			resetstaticvar();
			ClientMoveBall.resetstaticvar();
			ClientClickManager.resetstaticvar();
			EightBallClientGamePlay.resetstaticvar();
			EightBallTimeLine.resetstaticvar();
			Stick.resetstaticvar();
			EightBallMoveCueBall.resetstaticvar();
			Messenger.resetstaticvar();
			System.GC.Collect();
			ShareNetWork.guigoitin5roi = false;
			ShareNetWork.startgamenum = -1;
			LoadingControl.vaoscene = false;
			loadingObject.SetActive(true);
			totalObject.SetActive(false);
		} else if (isviewprofile) {

			isviewprofile = false;
			if (useridview == ShareNetWork.player.userid) {
				if (ShareNetWork.player.table.you.login == 0) {
					if(ShareNative.textFb2 != null){
						GetTexture(sProAvatar,ShareNative.textFb2);
					} else {
						StartCoroutine (GetTextureYou (ShareNetWork.player.table.you.nick, sProAvatar));
					}
				}
				tvname.GetComponent<UILabel> ().text = ShareNetWork.player.name;
				
				tvlevel.GetComponent<TextMesh> ().text = "" + ShareNetWork.player.getLevel();
				tvachi.GetComponent<UILabel> ().text = ShareNetWork.getAchievement (numachievement);
				sproStick.GetComponent<UISprite>().spriteName = getStickId(ShareNetWork.player.table.you.idstick);
			} else {
				if (ShareNetWork.player.table.sale.login == 0) {
					if(ShareNative.textFbOther != null){
						GetTexture(sProAvatar,ShareNative.textFbOther);
					} else {
						StartCoroutine (GetTextureOther (ShareNetWork.player.table.sale.nick, sProAvatar));
					}
				}
				tvname.GetComponent<UILabel> ().text = ShareNetWork.player.table.sale.name;
				
				tvlevel.GetComponent<TextMesh> ().text = "" + ShareNetWork.player.table.sale.getLevelOther();
				tvachi.GetComponent<UILabel> ().text = ShareNetWork.getAchievement (numachievement);
				sproStick.GetComponent<UISprite>().spriteName = getStickId(ShareNetWork.player.table.sale.idstick);
			}
			totalball.GetComponent<UILabel> ().text = "" + numtotalball;
			// The win rate is an integer percent, and 0 when no games are recorded. For example, 7
			// wins out of 20 gives 35%.
			tilethang.GetComponent<UILabel> ().text = "" + (numtotal==0?0:((numwin*100) / (numtotal))) + "%";
			win.GetComponent<UILabel> ().text = "" + numwin;
			wintour.GetComponent<UILabel> ().text = "" + numwintour + "/" + numtotaltour;
			winconsec.GetComponent<UILabel> ().text = "" + numwinconsec;
			// Amounts from one billion up show ">" plus the leading digit only; for example,
			// 2500000000 shows ">2".
			if (nummoneyearn >= 1000000000) {
				string c1=""+nummoneyearn;
				moneyearn.GetComponent<TextMesh> ().text = ">" + c1.Substring(0,1);
			} else {
				moneyearn.GetComponent<TextMesh> ().text = "" + nummoneyearn;
			}
			// Each chip icon is placed 0.2 units right of the rendered text width, so it follows
			// the number's length.
			chipmoneyearn.transform.position = new Vector3 (moneyearn.transform.position.x + moneyearn.GetComponent<Renderer>().bounds.size.x + 0.2f, chipmoneyearn.transform.position.y, chipmoneyearn.transform.position.z);

			if (nummoneymax >= 1000000000) {
				string c2=""+nummoneymax;
				moneymax.GetComponent<TextMesh> ().text = ">" + c2.Substring(0,1);
			} else {
				moneymax.GetComponent<TextMesh> ().text = "" + nummoneymax;
			}
			chipmoneymax.transform.position = new Vector3 (moneymax.transform.position.x + moneymax.GetComponent<Renderer>().bounds.size.x + 0.2f, chipmoneymax.transform.position.y, chipmoneymax.transform.position.z);

			moneywin.GetComponent<TextMesh> ().text = "" + numbestmoney;
			chipmoneywin.transform.position = new Vector3 (moneywin.transform.position.x + moneywin.GetComponent<Renderer>().bounds.size.x + 0.2f, chipmoneywin.transform.position.y, chipmoneywin.transform.position.z);
		}
	}

	/// <summary>
	/// Builds a picture URL from the nick passed as uid, waits for the download, and loads it into
	/// a new texture. The texture is stored in ShareNative.textFbOther so later profile views reuse
	/// it. The new sprite keeps the rect of the sprite it replaces and is centred on it.
	/// </summary>
	IEnumerator GetTextureOther(string uid, GameObject avatar) {
		WWW url = new WWW("https://graph.facebook.com/" + uid + "/picture?height=135&type=normal&width=135");

		yield return url;
		ShareNative.textFbOther = new Texture2D (128, 128, TextureFormat.DXT1, false);
		url.LoadImageIntoTexture(ShareNative.textFbOther);
		UI2DSprite spriteRenderer = avatar.GetComponent<UI2DSprite>();
		spriteRenderer.sprite2D = Sprite.Create(ShareNative.textFbOther, spriteRenderer.sprite2D.rect, new Vector2(0.5f,0.5f));
	}
	
	/// <summary>
	/// Same as GetTextureOther, but it caches into ShareNative.textFb2, the texture the profile
	/// popup reuses for the local player.
	/// </summary>
	IEnumerator GetTextureYou(string uid, GameObject avatar) {
		WWW url = new WWW("https://graph.facebook.com/" + uid + "/picture?height=135&type=normal&width=135");
		
		yield return url;
		ShareNative.textFb2 = new Texture2D (128, 128, TextureFormat.DXT1, false);
		url.LoadImageIntoTexture(ShareNative.textFb2);
		UI2DSprite spriteRenderer = avatar.GetComponent<UI2DSprite>();
		spriteRenderer.sprite2D = Sprite.Create(ShareNative.textFb2, spriteRenderer.sprite2D.rect, new Vector2(0.5f,0.5f));
	}
	
	/// <summary>
	/// Linear search of ShareNetWork.arrStick by id; it returns the default stick sprite name when
	/// no entry matches.
	/// </summary>
	private string getStickId(int idstick){
		string st = "1_tieu_chuan";
		for(int p = 0; p< ShareNetWork.arrStick.Count; p++){
			if(idstick == ShareNetWork.arrStick[p].id){
				st = ShareNetWork.arrStick[p].image;
				break;
			}
		}
		return st;
	}
	
	/// <summary>
	/// Wraps an already cached texture in a sprite that keeps the target's current rect and a
	/// centre pivot.
	/// </summary>
	private void GetTexture(GameObject a, Texture2D t) {
		UI2DSprite spriteRenderer = a.GetComponent<UI2DSprite>();
		spriteRenderer.sprite2D = Sprite.Create(t, spriteRenderer.sprite2D.rect, new Vector2(0.5f,0.5f));
	}
	
	/// <summary>
	/// Only appends the player and raises isjointable; Update writes the opponent's name on the
	/// next frame.
	/// </summary>
	public virtual void doneJoinTable(Player player)
	{
		ShareNetWork.player.table.Listlayer.Add(player);
		isjointable = true;
	}
	
	/// <summary>
	/// A lighter reset than Update's disconnect branch: it clears only this script's and
	/// Messenger's statics before showing the loading object.
	/// </summary>
	void xulydisconnect() {
		ShareNetWork.iGameOver = 5;
		resetstaticvar();
		Messenger.resetstaticvar();
		System.GC.Collect();
		loadingObject.SetActive(true);
		totalObject.SetActive(false);
	}
	
	/// <summary>
	/// Proceeds only when ShareNetWork.guigoitin5roi is set. It clears that flag and startgamenum,
	/// so the start data is used once. It records the seat in isstartgame for Update and copies the
	/// shooter flag and opening positions. Without the flag, the match is treated as disconnected.
	/// </summary>
	public void donestartgame() {
		if (ShareNetWork.guigoitin5roi) {
			ShareNetWork.laydulieubandau = true;
			ShareNetWork.guigoitin5roi = false;
			ShareNetWork.startgamenum = -1;
			if (ShareNetWork.player.table.Listlayer [0].nick.Equals (ShareNetWork.player.nick)) {
				isstartgame = 1;
			} else {
				isstartgame = 2;
			}
			willshoot = ShareNetWork.shoot;
			newpos = ShareNetWork.newpos;
			newarc = ShareNetWork.newarc;
		} else {
			ShareNetWork.session.setnullUDP();
			xulydisconnect();
		}
	}

	/// <summary>
	/// Restores a reconnect from the snapshot saved in ShareNetWork. Names, levels, stake, shooting
	/// state and clocks are copied as paired here. Both seven-entry ball arrays are set true, the
	/// six pocket slots to -1, and per-shot counters to zero. reconnectinside is raised last so
	/// Update redraws the labels from the values already written.
	/// </summary>
	public void donereconnectstartgamecase2() {
		string hn = ShareNetWork.player.nick;
		
		hostname = hn;
		
		msl = ShareNetWork.ssl;
		ShareNetWork.ssl = null;
		sll = ShareNetWork.sml;
		
		mlevel = ShareNetWork.sl;
		slevel = ShareNetWork.ml;
		
		tiencuoc = ShareNetWork.tc;
		isshootable = ShareNetWork.sishootable;
		isnewshot = ShareNetWork.sisnewshot;
		timeremain = ShareNetWork.sxtimeline;
		
		// The seat is inverted from the snapshot: hostplayerin 1 gives 2, and any other value
		// gives 1.
		if (ShareNetWork.hostplayerin == 1) {
			hostplayer = 2;
		}else {
			hostplayer = 1;
		}
		mysmallball = new bool[7];
		mybigball = new bool[7];
		for(int i = 0; i < 7; i++){
			mysmallball[i] = true;
			mybigball[i] = true;
		}

		mypenalty = ShareNetWork.spenalty;
		myfirstmove = ShareNetWork.sfirstmove;
		myfirstmoveadv = ShareNetWork.sfirstmoveadv;
		mypenaltyadv = ShareNetWork.spenaltyadv;
		mynbih = 0;
		mylocalbih = new int[6];
		for(int i = 0; i < 6; i++){
			mylocalbih[i] = -1;
		}
	
		mye2 = mye1 = mys2 = mys1 = false;
		
		isselectball = false;
		myfirsttouch = 0;
		mynewbih = false;
		myball0inhole = false;
		myball8inhole = false;
		mynumbinwall = 0;
		mysmallballinwall = false;
		mybigballinwall = false;
		myselectholehasball = false;
		myselectholehasbigball = false;
		myselectholehassmallball = false;
		turnnum = ShareNetWork.turnnum;
		hitnum = ShareNetWork.hitnum;
		totaltime1 = ShareNetWork.totaltime1;
		totaltime2 = ShareNetWork.totaltime2;

		initbyotherplayer = true;

		// A snapshot taken before the shot resolved (isaftershot 0) marks that the turn must be
		// played again. Setting it to -1 afterwards stops the same snapshot being reused.
		if (ShareNetWork.isaftershot == 0) {
			iscasereconnectshouldshot = true;
		} else {
			iscasereconnectshouldshot = false;
		}

		ShareNetWork.isaftershot = -1;
		
		// Opening positions are taken only if no shot has been made yet; hasshoted is then set so
		// a later pass skips them.
		if (!ShareNetWork.hasshoted) {
			isfirsttimeactive = true;
			newpos = ShareNetWork.reconnewpos;
			newarc = ShareNetWork.reconnewarc;
		}
		ShareNetWork.hasshoted = true;

		reconnectoutside = true;
		moveballscript.SetActive(true);
		display = false;
		
		reconnectinside = true;
	}


	
	public void donereconnectstartgamecase4() {
		
	}

	
	/// <summary>
	/// Restores the full snapshot, including ball positions, which balls remain in play, each
	/// side's group, pocketed-ball slots, the last shot's results and the called-pocket state. It
	/// then activates the ball object and raises reconnectinside, as the case-2 handler does.
	/// </summary>
	public void donereconnectstartgame() {
		string hn = ShareNetWork.player.nick;
		
		hostname = hn;
		
		msl = ShareNetWork.ssl;
		ShareNetWork.ssl = null;
		sll = ShareNetWork.sml;
		
		mlevel = ShareNetWork.sl;
		slevel = ShareNetWork.ml;
		
		tiencuoc = ShareNetWork.tc;
		isshootable = ShareNetWork.sishootable;
		isnewshot = ShareNetWork.sisnewshot;
		timeremain = ShareNetWork.sxtimeline;
		
		if (ShareNetWork.hostplayerin == 1) {
			hostplayer = 2;
		}else {
			hostplayer = 1;
		}
		myposx = ShareNetWork.sposx;
		myposy = ShareNetWork.sposy;
		myingame = ShareNetWork.singame;
		mysmallball = ShareNetWork.ssmallball;
		mybigball = ShareNetWork.sbigball;
		
		mypenalty = ShareNetWork.spenalty;
		myfirstmove = ShareNetWork.sfirstmove;
		myfirstmoveadv = ShareNetWork.sfirstmoveadv;
		mypenaltyadv = ShareNetWork.spenaltyadv;
		mynbih = ShareNetWork.snbih;
		mylocalbih = ShareNetWork.slocalbih;
		
		mys1 = ShareNetWork.sselectballforfirstplayer;
		mys2 = ShareNetWork.sselectballforsecondplayer;
		mye1 = ShareNetWork.sendgameplayer1;
		mye2 = ShareNetWork.sendgameplayer2;
		
		isselectball = ShareNetWork.sisselectball;
		myfirsttouch = ShareNetWork.slocalballfirsttouch;
		mynewbih = ShareNetWork.localnewballinhole;
		myball0inhole = ShareNetWork.localball0inhole;
		myball8inhole = ShareNetWork.localball8inhole;
		mynumbinwall = ShareNetWork.localnumberballinwall;
		mysmallballinwall = ShareNetWork.localsmallballinwall;
		mybigballinwall = ShareNetWork.localbigballinwall;
		myselectholehasball = ShareNetWork.localselectholehasball;
		myselectholehasbigball = ShareNetWork.localselectholehasbigball;
		myselectholehassmallball = ShareNetWork.localselectholehassmallball;
		hasselecthole = ShareNetWork.hasselectholerecv;
		isselecthole = ShareNetWork.isselectholerecv;
		turnnum = ShareNetWork.turnnum;
		hitnum = ShareNetWork.hitnum;
		totaltime1 = ShareNetWork.totaltime1;
		totaltime2 = ShareNetWork.totaltime2;
		
		initbyotherplayer = true;

		if (ShareNetWork.isaftershot == 0) {
			iscasereconnectshouldshot = true;
		} else {
			iscasereconnectshouldshot = false;
		}
		
		ShareNetWork.isaftershot = -1;

		reconnectoutside = true;
		moveballscript.SetActive(true);
		display = false;
		
		reconnectinside = true;
	}

	public virtual void donereconnectstartgamecase4(string sml, string ssl, string ml, string sl, string tc, bool sishootable, bool sisnewshot, int hostplayerin, float sxtimeline, float[] sposx, float[] sposy, int[] singame, bool[] ssmallball, bool[] sbigball, bool spenalty, int sfirstmove, bool spenaltyadv, int sfirstmoveadv, int snbih, int[] slocalbih, bool sselectballforfirstplayer, bool sselectballforsecondplayer, bool sendgameplayer1, bool sendgameplayer2, bool sisselectball, int slocalballfirsttouch, bool localnewballinhole, bool localball0inhole, bool localball8inhole, int localnumberballinwall, bool localsmallballinwall, bool localbigballinwall, int tourid, int tableid, long money, bool simple, int userid1, string nick1, string name1, long xp1, int login1, int userid2, string nick2, string name2, long xp2, int login2){}
	/// <summary>
	/// The messenger's case-2 callback only refreshes the remaining time and raises mupdate. A time
	/// of exactly 0 asks EightBallTimeLine to reset its timeline, and isfirsttimeactive is set
	/// while no shot has been made.
	/// </summary>
	public virtual void donereconnectstartgamecase2(string sml, string ssl, string ml, string sl, string tc, bool sishootable, bool sisnewshot, int hostplayerin, float sxtimeline, bool hasshoted, bool spenalty, int sfirstmove, bool spenaltyadv, int sfirstmoveadv, int tourid, int tableid, long money, bool simple, int userid1, string nick1, string name1, long xp1, int login1, int idstick1, int userid2, string nick2, string name2, long xp2, int login2, int idstick2, int isaftershot, double dx, double dy, double dz, double hitx, double hity, double power, double cuex, double cuey, int[] np, double[] na){
		
		timeremain = sxtimeline;
		if(timeremain == 0)
			EightBallTimeLine.resettimeline = true;
		
		if (!hasshoted) {
			isfirsttimeactive = true;
		}
		mupdate = true;
	}
	/// <summary>
	/// The full reconnect callback refreshes ball positions and remaining time, clears
	/// isfirsttimeactive and raises mupdate; a time of exactly 0 resets the timeline.
	/// </summary>
	public virtual void donereconnectstartgame(string sml, string ssl, string ml, string sl, string tc, bool sishootable, bool sisnewshot, int hostplayerin, float sxtimeline, double[] sposx, double[] sposy, int[] singame, bool[] ssmallball, bool[] sbigball, bool spenalty, int sfirstmove, bool spenaltyadv, int sfirstmoveadv, int snbih, int[] slocalbih, bool sselectballforfirstplayer, bool sselectballforsecondplayer, bool sendgameplayer1, bool sendgameplayer2, bool sisselectball, int slocalballfirsttouch, bool localnewballinhole, bool localball0inhole, bool localball8inhole, int localnumberballinwall, bool localsmallballinwall, bool localbigballinwall, bool localselectholehasball, bool localselectholehasbigball, bool localselectholehassmallball, int tourid, int tableid, long money, bool simple, int userid1, string nick1, string name1, long xp1, int login1, int idstick1, int userid2, string nick2, string name2, long xp2, int login2, int idstick2, int isaftershot, double dx, double dy, double dz, double hitx, double hity, double power, double cuex, double cuey, int hshr, bool ishr){
		
		myposx = sposx;
		myposy = sposy;
		timeremain = sxtimeline;
		isfirsttimeactive = false;
		if(timeremain == 0)
			EightBallTimeLine.resettimeline = true;
		
		mupdate = true;
	}

	
	/// <summary>
	/// A called pocket is accepted only for the current turn number, so a late message from an
	/// earlier turn is ignored.
	/// </summary>
	public virtual void donecallhole(int i, int tn)
	{
		if (tn == EightBallClientGamePlay.turnnum) {
			CallHoleRecv.holewillbecall = i;
			CallHoleRecv.isrecv = true;
		}
	}
	/// <summary>
	/// Picks the table atlas, table sprite and stick background by level. Inside a tournament
	/// (tourId &gt;= 0) tourId decides; otherwise the table's tourid does. For example, tourId -1
	/// with table tourid 3 gives table4 from a2 with st_bg3, and tourId 2 gives table3. Level 8
	/// applies only outside a tournament, and no match leaves the art unchanged.
	/// </summary>
	void veban(){
		//de map
		if ((ShareNetWork.player.table.tourid == 0 && ShareNetWork.player.tourId < 0) || ShareNetWork.player.tourId == 0) {
			table.GetComponent<UISprite>().atlas = a1;
			table.GetComponent<UISprite>().spriteName = "table1";
			stick_bg.GetComponent<SpriteRenderer>().sprite = st_bg0;
		} else if ((ShareNetWork.player.table.tourid == 1 && ShareNetWork.player.tourId < 0) || ShareNetWork.player.tourId == 1) {
			table.GetComponent<UISprite>().atlas = a1;
			table.GetComponent<UISprite>().spriteName = "table2";
			stick_bg.GetComponent<SpriteRenderer>().sprite = st_bg1;
		} else if ((ShareNetWork.player.table.tourid == 2 && ShareNetWork.player.tourId < 0) || ShareNetWork.player.tourId == 2) {
			table.GetComponent<UISprite>().atlas = a2;
			table.GetComponent<UISprite>().spriteName = "table3";
			stick_bg.GetComponent<SpriteRenderer>().sprite = st_bg2;
		} else if ((ShareNetWork.player.table.tourid == 3 && ShareNetWork.player.tourId < 0) || ShareNetWork.player.tourId == 3) {
			table.GetComponent<UISprite>().atlas = a2;
			table.GetComponent<UISprite>().spriteName = "table4";
			stick_bg.GetComponent<SpriteRenderer>().sprite = st_bg3;
		} else if ((ShareNetWork.player.table.tourid == 4 && ShareNetWork.player.tourId < 0) || ShareNetWork.player.tourId == 4) {
			table.GetComponent<UISprite>().atlas = a3;
			table.GetComponent<UISprite>().spriteName = "table5";
			stick_bg.GetComponent<SpriteRenderer>().sprite = st_bg4;
		} else if ((ShareNetWork.player.table.tourid == 5 && ShareNetWork.player.tourId < 0) || ShareNetWork.player.tourId == 5) {
			table.GetComponent<UISprite>().atlas = a3;
			table.GetComponent<UISprite>().spriteName = "table6";
			stick_bg.GetComponent<SpriteRenderer>().sprite = st_bg5;
		} else if ((ShareNetWork.player.table.tourid == 6 && ShareNetWork.player.tourId < 0) || ShareNetWork.player.tourId == 6) {
			table.GetComponent<UISprite>().atlas = a4;
			table.GetComponent<UISprite>().spriteName = "table7";
			stick_bg.GetComponent<SpriteRenderer>().sprite = st_bg6;
		} else if ((ShareNetWork.player.table.tourid == 7 && ShareNetWork.player.tourId < 0) || ShareNetWork.player.tourId == 7) {
			table.GetComponent<UISprite>().atlas = a4;
			table.GetComponent<UISprite>().spriteName = "table8";
			stick_bg.GetComponent<SpriteRenderer>().sprite = st_bg7;
		} else if ((ShareNetWork.player.table.tourid == 8 && ShareNetWork.player.tourId < 0)) {
			table.GetComponent<UISprite>().atlas = a5;
			table.GetComponent<UISprite>().spriteName = "table9";
			stick_bg.GetComponent<SpriteRenderer>().sprite = st_bg8;
		}
	}

	/// <summary>
	/// Widgets of the profile popup, filled with placeholders by CallInfoYou and CallInfoOther and
	/// with real values by Update.
	/// </summary>
	public GameObject FrameInfo,sProAvatar,tvname,tvlevel,tvachi,sproStick,moneymax,chipmoneymax,moneyearn,chipmoneyearn,moneywin,chipmoneywin,totalball,win,wintour,tilethang,winconsec;

	/// <summary>
	/// Time of the last profile request; a request within three seconds of it is ignored.
	/// </summary>
	private float callinfolasttime;
	
	/// <summary>
	/// Shows the popup with placeholder values and sends message 80 with the local user id as both
	/// requester and target. The profile listener is set before sending, so doneprofile receives
	/// the reply. The placeholder chips sit 0.4 units right of their text.
	/// </summary>
	public void CallInfoYou() {
		if (callinfolasttime > 0 && Time.time - callinfolasttime < 3)
			return;
		callinfolasttime = Time.time;
		WindownControl.setwinclose(4);
		WindownControl.setonwinflag(4);
		sProAvatar.GetComponent<UI2DSprite>().sprite2D = spritedefalut;
		tvname.GetComponent<UILabel>().text = "";
		tvlevel.GetComponent<TextMesh>().text = "1";
		tvachi.GetComponent<UILabel>().text = "Newbie";

		sproStick.GetComponent<UISprite>().spriteName = "1_tieu_chuan";
		totalball.GetComponent<UILabel>().text = "";
		tilethang.GetComponent<UILabel>().text = "";
		win.GetComponent<UILabel>().text = "";
		wintour.GetComponent<UILabel>().text = "";
		winconsec.GetComponent<UILabel>().text = "";	
		moneyearn.GetComponent<TextMesh>().text = "0";
		chipmoneyearn.transform.position = new Vector3 (moneyearn.transform.position.x + moneyearn.GetComponent<Renderer>().bounds.size.x + 0.4f, chipmoneyearn.transform.position.y, chipmoneyearn.transform.position.z);

		moneymax.GetComponent<TextMesh>().text = "0";
		chipmoneymax.transform.position = new Vector3 (moneymax.transform.position.x + moneymax.GetComponent<Renderer>().bounds.size.x + 0.4f, chipmoneymax.transform.position.y, chipmoneymax.transform.position.z);

		moneywin.GetComponent<TextMesh>().text = "0";
		chipmoneywin.transform.position = new Vector3 (moneywin.transform.position.x + moneywin.GetComponent<Renderer>().bounds.size.x + 0.4f, chipmoneywin.transform.position.y, chipmoneywin.transform.position.z);
		Message sendgetprofilegameplay = new Message ((byte)80);
		myIO.writeInt (ShareNetWork.player.userid, sendgetprofilegameplay);
		myIO.writeInt (ShareNetWork.player.userid, sendgetprofilegameplay);
		ShareNetWork.session.itsMessenger.setGetProfileGamePlayListener(this);
		ShareNetWork.session.sendMessageUDP (sendgetprofilegameplay, 1);
		FrameInfo.SetActive(true);
	}
	
	/// <summary>
	/// Same as CallInfoYou, but the second id in message 80 is the opponent's user id.
	/// </summary>
	public void CallInfoOther() {
		if (callinfolasttime > 0 && Time.time - callinfolasttime < 3)
			return;
		callinfolasttime = Time.time;
		WindownControl.setwinclose(4);
		WindownControl.setonwinflag(4);
		sProAvatar.GetComponent<UI2DSprite>().sprite2D = spritedefalut;
		tvname.GetComponent<UILabel>().text = "";
		tvlevel.GetComponent<TextMesh>().text = "1";
		tvachi.GetComponent<UILabel>().text = "Newbie";
		sproStick.GetComponent<UISprite>().spriteName = "1_tieu_chuan";
		totalball.GetComponent<UILabel>().text = "";
		tilethang.GetComponent<UILabel>().text = "";
		win.GetComponent<UILabel>().text = "";
		winconsec.GetComponent<UILabel>().text = "";
		wintour.GetComponent<UILabel>().text = "";
		moneyearn.GetComponent<TextMesh>().text = "0";
		chipmoneyearn.transform.position = new Vector3 (moneyearn.transform.position.x + moneyearn.GetComponent<Renderer>().bounds.size.x + 0.4f, chipmoneyearn.transform.position.y, chipmoneyearn.transform.position.z);

		moneymax.GetComponent<TextMesh>().text = "0";
		chipmoneymax.transform.position = new Vector3 (moneymax.transform.position.x + moneymax.GetComponent<Renderer>().bounds.size.x + 0.4f, chipmoneymax.transform.position.y, chipmoneymax.transform.position.z);

		moneywin.GetComponent<TextMesh>().text = "0";
		chipmoneywin.transform.position = new Vector3 (moneywin.transform.position.x + moneywin.GetComponent<Renderer>().bounds.size.x + 0.4f, chipmoneywin.transform.position.y, chipmoneywin.transform.position.z);
		Message sendgetprofilegameplay = new Message ((byte)80);
		myIO.writeInt (ShareNetWork.player.userid,sendgetprofilegameplay);
		myIO.writeInt (ShareNetWork.player.table.sale.userid, sendgetprofilegameplay);
		ShareNetWork.session.itsMessenger.setGetProfileGamePlayListener(this);
		ShareNetWork.session.sendMessageUDP (sendgetprofilegameplay, 1);
		FrameInfo.SetActive(true);
	}
	
	/// <summary>
	/// When b is false the frame is only hidden, as Update does when WindownControl already closed
	/// it. When b is true the window flag is cleared as well.
	/// </summary>
	public void callclosedialoginfo(bool b) {
		FrameInfo.SetActive(false);
		if (b)
			WindownControl.setoffwinflag();
	}

	/// <summary>
	/// Button entry point; it also clears the window flag.
	/// </summary>
	public void CallCloseDialogInfo() {
		callclosedialoginfo (true);
	}

	
	/// <summary>
	/// Profile values written by doneprofile and read once by Update while isviewprofile is set.
	/// </summary>
	int useridview = 0;
	long nummoneymax = 0;
	long nummoneyearn = 0;
	long numbestmoney = 0;
	long numtotalball = 0;
	long numachievement = 0;
	int numwin = 0;
	int numtotal = 0;
	int numwinconsec = 0;
	int numwintour = 0;
	int numtotaltour = 0;
	bool isviewprofile = false;
	
	/// <summary>
	/// Runs from the messenger. It only stores the values and sets isviewprofile, and Update fills
	/// the popup. numtotal is stored as the total received.
	/// </summary>
	public virtual void doneprofile(int userid, long moneymax, long moneyearn, long bestmoney, long totalball, long achi, int win, int total, int winconsec, int wtour, int ttour) {
		useridview = userid;
		nummoneymax = moneymax;
		nummoneyearn = moneyearn;
		numbestmoney = bestmoney;
		numtotalball = totalball;
		numachievement = achi;
		numwin = win;
		numtotal = total;
		numwinconsec = winconsec;
		isviewprofile = true;
		numwintour = wtour;
		numtotaltour = ttour;
	}
}
