/*
 * Runs the table header and the player-profile popup for an eight-ball match played against a
 * virtual opponent. On enable it clears the shared static strings, picks the table art by tour id,
 * and fills names, levels, avatars, stake and score labels from ShareNetWork.player.table. Each
 * frame Update sends a keep-alive UDP message 105 every two seconds and drops the UDP session once
 * too many go unanswered. Between those sends it handles, in a fixed priority and one per frame, a
 * deferred pause save, showing a received profile, closing the popup, and tearing down after a UDP
 * disconnect. CallInfoYou and CallInfoOther clear the popup, register this object as the profile
 * listener and send message 80, and doneprofile stores the reply for the next Update to display.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityPluginForWindowsPhone;
using LitJson;

public class OfflineBrimeZaControl : MonoBehaviour, profilegameplayListener
{
	/// <summary>
	/// Set true on enable and cleared by resetstaticvar.
	/// </summary>
	public static bool initcontrol;
	public static bool iscloseinfodialog;
	
	public GameObject tvNameMaster;
	public GameObject tvNameOther;
	public GameObject tvLevelMaster;
	public GameObject tvLevelOther;
	public GameObject tvTiencuoc;
	public GameObject tvRatio;
	public GameObject loadingObject;
	public GameObject totalObject;
	
	public GameObject FrameInfo;
	public GameObject sProAvatar;
	public GameObject tvname;
	public GameObject tvlevel;
	public GameObject tvachi;
	public GameObject sproStick;
	public GameObject moneymax;
	public GameObject chipmoneymax;
	public GameObject moneyearn;
	public GameObject chipmoneyearn;
	public GameObject moneywin;
	public GameObject chipmoneywin;
	public GameObject totalball;
	public GameObject win;
	public GameObject wintour;
	public GameObject tilethang;
	public GameObject winconsec;
	
	/// <summary>
	/// These static strings are filled by creategameplaymenu and all reset to empty by
	/// resetstaticvar.
	/// </summary>
	public static String msl;
	public static String sll;
	public static String mlevel;
	public static String slevel;
	public static String tiencuoc;
	public static string hostname;
	private string iwin1;
	private string iwin2;
	
	public UnityEngine.GameObject savataryou;
	public UnityEngine.GameObject savatarother;
	public GameObject coin;
	public GameObject coinlb;
	public GameObject ratiolb;
	public GameObject cup;
	public GameObject tourlb;
	public GameObject table;
	public GameObject stick_bg;

	public UIAtlas a1;
	public UIAtlas a2;
	public UIAtlas a3;
	public UIAtlas a4;
	public Sprite t0;
	public Sprite t1;
	public Sprite t2;
	public Sprite t3;
	public Sprite t4;
	public Sprite t5;
	public Sprite t6;
	public Sprite t7;
	public Sprite st_bg0;
	public Sprite st_bg1;
	public Sprite st_bg2;
	public Sprite st_bg3;
	public Sprite st_bg4;
	public Sprite st_bg5;
	public Sprite st_bg6;
	public Sprite st_bg7;
	public Sprite spritedefalut;
	public static bool display;
	/// <summary>
	/// Time of the last accepted profile request; OnEnable sets it to -1 so the first request is
	/// never throttled.
	/// </summary>
	private float callinfolasttime;
	private float timelayudp;
	//textdebug
	public GameObject txt;
	/// <summary>
	/// Time of the last keep-alive send; Update sends again once more than 2 seconds have passed.
	/// </summary>
	private float lasttimeudpsyn;
	/// <summary>
	/// Profile values stored by doneprofile and shown by Update while isviewprofile is set.
	/// </summary>
	private int useridview;
	private long nummoneymax;
	private long nummoneyearn;
	private long numbestmoney;
	private long numtotalball;
	private long numachievement;
	private int numwin;
	private int numtotal;
	private int numwinconsec;
	private int numwintour;
	private int numtotaltour;
	private bool isviewprofile;
	public static String str = String.Empty;
	/// <summary>
	/// Set by OnApplicationPause when the save cannot be done yet; Update completes it later.
	/// </summary>
	private bool delayrahome;

	// Use this for initialization
	void OnEnable ()
	{
		// Both keep-alive counters start at zero so the unanswered-count check in Update begins
		// fresh for this table.
		ShareNetWork.gui105 = ShareNetWork.nhan105 = 0;
		// Starts the 2-second keep-alive window from now, so the first message 105 goes out about
		// 2 seconds after enable.
		lasttimeudpsyn = Time.time;
		
		// Clears the static strings before creategameplaymenu refills them.
		resetstaticvar();
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		initcontrol = true;
		delayrahome = false;
		isviewprofile=false;
		iscloseinfodialog = false;
		
		txt.GetComponent<UILabel>().text = "\n";
		ShareNetWork.isplaywithvirtual = true;
		callinfolasttime = -1.0f;
		timelayudp = Time.time-0.5f;
		OfflineBrimeZaEightBallClientGamePlay.isdoistick = false;
		veban();
		creategameplaymenu ();
	}
	
	/// <summary>
	/// Clears both flags and sets all six static strings to empty; called on enable and again after
	/// a UDP disconnect.
	/// </summary>
	public static void resetstaticvar(){
		initcontrol=iscloseinfodialog=false;
		
		string def = String.Empty;
		hostname=
			tiencuoc=
				slevel=mlevel=
				sll=
				msl=
				def;

		
	}
	/// <summary>
	/// Maps tourid 0 to 7 onto sprites table1 to table8, two tables per atlas (a1 to a4), and onto
	/// stick backgrounds st_bg0 to st_bg7; any other tourid leaves the art as it was.
	/// </summary>
	private void veban()
	{
		if (ShareNetWork.player.table.tourid == 0) {
			table.GetComponent<UISprite> ().atlas = a1;
			table.GetComponent<UISprite> ().spriteName = "table1";
			stick_bg.GetComponent<SpriteRenderer>().sprite = st_bg0;
		} else if (ShareNetWork.player.table.tourid == 1) {
			table.GetComponent<UISprite> ().atlas = a1;
			table.GetComponent<UISprite> ().spriteName = "table2";
			stick_bg.GetComponent<SpriteRenderer>().sprite = st_bg1;
		} else if (ShareNetWork.player.table.tourid == 2) {
			table.GetComponent<UISprite> ().atlas = a2;
			table.GetComponent<UISprite> ().spriteName = "table3";
			stick_bg.GetComponent<SpriteRenderer>().sprite = st_bg2;
		} else if (ShareNetWork.player.table.tourid == 3) {
			table.GetComponent<UISprite> ().atlas = a2;
			table.GetComponent<UISprite> ().spriteName = "table4";
			stick_bg.GetComponent<SpriteRenderer>().sprite = st_bg3;
		} else if (ShareNetWork.player.table.tourid == 4) {
			table.GetComponent<UISprite> ().atlas = a3;
			table.GetComponent<UISprite> ().spriteName = "table5";
			stick_bg.GetComponent<SpriteRenderer>().sprite = st_bg4;
		} else if (ShareNetWork.player.table.tourid == 5) {
			table.GetComponent<UISprite> ().atlas = a3;
			table.GetComponent<UISprite> ().spriteName = "table6";
			stick_bg.GetComponent<SpriteRenderer>().sprite = st_bg5;
		} else if (ShareNetWork.player.table.tourid == 6) {
			table.GetComponent<UISprite> ().atlas = a4;
			table.GetComponent<UISprite> ().spriteName = "table7";
			stick_bg.GetComponent<SpriteRenderer>().sprite = st_bg6;
		} else if (ShareNetWork.player.table.tourid == 7) {
			table.GetComponent<UISprite> ().atlas = a4;
			table.GetComponent<UISprite> ().spriteName = "table8";
			stick_bg.GetComponent<SpriteRenderer>().sprite = st_bg7;
		}
	}

	//create gameplay menu
	public void creategameplaymenu ()
	{
		// Each listed player is treated as self when its nick matches hostname and as the opponent
		// otherwise; with more than one non-matching entry the last one wins.
		hostname = ShareNetWork.player.nick;
     
		for (int i = 0; i < ShareNetWork.player.table.Listlayer.Count; i++) {
			if (hostname.Equals(ShareNetWork.player.table.Listlayer[i].nick.ToString())) {
				msl = ShareNetWork.player.table.Listlayer[i].nick;
				mlevel = "" + ShareNetWork.player.getLevel();
				// Only the first space-separated word is shown: up to 12 characters as is, longer
				// words cut to 9 characters plus "..", so a 15-character word shows as 9
				// characters and "..".
				if (ShareNetWork.player.table.Listlayer[i].name.Split (' ') [0].Trim ().Length <= 12) {
					tvNameMaster.GetComponent<UILabel>().text = ShareNetWork.player.table.Listlayer[i].name.Split (' ') [0].Trim ();
				}
				else{
					tvNameMaster.GetComponent<UILabel>().text = ShareNetWork.player.table.Listlayer[i].name.Split (' ') [0].Trim ().Substring(0,9) + "..";
				}
				// When the first word equals VN.khach and a second word exists, a second word
				// longer than 6 characters becomes the first word joined without a space to its
				// first 4 characters plus ".."; otherwise the full name is shown.
				if (ShareNetWork.player.table.Listlayer[i].name.Split (' ').Length > 1) {
					if (ShareNetWork.player.table.Listlayer[i].name.Split (' ') [0].Equals (VN.khach) && ShareNetWork.player.table.Listlayer[i].name.Split (' ') [1].Length > 6) {
						tvNameMaster.GetComponent<UILabel>().text = ShareNetWork.player.table.Listlayer[i].name.Split (' ') [0] + ShareNetWork.player.table.Listlayer[i].name.Split (' ') [1].Substring (0, 4) + "..";
					} else if (ShareNetWork.player.table.Listlayer[i].name.Split (' ') [0].Equals (VN.khach) && ShareNetWork.player.table.Listlayer[i].name.Split (' ') [1].Length <= 6) {
						tvNameMaster.GetComponent<UILabel>().text = ShareNetWork.player.table.Listlayer[i].name;
					}
				}
				tvLevelMaster.GetComponent<UILabel>().text = mlevel;
			} else {
				sll = ShareNetWork.player.table.Listlayer[i].nick;
				slevel = "" + ShareNetWork.player.table.Listlayer[i].getLevelOther();
				
				if (ShareNetWork.player.table.Listlayer[i].name.Split (' ') [0].Trim ().Length <= 12) {
					tvNameOther.GetComponent<UILabel>().text = ShareNetWork.player.table.Listlayer[i].name.Split (' ') [0].Trim ();
				}
				else{
					tvNameOther.GetComponent<UILabel>().text = ShareNetWork.player.table.Listlayer[i].name.Split (' ') [0].Trim ().Substring(0,9) + "..";
				}
				if (ShareNetWork.player.table.Listlayer[i].name.Split (' ').Length > 1) {
					if (ShareNetWork.player.table.Listlayer[i].name.Split (' ') [0].Equals (VN.khach) && ShareNetWork.player.table.Listlayer[i].name.Split (' ') [1].Length > 6) {
						tvNameOther.GetComponent<UILabel>().text = ShareNetWork.player.table.Listlayer[i].name.Split (' ') [0] + ShareNetWork.player.table.Listlayer[i].name.Split (' ') [1].Substring (0, 4) + "..";
					} else if (ShareNetWork.player.table.Listlayer[i].name.Split (' ') [0].Equals (VN.khach) && ShareNetWork.player.table.Listlayer[i].name.Split (' ') [1].Length <= 6) {
						tvNameOther.GetComponent<UILabel>().text = ShareNetWork.player.table.Listlayer[i].name;
					}
				}
				tvLevelOther.GetComponent<UILabel>().text = slevel;
			}
		}
		// If either name label reads NC1 or NC2, the UDP session is nulled.
		if(tvNameMaster.GetComponent<UILabel>().text.Trim().Equals("NC1") || tvNameOther.GetComponent<UILabel>().text.Trim().Equals("NC2")){
			ShareNetWork.session.setnullUDP();
		}
		
		String os, oa;
		int itu, ium;
		// Listlayer must hold at least two entries, since indexes 0 and 1 are both read; ium is
		// the index of this player and itu that of the opponent.
		if (ShareNetWork.player.table.Listlayer [0].nick.Equals (hostname)) {
			oa = ShareNetWork.player.table.Listlayer [1].nick;
			os = ShareNetWork.player.table.Listlayer [0].nick;
			itu = 1;
			ium = 0;
		} else {
			oa = ShareNetWork.player.table.Listlayer [0].nick;
			os = ShareNetWork.player.table.Listlayer [1].nick;
			itu = 0;
			ium = 1;
		}
		
		// Avatars load only for entries whose login is 0; a cached texture in ShareNative is
		// reused, otherwise a coroutine downloads it and fills the cache.
		if(ShareNetWork.player.table.Listlayer [ium].login == 0){
			if(ShareNative.textFb2!=null){
				GetTexture(savataryou,ShareNative.textFb2);
			}else{
				StartCoroutine(GetTextureYou(ShareNetWork.player.table.Listlayer[ium].nick.ToString(),savataryou));
			}
		}
		
		if(ShareNetWork.player.table.Listlayer [itu].login == 0){
			if(ShareNative.textFbOther!=null){
				GetTexture(savatarother,ShareNative.textFbOther);
			}else{
				StartCoroutine(GetTextureOther(ShareNetWork.player.table.Listlayer[itu].nick.ToString(),savatarother));
			}
		}
		// Stakes below 10000 show as is; 10000 to 999999 are divided by 1000 with "K", and 1000000
		// up by 1000000 with "M"; text longer than 4 characters is cut to 3. For example 25000
		// gives "25K", 12500 gives "12.5K", 123456 gives "123K", 1500000 gives "1.5M".
		tiencuoc = "" + ShareNetWork.player.table.money;
		if (ShareNetWork.player.table.money >= 10000 && ShareNetWork.player.table.money < 1000000) {
			tiencuoc = "" + (ShareNetWork.player.table.money*1.0 / 1000);
			if(tiencuoc.Length>4){
				tiencuoc = tiencuoc.Substring(0,3)+"K";
			}else{
				tiencuoc = tiencuoc + "K";
			}
		} else if (ShareNetWork.player.table.money >= 1000000) {
			tiencuoc = "" + (ShareNetWork.player.table.money*1.0 / 1000000);
			if(tiencuoc.Length>4){
				tiencuoc = tiencuoc.Substring(0,3)+"M";
			}else{
				tiencuoc = tiencuoc + "M";
			}
		}
		
		tvTiencuoc.GetComponent<UILabel>().text = tiencuoc;

		// A tourId of 0 or more selects the tournament look: coin and ratio hidden, cup and tour
		// label shown.
		if (ShareNetWork.player.tourId >= 0) {
			coin.SetActive (false);
			coinlb.SetActive (false);
			ratiolb.SetActive (false);
			tourlb.SetActive (true);
			cup.SetActive (true);
		} else {
			coin.SetActive (true);
			coinlb.SetActive (true);
			ratiolb.SetActive (true);
			tourlb.SetActive (false);
			cup.SetActive (false);
		}
			
		if (ShareNetWork.player.tourId >= 0) {
			
						// Stage 0, 1 and 2 each pick a label text; any other stage leaves the
						// label unchanged.
						if (ShareNetWork.stagetournament == 0) {
							tourlb.GetComponent<UILabel> ().text = VN.tuket;
						} else if (ShareNetWork.stagetournament == 1) {
							tourlb.GetComponent<UILabel> ().text = VN.banket;
						} else if (ShareNetWork.stagetournament == 2) {
							tourlb.GetComponent<UILabel> ().text = VN.chungket;
						}
		}

		// For a virtual user the score ratio and first turn come from PlayerPrefs, with first turn
		// true when nothing was saved; otherwise the ShareNetWork values are shown and written to
		// PlayerPrefs.
		if (ShareNetWork.virtualuser) {
			tvRatio.GetComponent<UILabel>().text = PlayerPrefs.GetInt("virratio1",0)+" : "+PlayerPrefs.GetInt("virratio2",0);
			ShareNetWork.virfirstturn =  PlayerPrefs.GetString("virfirstturn","1").Equals("1")?true:false;
		}else{
			tvRatio.GetComponent<UILabel>().text = ShareNetWork.virratio1 + " : " + ShareNetWork.virratio2;
			PlayerPrefs.SetInt("virratio1",ShareNetWork.virratio1);
			PlayerPrefs.SetInt("virratio2",ShareNetWork.virratio2);
			PlayerPrefs.SetString("virfirstturn",ShareNetWork.virfirstturn?"1":"0");
		}
	}
	
	/// <summary>
	/// Builds a new centered sprite from the texture, reusing the rect of the target's current
	/// sprite2D, so the target must already hold a sprite.
	/// </summary>
	private void GetTexture(GameObject a,Texture2D t){
		UI2DSprite u = a.GetComponent<UI2DSprite> ();
		u.sprite2D = Sprite.Create (t,u.sprite2D.rect,new Vector2 (0.5f, 0.5f));
	}

	// Update is called once per frame
	void Update ()
	{
		// gui105 counts keep-alives sent here and nhan105 is not changed in this class; once sends
		// exceed that count by more than 4, which at one send per 2 seconds is about 10 seconds,
		// the UDP session is nulled. The check runs every frame.
		if (ShareNetWork.gui105 - ShareNetWork.nhan105 > 4) {
			ShareNetWork.session.setnullUDP();
		}

		// The keep-alive carries the user id and a byte 1; the return means no other branch runs
		// on a frame that sends, so they wait for the next frame.
		if ((Time.time - lasttimeudpsyn) > 2.0f) {
			lasttimeudpsyn = Time.time;
			ShareNetWork.gui105++;
			Message m = new Message (105);
			myIO.writeInt(ShareNetWork.player.userid,m);
			myIO.writeByte(1,m);
			ShareNetWork.session.sendMessageUDP (m,0);
			return;
		} else if (delayrahome && !OfflineBrimeZaEightBallClientGamePlay.isinsaveinfo && OfflineBrimeZaEightBallTimeLine.initflag) {
			delayrahome = false;
			if (OfflineBrimeZaEightBallTimeLine.timeRemaining > 0) {
				PlayerPrefs.SetString ("timeline", "" + OfflineBrimeZaEightBallTimeLine.timeRemaining);
				PlayerPrefs.SetString ("playtime", "" + DateTime.Now);
			}
			ShareNetWork.session.setnullUDP();
		} else if (isviewprofile) {
			isviewprofile = false;
		
			// Own stats come from ShareNetWork.player when the viewed id is this player's,
			// otherwise from table.sale.
			if(useridview ==ShareNetWork.player.userid){
				if(ShareNetWork.player.table.you.login == 0){
					if(ShareNative.textFb2!=null){
						GetTexture(sProAvatar,ShareNative.textFb2);
					}else{
						StartCoroutine(GetTextureYou(ShareNetWork.player.table.you.nick.ToString(),sProAvatar));
					}
				}
				tvname.GetComponent<UILabel>().text = ShareNetWork.player.name;
				tvlevel.GetComponent<TextMesh>().text = "" + ShareNetWork.player.getLevel();
				tvachi.GetComponent<UILabel>().text = ShareNetWork.getAchievement(numachievement);
				sproStick.GetComponent<UISprite>().spriteName = getStickId(ShareNetWork.player.table.you.idstick);
				
			}else{
				if(ShareNetWork.player.table.sale.login == 0){
					if(ShareNative.textFbOther!=null){
						GetTexture(sProAvatar,ShareNative.textFbOther);
					}else{
						StartCoroutine(GetTextureOther(ShareNetWork.player.table.sale.nick.ToString(),sProAvatar));
					}
				}
				tvname.GetComponent<UILabel>().text = ShareNetWork.player.table.sale.name;
				tvlevel.GetComponent<TextMesh>().text = "" + ShareNetWork.player.table.sale.getLevelOther();
				tvachi.GetComponent<UILabel>().text = ShareNetWork.getAchievement(numachievement);
				sproStick.GetComponent<UISprite>().spriteName = getStickId(ShareNetWork.player.table.sale.idstick);
			}
				
			totalball.GetComponent<UILabel>().text = ""+numtotalball; 
			// Integer percent, e.g. 7 wins of 9 games gives 700/9 = 77%.
			tilethang.GetComponent<UILabel>().text = ((numtotal==0)?0:(numwin*100/numtotal))+"%";
			win.GetComponent<UILabel>().text = ""+numwin;
			wintour.GetComponent<UILabel>().text = ""+numwintour+"/"+numtotaltour;
			winconsec.GetComponent<UILabel>().text = ""+numwinconsec;
			// Amounts of 1000000000 or more show as ">" plus the first digit, e.g. 2500000000
			// shows ">2".
			if(nummoneyearn>=1000000000){
				string a = "" + nummoneyearn;
				moneyearn.GetComponent<TextMesh>().text = ">" + a.Substring(0, 1);
			}else{
				moneyearn.GetComponent<TextMesh>().text = "" + nummoneyearn;
			}
			// Places the chip icon 0.2 units right of the rendered text's end.
			chipmoneyearn.transform.position = new UnityEngine.Vector3 (moneyearn.transform.position.x + (moneyearn.GetComponent<Renderer> ().bounds.size.x) + 0.2f, chipmoneyearn.transform.position.y, chipmoneyearn.transform.position.z);
			if(nummoneymax>=1000000000){
				string a = "" + nummoneymax;
				moneymax.GetComponent<TextMesh>().text = ">" + a.Substring(0, 1);
			}else{
				moneymax.GetComponent<TextMesh>().text = "" + nummoneymax;
			}
			chipmoneymax.transform.position = new UnityEngine.Vector3 (moneymax.transform.position.x + (moneymax.GetComponent<Renderer> ().bounds.size.x) + 0.2f, chipmoneymax.transform.position.y, chipmoneymax.transform.position.z);
			// Best money has no cap; its chip is placed the same way.
			moneywin.GetComponent<TextMesh>().text = "" + numbestmoney;
			chipmoneywin.transform.position = new UnityEngine.Vector3 (moneywin.transform.position.x + (moneywin.GetComponent<Renderer> ().bounds.size.x) + 0.2f, chipmoneywin.transform.position.y, chipmoneywin.transform.position.z);
		
		} else if (WindownControl.iscloseinfo) {
			WindownControl.iscloseinfo = false;
			callclosedialogdnfo (false);
			return;
		} else if (ShareNetWork.disconnectudp) {
			if (OfflineBrimeZaEightBallClientGamePlay.isfinished)
				return;
			OfflineBrimeZaTotalTimer.canceltime = true;
			PlayerPrefs.SetString ("timeline", "" + OfflineBrimeZaEightBallTimeLine.timeRemaining);
			PlayerPrefs.SetString ("playtime", "" + DateTime.Now);
			PlayerPrefs.SetString ("totaltimer1", "" + OfflineBrimeZaTotalTimer.totaltime1);
			PlayerPrefs.SetString ("totaltimer2", "" + OfflineBrimeZaTotalTimer.totaltime2);
			ShareNetWork.iGameOver = 5;
			MainListAudio.numsound = 100;
			resetstaticvar();
			OfflineBrimeZaClientClickManager.resetposforguideline();
			OfflineBrimeZaClientMoveBall.setVisibleAllBallAndShadow(false);
			OfflineBrimeZaClientClickManager.resetstaticvar();
			OfflineBrimeZaEightBallMoveCueBall.resetstaticvar();

			OfflineBrimeZaEightBallTimeLine.resetstaticvar();
			OfflineBrimeZaEightBallClientGamePlay.resetstaticvar();

			OfflineBrimeZaClientMoveBall.resetstaticvar();
			Messenger.resetstaticvar();
			GC.Collect();
			
			OfflineBrimeZaLoadingControl.vaoscene = false;
			loadingObject.SetActive(true);
			totalObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Waits for the opponent's picture download for uid, loads it into a new 145x145 texture
	/// cached as ShareNative.textFbOther so later calls reuse it, then sets the sprite using the
	/// target's existing rect.
	/// </summary>
	private System.Collections.IEnumerator GetTextureOther(string uid,UnityEngine.GameObject avatar) {
		WWW url = new WWW("https://graph.facebook.com/"+uid+"/picture?height=135&type=normal&width=135");
		yield return url;
		
		ShareNative.textFbOther = new Texture2D(145, 145, TextureFormat.DXT1, false);
		url.LoadImageIntoTexture(ShareNative.textFbOther);
		
		UI2DSprite a = avatar.GetComponent<UI2DSprite> ();
		a.sprite2D = Sprite.Create(ShareNative.textFbOther,a.sprite2D.rect,new Vector2(0.5f,0.5f));
	}
	
	/// <summary>
	/// Same as GetTextureOther but caches the result as ShareNative.textFb2 for this player's own
	/// avatar.
	/// </summary>
	private System.Collections.IEnumerator GetTextureYou(string uid,UnityEngine.GameObject avatar) {
		WWW url = new WWW("https://graph.facebook.com/"+uid+"/picture?height=135&type=normal&width=135");
		yield return url;
		
		ShareNative.textFb2 = new Texture2D(145, 145, TextureFormat.DXT1, false);
		url.LoadImageIntoTexture(ShareNative.textFb2);
		
		UI2DSprite a = avatar.GetComponent<UI2DSprite> ();
		a.sprite2D = Sprite.Create(ShareNative.textFb2,a.sprite2D.rect,new Vector2(0.5f,0.5f));
	}
	
	/// <summary>
	/// Linear search of arrStick for the first entry with a matching id; returns its image name, or
	/// "1_tieu_chuan" when none matches.
	/// </summary>
	private string getStickId(int idstick){
		string ids = "1_tieu_chuan";
		for(int i=0;i<ShareNetWork.arrStick.Count;i++){
			if(idstick == ShareNetWork.arrStick[i].id){
				ids = ShareNetWork.arrStick[i].image;break;
			}
		}
		return ids;
	}
	
	/// <summary>
	/// On pause the total timer is cancelled. If save-info is in progress or the timeline is not
	/// initialized, the save is deferred to Update through delayrahome. Otherwise timeline, clock
	/// and both total timers are saved at once and UDP is dropped.
	/// </summary>
	void OnApplicationPause(Boolean paused)
	{
		if(paused){
			OfflineBrimeZaTotalTimer.canceltime = true;
			if ((OfflineBrimeZaEightBallClientGamePlay.isinsaveinfo || !OfflineBrimeZaEightBallTimeLine.initflag)) {
				delayrahome = true;
			} else {
				PlayerPrefs.SetString ("timeline", "" + OfflineBrimeZaEightBallTimeLine.timeRemaining);
				PlayerPrefs.SetString ("playtime", "" + DateTime.Now);
				PlayerPrefs.SetString ("totaltimer1", "" + OfflineBrimeZaTotalTimer.totaltime1);
				PlayerPrefs.SetString ("totaltimer2", "" + OfflineBrimeZaTotalTimer.totaltime2);
				ShareNetWork.session.setnullUDP ();
			}
		}
	}
	
	/// <summary>
	/// Requests share one 3-second throttle with CallInfoOther: a call at 10.0 then 12.5 is
	/// ignored, one at 13.1 is accepted.
	/// </summary>
	public void CallInfoYou(){
		if ((callinfolasttime > 0) && (Time.time - callinfolasttime < 3.0f)) {
			return;
		}
		callinfolasttime = Time.time;
		WindownControl.setwinclose(4);
		WindownControl.setonwinflag(4);
		// The popup is reset to placeholders and opened at once, before any reply arrives.
		sProAvatar.GetComponent<UnityEngine.SpriteRenderer>().sprite = spritedefalut;
		tvname.GetComponent<UILabel>().text = "";
		tvlevel.GetComponent<TextMesh>().text = "1";
		tvachi.GetComponent<UILabel>().text = "";
		sproStick.GetComponent<UISprite>().spriteName = "1_tieu_chuan";
		totalball.GetComponent<UILabel>().text = ""; 
		tilethang.GetComponent<UILabel>().text = "";
		win.GetComponent<UILabel>().text = "";
		wintour.GetComponent<UILabel>().text = "";
		winconsec.GetComponent<UILabel>().text = "";
		
		moneyearn.GetComponent<TextMesh>().text = "0";
		chipmoneyearn.transform.position = new UnityEngine.Vector3 (moneyearn.transform.position.x + (moneyearn.GetComponent<Renderer> ().bounds.size.x) + 0.4f, chipmoneyearn.transform.position.y, chipmoneyearn.transform.position.z);
		moneymax.GetComponent<TextMesh>().text = "0";
		chipmoneymax.transform.position = new UnityEngine.Vector3 (moneymax.transform.position.x + (moneymax.GetComponent<Renderer> ().bounds.size.x) + 0.4f, chipmoneymax.transform.position.y, chipmoneymax.transform.position.z);
		moneywin.GetComponent<TextMesh>().text = "0";
		chipmoneywin.transform.position = new UnityEngine.Vector3 (moneywin.transform.position.x + (moneywin.GetComponent<Renderer> ().bounds.size.x) + 0.4f, chipmoneywin.transform.position.y, chipmoneywin.transform.position.z);
		// Message 80 carries this player's id twice; the listener is registered before sending so
		// the reply reaches doneprofile.
		Message m = new Message(80);
		myIO.writeInt(ShareNetWork.player.userid,m);
		myIO.writeInt(ShareNetWork.player.userid,m);
		ShareNetWork.session.itsMessenger.setGetProfileGamePlayListener(this);
		ShareNetWork.session.sendMessageUDP(m,1);
		FrameInfo.SetActive (true);
	}
	
	/// <summary>
	/// Same flow as CallInfoYou, but the second id in message 80 is the opponent's (table.sale).
	/// </summary>
	public void CallInfoOther(){
		if ((callinfolasttime > 0) && (Time.time - callinfolasttime < 3.0f)) {
			return;
		}
		callinfolasttime = Time.time;
		WindownControl.setwinclose(4);
		WindownControl.setonwinflag(4);
		
		sProAvatar.GetComponent<UnityEngine.SpriteRenderer>().sprite = spritedefalut;
		tvname.GetComponent<UILabel>().text = "";
		tvlevel.GetComponent<TextMesh>().text = "1";
		tvachi.GetComponent<UILabel>().text = "";
		sproStick.GetComponent<UISprite>().spriteName = "1_tieu_chuan";
		totalball.GetComponent<UILabel>().text = ""; 
		tilethang.GetComponent<UILabel>().text = "";
		win.GetComponent<UILabel>().text = "";
		wintour.GetComponent<UILabel>().text = "";
		winconsec.GetComponent<UILabel>().text = "";
		
		moneyearn.GetComponent<TextMesh>().text = "0";
		chipmoneyearn.transform.position = new UnityEngine.Vector3 (moneyearn.transform.position.x + (moneyearn.GetComponent<Renderer> ().bounds.size.x) + 0.4f, chipmoneyearn.transform.position.y, chipmoneyearn.transform.position.z);
		moneymax.GetComponent<TextMesh>().text = "0";
		chipmoneymax.transform.position = new UnityEngine.Vector3 (moneymax.transform.position.x + (moneymax.GetComponent<Renderer> ().bounds.size.x) + 0.4f, chipmoneymax.transform.position.y, chipmoneymax.transform.position.z);
		moneywin.GetComponent<TextMesh>().text = "0";
		chipmoneywin.transform.position = new UnityEngine.Vector3 (moneywin.transform.position.x + (moneywin.GetComponent<Renderer> ().bounds.size.x) + 0.4f, chipmoneywin.transform.position.y, chipmoneywin.transform.position.z);
		Message m = new Message(80);
		myIO.writeInt(ShareNetWork.player.userid,m);
		myIO.writeInt(ShareNetWork.player.table.sale.userid,m);
		ShareNetWork.session.itsMessenger.setGetProfileGamePlayListener(this);
		ShareNetWork.session.sendMessageUDP(m,1);
		FrameInfo.SetActive (true);
	}
	
	/// <summary>
	/// A close by the user also clears the window flag.
	/// </summary>
	public void CallCloseDialogInfo(){
		callclosedialogdnfo (true);
	}
	
	/// <summary>
	/// Hides the popup and clears the window flag only when b is true.
	/// </summary>
	public void callclosedialogdnfo(bool b){
		FrameInfo.SetActive (false);
		if(b)WindownControl.setoffwinflag();
	}
	
	/// <summary>
	/// Profile callback: it only stores the values and sets isviewprofile, so the labels are filled
	/// on a later Update rather than inside the callback.
	/// </summary>
	public virtual void doneprofile (int userid,long moneymax,long moneyearn,long bestmoney,long totalball,long achi,int win,int total,int winconsec,int wtour,int ttour) {
		useridview=userid;
		nummoneymax=moneymax;
		nummoneyearn=moneyearn;
		numbestmoney=bestmoney;
		numtotalball=totalball;
		numachievement=achi;
		numwin=win;
		// The total received is stored as is. The win-rate text in Update divides by this value,
		// and a total of 0 shows 0% rather than dividing by zero.
		numtotal=total;
		numwinconsec=winconsec;
		isviewprofile=true;
		numwintour=wtour;
		numtotaltour=ttour;
	}
}
