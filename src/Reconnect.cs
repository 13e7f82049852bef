/*
 * Drives a reconnect screen that rejoins a game the player was in before losing the connection. On
 * enable it resets shared network and reconnect state, then starts CallRe, which tries the server
 * connection up to four times, three seconds apart. Update first paces a UDP message 105 every two
 * seconds. Once both the TCP and UDP links are up, it sends login-reconnect message 58 with the
 * saved tournament and table, and registers this object for the server's replies. The reply
 * callbacks fill ShareNetWork with the saved match, flag a game against a virtual user, or mark
 * the reconnect as finished, and Update then loads the matching scene or shows the menu.
 */
using UnityEngine;
using System.Collections;
using UnityPluginForWindowsPhone;
using System.Collections.Generic;
/// <summary>
/// The listener interfaces let the session's Messenger call back into this component when the
/// reconnect replies arrive. The callbacks only set flags and shared state, and all scene loading
/// and UI switching happens later in Update.
/// </summary>
public class Reconnect : MonoBehaviour,disvaolaiListner,reconnectstartgameListener,reconnectstartgamecase2Listener,reconnectstartgamecase4Listener
{
	public GameObject FrameReconnect;
	public GameObject FrameMenu;
	public GameObject ScrollMenu;
	public GameObject Bottom;
	public GameObject TopTotalMoney;
	public GameObject sFrofile;
	public GameObject sFrameDialogReconnect;
	public GameObject FrameLogin;
	public GameObject DialogRecon30s;
	public GameObject animXoaybong8;
	/// <summary>
	/// Each flag lets its scene load happen only once, even though Update keeps seeing the same
	/// shared state on later frames.
	/// </summary>
	private bool isvaolaidi,isvaoscenetournamentdi;
	/// <summary>
	/// Set by exceptionvaolai and cleared by Update after it switches back to the menu.
	/// </summary>
	private bool iscommitreconnect;
	/// <summary>
	/// Set by playwithuservirtual and consumed by Update on its next branch pass.
	/// </summary>
	private bool isplayreconnectvirtualuser;
	/// <summary>
	/// Set by LoginReconnect when a saved table id is present, so that returning to the menu also
	/// shows the match-ended message.
	/// </summary>
	private bool ishienthiketthuctran;
	void  Start ()
	{
	}

