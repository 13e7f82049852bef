/*
 * A shared on-screen controller that turns network callbacks into UI actions. The messenger calls
 * donemoidau, donemoidautattay, donemoidautour, donedau and exceptiondau, and these only record
 * data and raise private flags. Update then acts on them on a later frame. Apart from the
 * maintenance check, each frame handles at most one branch of a long else-if chain: money refresh,
 * done match, listener registration, exception text, queued message, the three invites, invite
 * cooldowns, then disconnect. istatusmoi allows only one invite at a time, and it is cleared when
 * the user answers or the invite's coroutine ends. Invite frames slide between on and off pivot
 * objects through iTween coroutines that are started and stopped by name.
 */
using UnityEngine;
using System.Collections;
using UnityPluginForWindowsPhone;

public class PublicControl : MonoBehaviour,moidauListener, moidautattayListener, moidautourListener
{
	public GameObject FrameMenu;
	public GameObject ScrollMenu;
	public GameObject FrameSimple;
	public GameObject ScrollSimple;
	public GameObject FrameWorld;
	public GameObject ScrollWorld;
	public GameObject LogoPublic;
	public GameObject PublicBottom;
	public GameObject TotalMoney;
	public GameObject FrameGameOver;
	public GameObject FrameLuckyBox;
	public GameObject FrameGameOverTatTay;
	public GameObject FrameDialogDisconnect;
	public GameObject FrameDialogReconnect;
	public GameObject FrameDialogSimpleTour;
	public GameObject FrameDialogQuitGame;
	public GameObject FrameReconnect;
	public GameObject sBgReconnect;
	public GameObject PanelInvite;
	public GameObject PanelBaotri;
	public GameObject tvminbaotri;
	public GameObject FrameLoadding;

	//message
	public GameObject sFrameMessage;
	public GameObject stvMessage;
	/// <summary>
	/// Other code can raise this together with tvmessage; Update then shows tvmessage in the
	/// sliding message frame once and clears the flag.
	/// </summary>
	public static bool iscallmessage;
	public GameObject sPivotOnMessage;
	public GameObject sPivotOffMessage;
	public static string tvmessage;
	//end

	public GameObject tvMoney;

	//invite tour
	public GameObject sFrameMoiDauTour;
	public GameObject tvcointour;
	public GameObject sicontour;
	
	//other
	public GameObject sFrameMoiDau;
	public GameObject sFrameMoiDauTatTay;
	public GameObject cshowinvitetattay;
	public GameObject tvnamemoidau;
	public GameObject tvchipmoidau;
	public GameObject spivotonmoidau;
	public GameObject spivotoffmoidau;
	public GameObject spivotonmoidautattay;
	public GameObject spivotoffmoidautaytay;

	/// <summary>
	/// Allows the disconnect branch of Update to rebuild the screen for reconnecting just once,
	/// since that branch clears it.
	/// </summary>
	public static bool iscallreconnectmenu;
	/// <summary>
	/// Static guard so the maintenance countdown starts once, even though ShareNetWork.baotri stays
	/// 1 on every later frame.
	/// </summary>
	public static bool isbaotri;

	/// <summary>
	/// Read from PlayerPrefs with default 1, so tattay invites are on unless the user ticked the
	/// box in CallCheckBoxTatTay, which stores 0.
	/// </summary>
	private int checkinvitetattay;

	/// <summary>
	/// 0 means no invite is pending, 1 a match invite, 2 a tattay invite, 3 a tournament invite;
	/// each invite callback accepts data only while this is 0.
	/// </summary>
	private int istatusmoi;

	private string nickmoidau;
	private string namemoidau;
	private int touridmoidau;
	private int tournamentid;
	private bool isconguoimoidau;
	/// <summary>
	/// Cooldown flag: false from when a match invite is accepted until Update sees 30 seconds
	/// passed since it was shown; the two other iscomplete flags work the same way.
	/// </summary>
	private bool iscompletemoidau;
	private float last_timemoidau;
	private bool isdonedau;