	/// <summary>
	/// Set by CallRe once both links are up, and consumed by Update, which sends LoginReconnect a
	/// single time.
	/// </summary>
	private bool issansangrecon;
/// <summary>
/// Zero means the 30-second wait timer has not started yet.
/// </summary>
private float last_timereconnect17;
/// <summary>
/// Start time of the 36-second fallback timeout. The value -1 disables it, so the dialog is shown
/// at most once per timer start.
/// </summary>
private float thoigiandoi55;
	/// <summary>
	/// Starts at -1 so that the very first Update sends a UDP message straight away.
	/// </summary>
	private float lasttimeudpsyn;
	void OnEnable()
	{
			// Resets the message 105 sent/received counters along with the UDP pacing.
			ShareNetWork.gui105 = ShareNetWork.nhan105 = 0;lasttimeudpsyn=-1f;
		ListAudio.numsound.Add ("10");
		ShareNetWork.player.numvaolai=0;
			ShareNetWork.player.iswaitvaolai=false;
			issansangrecon=false;
			ShareNetWork.newarc=null;ShareNetWork.newpos=null;
			ShareNetWork.reconnewarc=null;ShareNetWork.reconnewpos=null;
			ShareNetWork.sposx=null;ShareNetWork.sposy=null;
			ShareNetWork.singame=null;
			ShareNetWork.steptournament=0;
		ShareNetWork.isshowdialogpublic=false;
		ShareNetWork.guigoitin5roi=false;
		ShareNetWork.startgamenum=-1;
		ListAudio.volumebackground=0.1f;ishienthiketthuctran=false;

		// Clears every local flag so that a re-enabled screen starts a fresh reconnect attempt.
		isvaolaidi=false;isvaoscenetournamentdi=false;iscommitreconnect=false;isplayreconnectvirtualuser=false;ShareNetWork.virtualuser=false;
		last_timereconnect17=0;
		// Starts the 36-second fallback timer at the moment the screen opens.
		thoigiandoi55=Time.time;
		Messenger.resetvalue();
		// The coroutine is started by name, so the string must stay equal to the CallRe method
		// name.
		StartCoroutine("CallRe");
	}
	void OnDisable()
	{
		PublicControl.iscallreconnectmenu=true;
	}
	void  Update ()
	{
			// Pacing branch: it runs when no send has happened yet or when more than 2 s have
			// passed since the last one. For example, after a send at t=10.0 the frames up to
			// t=12.0 go on to the logic below, and the first frame after 12.0 sends again. It
			// returns even when there is no session, so the rest of Update never runs on a pacing
			// frame.
			if(lasttimeudpsyn<0f || (Time.time-lasttimeudpsyn)>2f)
			{
				if( ShareNetWork.session != null  && ShareNetWork.player!=null )
				{
					lasttimeudpsyn=Time.time;
					ShareNetWork.gui105++;
					Message m=new Message((byte)105);
					myIO.writeInt(ShareNetWork.player.userid,m);
			myIO.writeByte(1,m);
				 	ShareNetWork.session.sendMessageUDP(m,0);
				}
				return;
			}
			// The flag stays set while either link is still down, so the login is retried on later
			// frames until both links are up.
			if(issansangrecon)
			{
				if((!ShareNetWork.disconnect)&&(!ShareNetWork.disconnectudp))
				{
					issansangrecon=false;
					LoginReconnect();
					return;
				}
			}

			
			// Fallback used when no waiting state has started: after 36 s without progress it
			// swaps the spinner for the retry dialog.
			if(thoigiandoi55>0f && (Time.time-thoigiandoi55)>36f)
			{
				thoigiandoi55=-1f;
				animXoaybong8.SetActive(false);
				DialogRecon30s.SetActive(true);
			}
			// The branches below form one else-if chain checked in this order, so at most one of
			// them acts per frame.
			if (isplayreconnectvirtualuser)
			{
				isplayreconnectvirtualuser=false;
				ShareNetWork.isLogin=true;
				OfflineBrimeZaLoadingControl.vaoscene=true;
				OfflineBrimeZaLoadingControl.vaosceneluon=true;
				Application.LoadLevel("GamePlayBrimeZaComputerScene");

			}
			else
			if (ShareNetWork.player!=null && ShareNetWork.player.iswaitvaolai && !isvaolaidi && !iscommitreconnect)
			{
					// The first waiting frame starts the 30 s timer and cancels the 36 s fallback,
					// so both dialogs cannot fire.
					if(last_timereconnect17==0)
					{
						thoigiandoi55=-1f;
						last_timereconnect17=Time.time;
					}
					// The dialog comes back every 30 s while waiting, because the timer restarts
					// each time it fires.
					if((Time.time-last_timereconnect17)>30f)
					{
						thoigiandoi55=-1f;
						last_timereconnect17=Time.time;
						animXoaybong8.SetActive(false);
						DialogRecon30s.SetActive(true);
					}
					// The callbacks set numvaolai to 17 or 19. Any non-zero value, together with
					// ssl equal to the player's own nick, loads the game scene, and isvaolaidi
					// stops a second load.
					if(ShareNetWork.player.numvaolai!=0)
					{
						if(ShareNetWork.ssl!=null&&ShareNetWork.ssl.Equals(ShareNetWork.player.nick))
						{
							isvaolaidi=true;
							ShareNetWork.isLogin=true;
							LoadingControl.vaoscene=true;
							LoadingControl.vaosceneluon=true;
							ShareNetWork.timevaogameplay=Time.time;
							Application.LoadLevel("GamePlayScene");
						}

					}
				
			}
			else
			if (ShareNetWork.player!=null && ShareNetWork.vaoscenetournament && !isvaoscenetournamentdi)
			{
					isvaoscenetournamentdi=true;
					ShareNetWork.steptournament=1;
					AutoFade.LoadLevel("Tournament",0.5f,0.2f,Color.clear);
			}else
		   	if(iscommitreconnect)
			{
				ShareNetWork.isLogin=true;
				iscommitreconnect=false;
				if(ishienthiketthuctran)
				{
					ishienthiketthuctran=false;
					PublicControl.tvmessage=VN.trandaucuabandaketthuc;
					PublicControl.iscallmessage=true;
				}
				FrameReconnect.SetActive(false);
				FrameReconnect.SetActive(false);
				FrameMenu.SetActive(true);
				ScrollMenu.SetActive(true);Bottom.SetActive(true);sFrofile.SetActive(true);TopTotalMoney.SetActive(true);

			}
	}
		/// <summary>
		/// Gives up on the reconnect. It clears the saved tournament and table both in memory and
		/// in persisted prefs, so any later LoginReconnect sends -1 for both. It then shows the
		/// menu if already logged in, otherwise the login frame.
		/// </summary>
		public void CallNoRecon30s()
		{
		DialogRecon30s.SetActive(false);
			animXoaybong8.SetActive(true);

		ShareNetWork.player.tableidpref=-1;
		ShareNetWork.player.touridpref=-1;
		ShareNetWork.player.idtournamentpref=-1;
		ShareNetWork.player.simplepref=false;

		ShareNative.SaveInformationToPref(-1,-1,-1,false);
				if(ShareNetWork.isLogin)
				{
					FrameReconnect.SetActive(false);
					FrameMenu.SetActive(true);
					ScrollMenu.SetActive(true);Bottom.SetActive(true);sFrofile.SetActive(true);TopTotalMoney.SetActive(true);
				}else
				{
					FrameLogin.SetActive(true);
					FrameReconnect.SetActive(false);
				}



		}
	/// <summary>
	/// Retries from scratch. It drops the TCP link with setnullTCP, stops the waiting state, resets
	/// the same flags and shared state that OnEnable does, restarts the 36 s timer and runs CallRe
	/// again. lasttimeudpsyn is not reset, so UDP pacing carries on on its own schedule.
	/// </summary>
	public void CallYesRecon30s()
	{
					DialogRecon30s.SetActive(false);
					animXoaybong8.SetActive (true);
					ShareNetWork.session.setnullTCP();
					ShareNetWork.player.iswaitvaolai=false;


					issansangrecon=false;
					ShareNetWork.newarc=null;ShareNetWork.newpos=null;
					ShareNetWork.reconnewarc=null;ShareNetWork.reconnewpos=null;
					ShareNetWork.sposx=null;ShareNetWork.sposy=null;
					ShareNetWork.singame=null;
					ShareNetWork.isshowdialogpublic=false;
					ishienthiketthuctran=false;
		
					isvaolaidi=false;iscommitreconnect=false;isplayreconnectvirtualuser=false;ShareNetWork.virtualuser=false;
					last_timereconnect17=0;
					thoigiandoi55=Time.time;
					StartCoroutine("CallRe");

	}
	/// <summary>
	/// Up to four attempts. Each one calls checkconnect, waits 3 s, then reads both disconnect
	/// flags, and the first attempt that sees both links up sets issansangrecon and skips the rest.
	/// Worst case this takes about 12 s.
	/// </summary>
	IEnumerator CallRe()
		{
		bool isend=false;
			checkconnect ();
			yield return new WaitForSeconds(3f);
		isend= ShareNetWork.disconnect  || ShareNetWork.disconnectudp;
		if(isend==false)
		{
			issansangrecon=true;
		}else
		{
			myDebug.mDebug(1,"1ShareNetWork.disconnect = "+ShareNetWork.disconnect+" : ShareNetWork.disconnectudp = "+ShareNetWork.disconnectudp);
			checkconnect ();
			yield return new WaitForSeconds(3f);isend= ShareNetWork.disconnect  || ShareNetWork.disconnectudp;
			if(isend==false)
			{
				issansangrecon=true;
			}else
			{
				myDebug.mDebug(1,"2ShareNetWork.disconnect = "+ShareNetWork.disconnect+" : ShareNetWork.disconnectudp = "+ShareNetWork.disconnectudp);
				checkconnect ();
				yield return new WaitForSeconds(3f);	isend= ShareNetWork.disconnect  || ShareNetWork.disconnectudp;
				if(isend==false)
				{
					issansangrecon=true;
				}else
				{
					myDebug.mDebug(1,"3ShareNetWork.disconnect = "+ShareNetWork.disconnect+" : ShareNetWork.disconnectudp = "+ShareNetWork.disconnectudp);
					checkconnect ();
					yield return new WaitForSeconds(3f);	isend= ShareNetWork.disconnect  || ShareNetWork.disconnectudp;
					if(isend==false)
					{
						issansangrecon=true;
					}
				}
			}
		}
		// Runs after the attempts whatever their outcome. Only the TCP flag is checked here, so a
		// link that is down only on UDP does not send the player back to login.
		if(ShareNetWork.disconnect&&ShareNetWork.player!=null)
		{
				PublicControl.tvmessage=VN.khongtheketnoilai;
				PublicControl.iscallmessage=true;
					FrameReconnect.SetActive(false);
					FrameLogin.SetActive(true);
		}
		}

	private void checkconnect()
	{

			// Calls connectServer only when the TCP link is marked down and
			// ShareNetWork.IsConnected reports true.
			if( ShareNetWork.disconnect  && ShareNetWork.IsConnected () )
			{
				if (ShareNetWork.connectServer ())
					myDebug.mDebug (1, " Goi vao day ");

			}
	}

	/// <summary>
	/// Builds message 58 in this order: nick, userid, language code, ilogin, name, a zero byte,
	/// then four ints (tourid, tableid, simple as 1 or 0, idtournament).
	/// </summary>
	void LoginReconnect()
	{
			Message m=new Message((byte)58);
			myIO.writeString(ShareNetWork.player.nick,m);
			myIO.writeInt(ShareNetWork.player.userid,m);
			myIO.writeString("ENG",m);			//langid
			myIO.writeInt(ShareNetWork.player.ilogin,m);
			myIO.writeString(ShareNetWork.player.name,m);
			// In-memory values win when both the tour id and the table id are non-negative; for
			// example, tour 3 and table 7 send 3, 7 and so on. Otherwise the four values are read
			// from persisted prefs, which may hold -1 after CallNoRecon30s.
			if(ShareNetWork.player.touridpref>=0 && ShareNetWork.player.tableidpref>=0)
			{
				ishienthiketthuctran=true;
			myIO.writeByte(0,m);//reconnect

				myIO.writeInt(ShareNetWork.player.touridpref,m);
				myIO.writeInt(ShareNetWork.player.tableidpref,m);
				myIO.writeInt(ShareNetWork.player.simplepref?1:0,m);
				myIO.writeInt(ShareNetWork.player.idtournamentpref,m);
			}else
			{
				if(ShareNative.LoadTableidFromPref()>=0)
				{
					ishienthiketthuctran=true;
				}
				myIO.writeByte(0,m);//reconnect

				myIO.writeInt(ShareNative.LoadTouridFromPref(),m);
				myIO.writeInt(ShareNative.LoadTableidFromPref(),m);
				myIO.writeInt(ShareNative.LoadSimpleFromPref(),m);
				myIO.writeInt(ShareNative.LoadIdTournamentFromPref(),m);
			}

			// The listeners are registered before the send so that the server's reply is routed to
			// this object's callbacks.
			ShareNetWork.session.itsMessenger.setDisVaoLaiListener(this);
			ShareNetWork.session.itsMessenger.setReConnectStartGameListener(this);
			ShareNetWork.session.itsMessenger.setReConnectStartGameCase4Listener(this);
			ShareNetWork.session.itsMessenger.setReConnectStartGameCase2Listener(this);
			ShareNetWork.session.sendMessageTCP(m);
	}