	private float last_timemoidautattay;
	private bool isconguoimoidautattay;
	private bool iscompletemoidautattay;
	
	//exception
	private bool isexceptionmoidau;
	private string messexceptionmoidau;

	// invite tournament
	private float last_timemoidautour;
	private long moneytournament;
	private bool isconguoimoidautour;
	private bool iscompletemoidautour;

	/// <summary>
	/// iscomplete flags start true, so the first invite of each kind is accepted at once;
	/// tournamentid -1 leaves the tour icon unchanged until a real id arrives.
	/// </summary>
	void Start ()
	{
		iscallmessage = false;
		isconguoimoidautour = false;
		iscompletemoidautour = true;
		isconguoimoidau = false;
		isexceptionmoidau = false;
		istatusmoi = 0;
		tournamentid = -1;
		checkinvitetattay = PlayerPrefs.GetInt("checkinvitetattay", 1);
		iscompletemoidau = true;
		iscompletemoidautattay = true;
		iscallreconnectmenu = true;
		isbaotri = false;
		isdonedau = false;
	}

	/// <summary>
	/// In Unity, OnEnable runs before Start on first activation and again on each re-enable, so
	/// invite frames left on screen are sent back to their off pivots.
	/// </summary>
	void OnEnable()
	{
		CallCloseInvite();
		CallCloseInviteTatTay();
	}

	/// <summary>
	/// Slides the message frame in over one second, keeps it 5 seconds, then slides it out; callers
	/// stop it by name first so a new message restarts the 5-second wait.
	/// </summary>
	IEnumerator CallMessage()
	{
		iTween.MoveTo(sFrameMessage, new Vector3(sPivotOnMessage.transform.position.x,sPivotOnMessage.transform.position.y,sPivotOnMessage.transform.position.z),1);
		yield return new WaitForSeconds(5);
		iTween.MoveTo(sFrameMessage, new Vector3(sPivotOffMessage.transform.position.x,sPivotOffMessage.transform.position.y,sPivotOffMessage.transform.position.z),1);
	}

	/// <summary>
	/// The invite stays up 15 seconds, slides out, and one second later istatusmoi returns to 0 so
	/// the next invite can be accepted.
	/// </summary>
	IEnumerator CallInvite()
	{
		ListAudio.numsound.Add("16");
		iTween.MoveTo (sFrameMoiDau, new Vector3(spivotonmoidau.transform.position.x,spivotonmoidau.transform.position.y,spivotonmoidau.transform.position.z), 1f);
		yield return new WaitForSeconds (15f);
		iTween.MoveTo (sFrameMoiDau, new Vector3(spivotoffmoidau.transform.position.x,spivotoffmoidau.transform.position.y,spivotoffmoidau.transform.position.z), 1f);
		yield return new WaitForSeconds (1f);
		istatusmoi = 0;
	}

	/// <summary>
	/// Fills the amount and icon before sliding in; it reuses the tattay pivots, so it shares on
	/// and off positions with the tattay frame.
	/// </summary>
	IEnumerator CallInviteTour()
	{
		ListAudio.numsound.Add("16");
		tvcointour.GetComponent<UILabel>().text = string.Empty+moneytournament;
		seticontour(tournamentid);
		iTween.MoveTo (sFrameMoiDauTour, new Vector3(spivotonmoidautattay.transform.position.x,spivotonmoidautattay.transform.position.y,spivotonmoidautattay.transform.position.z), 1f);
		yield return new WaitForSeconds (15f);
		iTween.MoveTo (sFrameMoiDauTour, new Vector3(spivotoffmoidautaytay.transform.position.x,spivotoffmoidautaytay.transform.position.y,spivotoffmoidautaytay.transform.position.z), 1f);
		yield return new WaitForSeconds (1f);
		istatusmoi = 0;
	}

	/// <summary>
	/// Ids 0 to 7 each pick a sprite; any other id, such as the -1 set in Start, leaves the current
	/// sprite.
	/// </summary>
	void seticontour(int i)
	{
		if(i == 0)
		{
			sicontour.GetComponent<UISprite>().spriteName = "thanhtich_vietnam";
		}else if(i == 1)
		{
			sicontour.GetComponent<UISprite>().spriteName = "thanhtich_shanghai";
		}else if(i == 2)
		{
			sicontour.GetComponent<UISprite>().spriteName = "thanhtich_china";
		}else if(i == 3)
		{
			sicontour.GetComponent<UISprite>().spriteName = "thanhtich_india";
		}else if(i == 4)
		{
			sicontour.GetComponent<UISprite>().spriteName = "thanhtich_german";
		}else if(i == 5)
		{
			sicontour.GetComponent<UISprite>().spriteName = "thanhtich_america";
		}else if(i == 6)
		{
			sicontour.GetComponent<UISprite>().spriteName = "thanhtich_welsh";
		}else if(i == 7)
		{
			sicontour.GetComponent<UISprite>().spriteName = "thanhtich_world";
		}
	}

	IEnumerator CallInviteTatTay()
	{
		ListAudio.numsound.Add("16");
		iTween.MoveTo (sFrameMoiDauTatTay, new Vector3(spivotonmoidautattay.transform.position.x,spivotonmoidautattay.transform.position.y,spivotonmoidautattay.transform.position.z), 1f);
		yield return new WaitForSeconds (15f);
		iTween.MoveTo (sFrameMoiDauTatTay, new Vector3(spivotoffmoidautaytay.transform.position.x,spivotoffmoidautaytay.transform.position.y,spivotoffmoidautaytay.transform.position.z), 1f);
		yield return new WaitForSeconds (1f);
		istatusmoi = 0;
	}

	/// <summary>
	/// Four warnings spaced 8, 8, 8 and 6 seconds apart give 30 seconds in total before the
	/// maintenance panel replaces the screen.
	/// </summary>
	IEnumerator CallBaotri()
	{
		stvMessage.GetComponent<UILabel>().text = VN.hethongsebaotritrong30s;
		StopCoroutine("CallMessage");
		StartCoroutine("CallMessage");
		yield return new WaitForSeconds (8f);
		stvMessage.GetComponent<UILabel>().text = VN.hethongsebaotritrong22s;
		StopCoroutine("CallMessage");
		StartCoroutine("CallMessage");
		yield return new WaitForSeconds (8f);
		stvMessage.GetComponent<UILabel>().text = VN.hethongsebaotritrong14s;
		StopCoroutine("CallMessage");
		StartCoroutine("CallMessage");
		yield return new WaitForSeconds (8f);
		stvMessage.GetComponent<UILabel>().text = VN.hethongsebaotritrong6s;
		StopCoroutine("CallMessage");
		StartCoroutine("CallMessage");
		yield return new WaitForSeconds (6f);
		callbaotrithoi();
	}

	/// <summary>
	/// Hides the frame of the current iApps screen and every shared dialog, then shows the
	/// maintenance panel with ShareNetWork.timebaotri followed by a minutes label.
	/// </summary>
	void callbaotrithoi()
	{
		if(ShareNetWork.iApps == 1)
		{
			FrameMenu.SetActive(false);
			ScrollMenu.SetActive(false);
		}else if(ShareNetWork.iApps == 2)
		{
			FrameSimple.SetActive(false);
			ScrollSimple.SetActive(false);
		}else if(ShareNetWork.iApps == 3)
		{
			FrameWorld.SetActive(false);
			ScrollWorld.SetActive(false);
		}else if(ShareNetWork.iApps == 10)
		{
			FrameGameOver.SetActive(false);
		}
		FrameGameOverTatTay.SetActive(false);
		FrameLuckyBox.SetActive(false);
		PublicBottom.SetActive(false);
		TotalMoney.SetActive(false);
		sBgReconnect.SetActive(false);
		FrameDialogDisconnect.SetActive(false);
		FrameDialogReconnect.SetActive(false);
		FrameDialogSimpleTour.SetActive(false);
		FrameDialogQuitGame.SetActive(false);
		tvminbaotri.GetComponent<UILabel>().text = ShareNetWork.timebaotri+" phút nữa";
		PanelBaotri.SetActive(true);
	}