	/// <summary>
	/// Empty: this reply needs no handling on the reconnect screen.
	/// </summary>
	public virtual void  donevaolai()
	{
	}

	/// <summary>
	/// Builds the table only when player.tourId is non-negative. The virtual-user flags are set
	/// whatever its value, so Update loads the computer game scene on its next branch pass.
	/// </summary>
	public virtual void  playwithuservirtual(int tourid,int tableid,long money,bool simple,int userid1,string nick1,string name1,long xp1,int login1,int idstick1,
		int userid2,string nick2,string name2,long xp2,int login2,int idstick2)
	{
		if(ShareNetWork.player.tourId >= 0)
		{
			ShareNetWork.temptable=new  Table();
			ShareNetWork.temptable.money=money;

			ShareNetWork.temptable.tableId=tableid;
			ShareNetWork.temptable.tourid=tourid;
			ShareNetWork.temptable.simple = simple;
			ShareNetWork.player.table = ShareNetWork.temptable;
			ShareNetWork.player.table.money=money;

			ShareNetWork.tempplayer1=new Player(userid1,nick1,name1,xp1,login1,idstick1);
			ShareNetWork.tempplayer2=new Player(userid2,nick2,name2,xp2,login2,idstick2);

			ShareNetWork.player.table.Listlayer.Add(ShareNetWork.tempplayer1);
			ShareNetWork.player.table.Listlayer.Add(ShareNetWork.tempplayer2);

			// The entry whose nick matches the player's own becomes you and the other becomes
			// sale. If neither nick matches, both go to sale and the last one added wins.
			for(int i=0;i<ShareNetWork.player.table.Listlayer.Count;i++)
			{
				if(ShareNetWork.player.table.Listlayer[i].nick.Equals(ShareNetWork.player.nick))
				{
					ShareNetWork.player.table.you = ShareNetWork.player.table.Listlayer[i];
				}
				else{
					ShareNetWork.player.table.sale = ShareNetWork.player.table.Listlayer[i];
				}
			}
		}	

		ShareNetWork.virtualuser = true;
		isplayreconnectvirtualuser=true;
	}

	/// <summary>
	/// Marks the reconnect as finished without a game to resume, and Update then restores the menu.
	/// </summary>
	public virtual void  exceptionvaolai()
	{
			iscommitreconnect=true;
	}

	/// <summary>
	/// Handles a saved match taken right after a shot. It stores the shot and cue values and the
	/// ball positions and arcs in ShareNetWork, and sets numvaolai to 19.
	/// </summary>
	public virtual void  donereconnectstartgamecase2(string sml, string ssl, string ml, string sl, string tc, bool sishootable, bool sisnewshot, int hostplayerin
			, float sxtimeline, bool hasshoted, bool spenalty, int sfirstmove

			, bool spenaltyadv, int sfirstmoveadv

			, int tourid, int tableid, long money, bool simple, int userid1, string nick1, string name1, long xp1, int login1, int idstick1,
			int userid2, string nick2, string name2, long xp2, int login2, int idstick2,
			int isaftershot, double dx, double dy, double dz, double hitx, double hity, double power, double cuex,
			double cuey, int[] newpos, double[] newarc)
		{
			
			// A reply whose ssl is not the player's own nick is dropped, and Messenger.isrecv17 is
			// cleared.
			if(!ssl.Equals(ShareNetWork.player.nick)){
				Messenger.isrecv17=false;
				return;
			}
			
			// Clears three Messenger receive flags before the saved state is copied in.
			bool vf=false;
			Messenger.isrecvforshootball = vf;
			Messenger.isrecvforcallhole = vf;
			Messenger.isrecvforxinthua = vf;
			
			ShareNetWork.sml = sml;
			ShareNetWork.sl = sl;
			ShareNetWork.ml = ml;
			ShareNetWork.tc = tc;
			ShareNetWork.sishootable = sishootable;
			ShareNetWork.sisnewshot = sisnewshot;
			
			ShareNetWork.sxtimeline = sxtimeline;
			ShareNetWork.hostplayerin = hostplayerin;
			
			ShareNetWork.hasshoted = hasshoted;
			ShareNetWork.spenalty = spenalty;
			ShareNetWork.sfirstmove = sfirstmove;
			
			ShareNetWork.sfirstmoveadv = sfirstmoveadv;
			ShareNetWork.spenaltyadv = spenaltyadv;
			ShareNetWork.temptable=new Table();
			ShareNetWork.temptable.money=money;
			
			ShareNetWork.temptable.tableId=tableid;
			ShareNetWork.temptable.tourid=tourid;
			ShareNetWork.temptable.simple=simple;
			ShareNetWork.player.table=ShareNetWork.temptable;
			ShareNetWork.player.table.money=money;
			
			ShareNetWork.tempplayer1=new Player(userid1,nick1,name1,xp1,login1,idstick1);
			ShareNetWork.tempplayer2=new Player(userid2,nick2,name2,xp2,login2,idstick2);
			ShareNetWork.player.table.Listlayer.Add(ShareNetWork.tempplayer1);
			ShareNetWork.player.table.Listlayer.Add(ShareNetWork.tempplayer2);
			for(int i=0;i<ShareNetWork.player.table.Listlayer.Count;i++)
			{
				if(ShareNetWork.player.table.Listlayer[i].nick.Equals(ShareNetWork.player.nick))
				{
					ShareNetWork.player.table.you=ShareNetWork.player.table.Listlayer[i];
				}
				else{
					ShareNetWork.player.table.sale=ShareNetWork.player.table.Listlayer[i];
				}
			}
			ShareNetWork.isaftershot = isaftershot;  
			
			ShareNetWork.dx = dx;  
			ShareNetWork.dy = dy;  
			ShareNetWork.dz = dz;  
			ShareNetWork.hitx = hitx;  
			ShareNetWork.hity = hity;  
			
			ShareNetWork.power = power;  
			ShareNetWork.cuex = cuex;  
			ShareNetWork.cuey = cuey;  
			// Stored in the recon fields, which OnEnable and CallYesRecon30s set back to null.
			ShareNetWork.reconnewpos = newpos;  
			ShareNetWork.reconnewarc = newarc;  
			
			ShareNetWork.ssl = ssl;  
			
			// Any non-zero value lets Update load the game scene; this path uses 19.
			ShareNetWork.player.numvaolai=19;
			
			
		}

/// <summary>
/// Receives the case-4 state but stores none of it and leaves numvaolai unchanged, so this reply
/// does not by itself trigger a scene load.
/// </summary>
public virtual void  donereconnectstartgamecase4(string sml, string ssl, string ml, string sl, string tc, bool sishootable
	, bool sisnewshot, int hostplayerin, float sxtimeline, float[] sposx, float[] sposy, int[] singame, bool[] 
	ssmallball, bool[] sbigball, bool spenalty, int sfirstmove, bool spenaltyadv, int sfirstmoveadv, int snbih,
	int[] slocalbih, bool sselectballforfirstplayer, bool sselectballforsecondplayer, bool sendgameplayer1, bool sendgameplayer2,
	bool sisselectball, int slocalballfirsttouch, bool localnewballinhole, bool localball0inhole, bool localball8inhole, int localnumberballinwall, 
	bool localsmallballinwall, bool localbigballinwall, int tourid, int tableid, long money, bool simple, int userid1, string nick1,
	string name1, long xp1, int login1,  int userid2, string nick2, string name2, long xp2, int login2)
	{

}
/// <summary>
/// Handles a full table snapshot, including ball positions, pocketed balls, penalties and hole
/// selection, plus the last shot. It applies the same nick check and table building as case 2, and
/// sets numvaolai to 17.
/// </summary>
public virtual void  donereconnectstartgame(string sml, string ssl, string ml, string sl, string tc, bool sishootable
			, bool sisnewshot, int hostplayerin, float sxtimeline, double[] sposx, double[] sposy, int[] singame, bool[] 
			ssmallball, bool[] sbigball, bool spenalty, int sfirstmove
			, bool spenaltyadv, int sfirstmoveadv, int snbih
			, int[] slocalbih, bool sselectballforfirstplayer, bool sselectballforsecondplayer, bool sendgameplayer1, bool sendgameplayer2
			, bool sisselectball, int slocalballfirsttouch, bool localnewballinhole, bool localball0inhole, bool localball8inhole, int localnumberballinwall
			, bool localsmallballinwall, bool localbigballinwall, bool localselectholehasball, bool localselectholehasbigball, bool localselectholehassmallball
			, int tourid, int tableid, long money, bool simple, int userid1, string nick1, string name1, long xp1, int login1, int idstick1,
			int userid2, string nick2, string name2, long xp2, int login2, int idstick2
			, int isaftershot, double dx, double dy
			, double dz, double hitx, double hity, double power, double cuex, double cuey
			, int hshr, bool ishr)
		{
			
			if(!ssl.Equals(ShareNetWork.player.nick)){
				Messenger.isrecv17=false;
				return;
			}
			
			bool vf=false;
			Messenger.isrecvforshootball = vf;
			Messenger.isrecvforcallhole = vf;
			Messenger.isrecvforxinthua = vf;
			
			ShareNetWork.sml = sml;
			ShareNetWork.sl = sl;
			ShareNetWork.ml = ml;
			ShareNetWork.tc = tc;
			ShareNetWork.sishootable = sishootable;
			ShareNetWork.sisnewshot = sisnewshot;
			
			ShareNetWork.sxtimeline = sxtimeline;
			ShareNetWork.hostplayerin = hostplayerin;
			
			ShareNetWork.sposx = sposx;
			ShareNetWork.sposy = sposy;
			ShareNetWork.singame = singame;
			ShareNetWork.ssmallball = ssmallball;
			ShareNetWork.sbigball = sbigball;
			ShareNetWork.spenalty = spenalty;
			ShareNetWork.sfirstmove = sfirstmove;
			ShareNetWork.sfirstmoveadv = sfirstmoveadv;
			ShareNetWork.spenaltyadv = spenaltyadv;
			ShareNetWork.snbih = snbih;
			ShareNetWork.slocalbih = slocalbih;
			ShareNetWork.sselectballforfirstplayer = sselectballforfirstplayer;
			ShareNetWork.sselectballforsecondplayer = sselectballforsecondplayer;
			ShareNetWork.sendgameplayer1 = sendgameplayer1;
			ShareNetWork.sendgameplayer2 = sendgameplayer2;
			ShareNetWork.sisselectball = sisselectball;
			ShareNetWork.slocalballfirsttouch = slocalballfirsttouch;
			ShareNetWork.localnewballinhole = localnewballinhole;
			ShareNetWork.localball0inhole = localball0inhole;
			ShareNetWork.localball8inhole = localball8inhole;
			ShareNetWork.localnumberballinwall = localnumberballinwall;
			ShareNetWork.localsmallballinwall = localsmallballinwall;
			ShareNetWork.localbigballinwall = localbigballinwall;
			ShareNetWork.localselectholehasball = localselectholehasball;
			ShareNetWork.localselectholehasbigball = localselectholehasbigball;
			ShareNetWork.localselectholehassmallball = localselectholehassmallball;
			ShareNetWork.temptable=new Table();
			ShareNetWork.temptable.money=money;
			
			ShareNetWork.temptable.tableId=tableid;
			ShareNetWork.temptable.tourid=tourid;
			ShareNetWork.temptable.simple=simple;
			ShareNetWork.player.table=ShareNetWork.temptable;
			ShareNetWork.player.table.money=money;
			
			ShareNetWork.tempplayer1=new Player(userid1,nick1,name1,xp1,login1,idstick1);
			ShareNetWork.tempplayer2=new Player(userid2,nick2,name2,xp2,login2,idstick2);
			ShareNetWork.player.table.Listlayer.Add(ShareNetWork.tempplayer1);
			ShareNetWork.player.table.Listlayer.Add(ShareNetWork.tempplayer2);
			for(int i=0;i<ShareNetWork.player.table.Listlayer.Count;i++)
			{
				if(ShareNetWork.player.table.Listlayer[i].nick.Equals(ShareNetWork.player.nick))
				{
					ShareNetWork.player.table.you=ShareNetWork.player.table.Listlayer[i];
				}
				else{
					ShareNetWork.player.table.sale=ShareNetWork.player.table.Listlayer[i];
				}
			}
			ShareNetWork.isaftershot = isaftershot;  
			
			ShareNetWork.dx = dx;  
			ShareNetWork.dy = dy;  
			ShareNetWork.dz = dz;  
			ShareNetWork.hitx = hitx;  
			ShareNetWork.hity = hity;  
			
			ShareNetWork.power = power;  
			ShareNetWork.cuex = cuex;  
			ShareNetWork.cuey = cuey;  
			
			// hshr and ishr go into hasselectholerecv and isselectholerecv, used for the
			// hole-selection state.
			ShareNetWork.hasselectholerecv = hshr;  
			ShareNetWork.isselectholerecv = ishr;  
			ShareNetWork.ssl = ssl;  
			ShareNetWork.player.numvaolai=17;
			
			
		}

	/// <summary>
	/// A manual retry that calls connectServer directly. On success it hides the dialog and sends
	/// LoginReconnect at once, without waiting for the UDP link. On failure the dialog stays open.
	/// </summary>
	public void CallYesReconnect()
	{
		if (ShareNetWork.connectServer())
		{
			PublicControl.tvmessage=VN.ketnoithanhcong;
			PublicControl.iscallmessage=true;

			sFrameDialogReconnect.SetActive(false);
			
			LoginReconnect ();

		}
		else
		{
			PublicControl.tvmessage=VN.ketnoithatbai;
			PublicControl.iscallmessage=true;
		}
	}

	/// <summary>
	/// Leaves the reconnect screen for the login frame without clearing any saved table data.
	/// </summary>
	public void CallNoReConnect()
	{
		sFrameDialogReconnect.SetActive(false);
		FrameLogin.SetActive(true);
		FrameReconnect.SetActive(false);
	}

}