	/// <summary>
	/// Only stops and hides the frame; callers that end the invite reset istatusmoi themselves.
	/// </summary>
	void CallCloseInvite()
	{
		StopCoroutine ("CallInvite");
		iTween.MoveTo (sFrameMoiDau, new Vector3(spivotoffmoidau.transform.position.x,spivotoffmoidau.transform.position.y,spivotoffmoidau.transform.position.z), 1f);
	}

	void CallCloseInviteTatTay()
	{
		StopCoroutine ("CallInviteTatTay");
		iTween.MoveTo (sFrameMoiDauTatTay, new Vector3(spivotoffmoidautaytay.transform.position.x,spivotoffmoidautaytay.transform.position.y,spivotoffmoidautaytay.transform.position.z), 1f);
	}

	void CallCloseInviteTour()
	{
		StopCoroutine ("CallInviteTour");
		iTween.MoveTo (sFrameMoiDauTour, new Vector3(spivotoffmoidautaytay.transform.position.x,spivotoffmoidautaytay.transform.position.y,spivotoffmoidautaytay.transform.position.z), 1f);
	}

	void Update()
	{
		// Maintenance announced away from the login frame (LoginControl shows it there): the
		// countdown, then the maintenance panel.
		if(ShareNetWork.baotri == 1 && !isbaotri && ShareNetWork.iApps != 0)
		{
			isbaotri = true;
			StartCoroutine("CallBaotri");
		}
		// A money refresh takes the whole frame, so any other pending work waits one frame.
		if(ShareNetWork.isvuacongtieninvite)
		{
			ShareNetWork.isvuacongtieninvite = false;
			tvMoney.GetComponent<UILabel>().text = string.Empty+ShareNetWork.player.moneys;
		}else
		{
			// After donedau, hides every screen frame and shared dialog and shows PanelInvite; the
			// invite frame is snapped off-screen directly rather than animated.
			if(isdonedau)
			{
				isdonedau = false;
				if(ShareNetWork.iApps == 1)
				{
					FrameMenu.SetActive(false);
					ScrollMenu.SetActive(false);
				}else if(ShareNetWork.iApps == 2)
				{
					FrameSimple.SetActive(false);
					ScrollSimple.SetActive(false);
				}else if(ShareNetWork.iApps == 3)
				{
					FrameWorld.SetActive(false);
					ScrollWorld.SetActive(false);
				}else if(ShareNetWork.iApps == 10)
				{
					FrameGameOver.SetActive(false);
				}
				FrameGameOverTatTay.SetActive(false);
				FrameLuckyBox.SetActive(false);
				PublicBottom.SetActive(false);
                TotalMoney.SetActive(false);
                sBgReconnect.SetActive(false);
				FrameDialogDisconnect.SetActive(false);
                FrameDialogReconnect.SetActive(false);
                FrameDialogSimpleTour.SetActive(false);
                FrameDialogQuitGame.SetActive(false);
				sFrameMoiDau.transform.position = spivotoffmoidau.transform.position;
				LogoPublic.SetActive(false);
				PanelInvite.SetActive(true);
			}else
			{
				// Registers this object with the messenger for all three invite callbacks once
				// ShareNetWork.iscothemoidau is raised, so invites cannot arrive before then.
				if(ShareNetWork.iscothemoidau)
				{
					ShareNetWork.iscothemoidau = false;
					ShareNetWork.isshowdialogpublic = false;
					ShareNetWork.session.itsMessenger.setMoiDauTatTayListener(this);
					ShareNetWork.session.itsMessenger.moidauListener(this);
					ShareNetWork.session.itsMessenger.setmoidautourListner(this);
				}else
				{
					if(isexceptionmoidau)
					{
						ShareNetWork.isshowdialogpublic = false;
						isexceptionmoidau = false;
						stvMessage.GetComponent<UILabel>().text = messexceptionmoidau;
						StopCoroutine("CallMessage");
						StartCoroutine("CallMessage");
					}else
					{
						if(iscallmessage)
						{
							iscallmessage = false;
							stvMessage.GetComponent<UILabel>().text = tvmessage;
							StopCoroutine("CallMessage");
							StartCoroutine("CallMessage");
						}else
						{
							// A match invite whose tourid is -1 is never shown. Its flag is cleared
							// and the invite is dropped, so later events still run.
							if(isconguoimoidau)
							{
								if(touridmoidau == -1)
								{
									isconguoimoidau = false;
									istatusmoi = 0;
									return;
								}
								isconguoimoidau = false;
								last_timemoidau = Time.time;
								tvnamemoidau.GetComponent<UILabel>().text = namemoidau;
								// The chip amount is derived from the tour id, not sent with the
								// invite: for example, tourid 2 gives 10000 through moneytour.
								tvchipmoidau.GetComponent<UILabel>().text = string.Empty+moneytour(touridmoidau);
								// The other two invite frames are closed first so only one invite
								// frame is on screen.
								CallCloseInviteTatTay();
								CallCloseInviteTour();
								StartCoroutine("CallInvite");
							}else
							{
								if(isconguoimoidautattay)
								{
									isconguoimoidautattay = false;
									last_timemoidautattay = Time.time;
									CallCloseInvite();
									CallCloseInviteTour();
									StartCoroutine("CallInviteTatTay");
								}else
								{
									if(isconguoimoidautour)
									{
										isconguoimoidautour = false;
										last_timemoidautour = Time.time;
										CallCloseInvite();
										CallCloseInviteTatTay();
										StartCoroutine("CallInviteTour");
									}else
									{
										// Cooldown release: an invite shown at Time.time 100
										// allows a new one of that kind only on a frame after 130.
										// Only one cooldown is released per frame.
										if(!iscompletemoidau && Time.time - last_timemoidau > 30)
										{
											iscompletemoidau = true;
										}else
										{
											if(!iscompletemoidautattay && Time.time - last_timemoidautattay > 30)
											{
												iscompletemoidautattay = true;
											}else
											{
												if(!iscompletemoidautour && Time.time - last_timemoidautour > 30)
												{
													iscompletemoidautour = true;
												}else
												{
													// Reconnect screen: only outside iApps 0, once until
													// iscallreconnectmenu is set true again, and not
													// while ShareNetWork.matchinvite is set. It also
													// clears ShareNetWork.isLogin.
													if(ShareNetWork.disconnect)
													{
														if(ShareNetWork.iApps != 0)
														{
															if(iscallreconnectmenu)
															{
																if(!ShareNetWork.matchinvite)
																{
																	if(ShareNetWork.iApps == 1)
																	{
																		FrameMenu.SetActive(false);
																		ScrollMenu.SetActive(false);
																	}else if(ShareNetWork.iApps == 2)
																	{
																		FrameSimple.SetActive(false);
																		ScrollSimple.SetActive(false);
																	}else if(ShareNetWork.iApps == 3)
																	{
																		FrameWorld.SetActive(false);
																		ScrollWorld.SetActive(false);
																	}
																	FrameLoadding.SetActive(false);
																	FrameGameOver.SetActive(false);
																	FrameGameOverTatTay.SetActive(false);
																	FrameLuckyBox.SetActive(false);
																	PublicBottom.SetActive(false);
																	TotalMoney.SetActive(false);
																	LogoPublic.SetActive(true);
																	FrameReconnect.SetActive(true);
																	sBgReconnect.SetActive(false);
																	FrameDialogDisconnect.SetActive(false);
																	FrameDialogReconnect.SetActive(false);
																	FrameDialogSimpleTour.SetActive(false);
																	FrameDialogQuitGame.SetActive(false);
																	PanelInvite.SetActive(false);
																	ShareNetWork.isLogin = false;
																	iscallreconnectmenu = false;
																}
															}
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Ids 0 to 6 map to fixed amounts; every other id, including 7 and negative ids, falls through
	/// to 2000000.
	/// </summary>
	long moneytour(int tourid)
	{
		if(tourid == 0)
		{
			return 500;
		}else if(tourid == 1)
		{
			return 2500;
		}else if(tourid == 2)
		{
			return 10000;
		}else if(tourid == 3)
		{
			return 50000;
		}else if(tourid == 4)
		{
			return 250000;
		}else if(tourid == 5)
		{
			return 500000;
		}else if(tourid == 6)
		{
			return 1000000;
		}
		return 2000000;
	}

	public void CallAcceptBaoTri()
	{
		Application.Quit();
	}

	public void CallInfo()
	{
		ListAudio.numsound.Add("3");
		AutoFade.LoadLevel ("Info", 0.5f, 0.2f, Color.clear);
	}

	/// <summary>
	/// ShareNetWork.isshowdialogpublic blocks a second tap from loading another scene; iCallShop
	/// tells the Shop scene which tab to open, with 0 here, 1 for gold and 2 for diamonds.
	/// </summary>
	public void CallShop()
	{
		ListAudio.numsound.Add("3");
		if(ShareNetWork.isshowdialogpublic)
		{
			return;
		}
		ShareNetWork.isshowdialogpublic = true;
		ShareNetWork.iCallShop = 0;
		AutoFade.LoadLevel ("Shop", 0.5f, 0.2f, Color.clear);
	}

	/// <summary>
	/// The scene loads only when no gold or diamond purchase is open, the tattay game-over is not
	/// showing, and iGameOver is not 5.
	/// </summary>
	public void CallMuaGold()
	{
		ListAudio.numsound.Add("3");
        if (ShareNetWork.isshowdialogpublic)
        {
            return;
        }
        ShareNetWork.isshowdialogpublic = true;

        if (!MuaGoldControl.inmuagold && !ShareNetWork.isdangogameovertattay && ShareNetWork.iGameOver != 5)
        {
            ShareNetWork.iCallShop = 1;
            AutoFade.LoadLevel("Shop", 0.5f, 0.2f, Color.clear);
        }
	}

	public void CallMuaKimCuong()
	{
		ListAudio.numsound.Add("3");
		if (ShareNetWork.isshowdialogpublic)
		{
			return;
		}
		ShareNetWork.isshowdialogpublic = true;
		if(!MuaKimCuong.inmuagold && !ShareNetWork.isdangogameovertattay && ShareNetWork.iGameOver != 5)
		{
			ShareNetWork.iCallShop = 2;
			AutoFade.LoadLevel("Shop", 0.5f, 0.2f, Color.clear);
		}
	}

	/// <summary>
	/// Sends message 120 carrying tourid, nick, then name; this write order is the order the
	/// receiver must read them in.
	/// </summary>
	public void CallYesInvite()
	{
		ListAudio.numsound.Add("3");
		if (ShareNetWork.isshowdialogpublic)
		{
			return;
		}
		ShareNetWork.isshowdialogpublic = true;
		istatusmoi = 0;
		CallCloseInvite();
		Message Message = new Message(120);
		myIO.writeInt(touridmoidau,Message);
		myIO.writeString(nickmoidau,Message);
		myIO.writeString(namemoidau,Message);
		ShareNetWork.session.sendMessageTCP(Message);
	}

	public void CallYesInviteTatTay()// được mời chơi tat tay
	{
		ListAudio.numsound.Add("3");
		if (ShareNetWork.isshowdialogpublic)
		{
			return;
		}
		ShareNetWork.isshowdialogpublic = true;
		istatusmoi = 0;
		// 8 is written to simpleplayId before FindPlayer loads, so that scene sees it.
		ShareNetWork.player.simpleplayId = 8;
		AutoFade.LoadLevel ("FindPlayer", 0.5f, 0.2f, Color.clear);
	}

	public void CallYesInviteTour()//được mời chơi tour
	{
		ListAudio.numsound.Add("3");
		if (ShareNetWork.isshowdialogpublic)
		{
			return;
		}
		ShareNetWork.isshowdialogpublic = true;
		istatusmoi = 0;
		// Passes the stored tournament id to the Tournament scene through the player object.
		ShareNetWork.player.tourId = tournamentid;
		AutoFade.LoadLevel ("Tournament", 0.5f, 0.2f, Color.clear);
	}

	/// <summary>
	/// Persists 0 so the tattay gate in donemoidautattay stays closed in later sessions as well,
	/// because Start reads this key.
	/// </summary>
	public void CallCheckBoxTatTay()
	{
		cshowinvitetattay.GetComponent<UISprite>().spriteName = "check_but";
		checkinvitetattay = 0;
		PlayerPrefs.SetInt("checkinvitetattay", 0);
	}

	/// <summary>
	/// Clearing istatusmoi here frees the invite gate at once, without waiting for the coroutine's
	/// 15 plus 1 seconds.
	/// </summary>
	public void CallNoInvite()
	{
		istatusmoi = 0;
		CallCloseInvite ();
	}

	public void CallNoInviteTour()
	{
		istatusmoi = 0;
		CallCloseInviteTour ();
	}

	public void CallNoInviteTatTay()
	{
		istatusmoi = 0;
		CallCloseInviteTatTay ();
	}

	public void CallRank()
	{
		ListAudio.numsound.Add("3");
		if (ShareNetWork.isshowdialogpublic)
		{
			return;
		}
		ShareNetWork.isshowdialogpublic = true;
		AutoFade.LoadLevel ("Rank", 0.5f, 0.2f, Color.clear);
	}
	//moidau
	public void  donemoidau (string nick, string name, int tourid)
	{
		if(iscompletemoidau && istatusmoi == 0)
		{
			istatusmoi = 1;
			isconguoimoidau = true;
			iscompletemoidau = false;
			nickmoidau = nick;
			namemoidau = name;
			touridmoidau = tourid;
		}else
		{
			return;
		}
	}

	/// <summary>
	/// Stores the id before raising the flag, so simpleplayId is already set when Update switches
	/// to PanelInvite.
	/// </summary>
	public void  donedau (int tourid)
	{
		ShareNetWork.player.simpleplayId = tourid;
		isdonedau = true;
	}

	//moidautattay
	public void  donemoidautattay ()
	{
		if(iscompletemoidautattay && istatusmoi == 0 && checkinvitetattay != 0)
		{
			istatusmoi = 2;
			isconguoimoidautattay = true;
			iscompletemoidautattay = false;
		}else
		{
			return;
		}
	}
	/// <summary>
	/// Shown on a later frame only when no money refresh, done match or listener registration takes
	/// that frame first; a second call before then overwrites the text.
	/// </summary>
	public void  exceptiondau (string mess)
	{
		isexceptionmoidau = true;
		messexceptionmoidau = mess;
	}

	//moidautour
	public void  donemoidautour (int tourid, long moeny)
	{
		if(iscompletemoidautour && istatusmoi == 0)
		{
			istatusmoi = 3;
			moneytournament = moeny;
			tournamentid = tourid;
			isconguoimoidautour = true;
			iscompletemoidautour = false;
		}else
		{
			return;
		}
	}

}
