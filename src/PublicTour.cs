/*
 * Runs the tournament screen. OnEnable resets the timers and flags, then opens one of three panels
 * from shared ShareNetWork state: game over when a final match is in progress, the search panel at
 * step 0, or the view panel at step 1. Update sends UDP message 105 every 2 seconds, compares
 * sends with replies, and loads the "Game" scene when the shared network flags signal an end.
 * CallBack and CallYes send message 87. From the search panel it carries byte 1 and tourId; from
 * the view panel it carries byte 2 and idtournament.
 */
using UnityEngine;
using UnityPluginForWindowsPhone;
using LitJson;
using Facebook;

public class PublicTour : MonoBehaviour {
	public GameObject lbmoneytotal;
	public GameObject canvastext;
	public GameObject FanelFindTour;
	public GameObject PanelViewTour;
	public GameObject PanelQuitGame;
	public GameObject PanelGameOver;
	
	private float lasttimeudpsyn;
	private float last_timebackgame;
	private float last_time_findtour;
	private bool isclickhuytimkiemtour;
	
	private bool isFindTour = false;
	private bool isViewTour = false;
	private bool isGameOver = false;
	private bool isclickhuytimkiem = false;
	
	/// <summary>
	/// Public and static so other code can ask for CallBack. Update clears it and calls CallBack on
	/// its next frame.
	/// </summary>
	public static bool isbackgame = false;
	/// <summary>
	/// Makes the 90-second search timeout fire CallBack only once per enable.
	/// </summary>
	public static bool iscallbackfindtour = false;
	
	void OnEnable () {
		isbackgame = false;
		iscallbackfindtour = false;
		// -1 marks a timer as unset, so the first Update sends message 105 at once.
		lasttimeudpsyn = -1f;
		last_time_findtour = -1f;
		// Zeroes the send and reply counters so the gap check in Update starts fresh.
		ShareNetWork.gui105 = ShareNetWork.nhan105 = 0;

		lbmoneytotal.GetComponent<UILabel>().text = ""+ShareNetWork.player.moneys;
		last_timebackgame = -1f;
		isclickhuytimkiem = false;
		isclickhuytimkiemtour = false;
		ShareNetWork.huytimkiemtour = false;
		ShareNetWork.roitour = false;
		
		isFindTour = isViewTour = isGameOver = false;
		// dangdautranfinaltour takes priority over steptournament. Any step other than 0 or 1
		// opens no panel and leaves all three mode flags false.
		if (ShareNetWork.dangdautranfinaltour) {
			PanelGameOver.SetActive(true);
			isGameOver = true;
		} else {
			if (ShareNetWork.steptournament == 0) {
				isFindTour = true;
				last_time_findtour = Time.time;
				FanelFindTour.SetActive(true);
			} else if (ShareNetWork.steptournament == 1) {
				isViewTour = true;
				PanelViewTour.SetActive(true);
			}
		}
	}
	void OnApplicationPause(bool pauseStatus) {
		if (pauseStatus && !isGameOver) {
			ShareNetWork.session.setnullUDP();
		}
	}
	void OnDisable () {
	}
	void Update () {
		if (isbackgame) {
			isbackgame = false;
			CallBack();
		}
		if (isFindTour) {
			// For example, a search entered at Time.time 10 is cancelled on the first frame after
			// 100.
			if (last_time_findtour > 0 && (Time.time - last_time_findtour > 90f) && !iscallbackfindtour) {
				last_time_findtour = -1f;
				iscallbackfindtour = true;
				CallBack();
			}
		}
		// The checks in the else branch run only on frames between sends, never on a frame that
		// sends.
		if (lasttimeudpsyn < 0 || (Time.time - lasttimeudpsyn > 2f)) {   /// cap nhat tiep tuc UDP
			lasttimeudpsyn = Time.time;
			if (ShareNetWork.session != null && ShareNetWork.player != null) {
				ShareNetWork.gui105 ++;
				Message message = new Message(105);
				myIO.writeInt(ShareNetWork.player.userid, message);
				myIO.writeByte(1, message);
				ShareNetWork.session.sendMessageUDP(message, 0);
			}
		} else {
			// More than 15 unanswered sends, such as 20 sent and 4 received, drops UDP.
			if (ShareNetWork.gui105 - ShareNetWork.nhan105 > 15) {
				ShareNetWork.session.setnullUDP();
			} else {
				// If 5 seconds pass after a cancel without the server setting a flag,
				// moneytour(tourId) is added back to moneys and UDP is dropped.
				if (isclickhuytimkiem && (Time.time - last_timebackgame > 5f)) {
					isclickhuytimkiem = false;
					ShareNetWork.player.moneys += ShareNetWork.moneytour(ShareNetWork.player.tourId);
					ShareNetWork.session.setnullUDP();
				} else {
					if (ShareNetWork.disconnectudp) {
						ShareNetWork.iGameOver = 5;
						AutoFade.LoadLevel ("Game", 0.5f, 0.2f, Color.clear);
					} else { 
						// After 6 seconds the cancel guard clears, so CallBack can send again.
						if (Time.time - last_timebackgame > 6f) {
							last_timebackgame = -1f;
							isclickhuytimkiemtour = false;
						}
						if (ShareNetWork.huytimkiemtour) {
							ShareNetWork.huytimkiemtour = false;
							ShareNetWork.iGameOver = 2;
							ShareNetWork.player.moneys += ShareNetWork.moneytour(ShareNetWork.player.tourId);
							AutoFade.LoadLevel ("Game", 0.5f, 0.2f, Color.clear);
						} else if (ShareNetWork.roitour) {
							ShareNetWork.roitour = false;
							ShareNetWork.iGameOver = 2;
							AutoFade.LoadLevel ("Game", 0.5f, 0.2f, Color.clear);
						}
					}
				}
			}
		}
	}
	public void CallBack()
	{
		if (isFindTour) {
			// Stops message 87 from being sent again while a cancel is pending.
			if (isclickhuytimkiemtour) {
				return;
			}
			ListAudio.numsound.Add("3");
			if (last_timebackgame == -1) {
				last_timebackgame = Time.time;
			}
			isclickhuytimkiem = true;
			isclickhuytimkiemtour = true;
			// A negative tourId skips the send but still sets the flags, so the 5-second refund in
			// Update still happens.
			if (ShareNetWork.player.tourId >= 0) {
				var messageLogin = new Message(87);
				myIO.writeInt(ShareNetWork.player.userid, messageLogin);
				myIO.writeByte(1, messageLogin);
				myIO.writeInt(ShareNetWork.player.tourId, messageLogin);
				ShareNetWork.session.sendMessageUDP(messageLogin, 1);
			}
		} else if (isViewTour) {
			// A final match with iwin below zero leaves without asking; any other state shows
			// PanelQuitGame.
			if (ShareNetWork.player.tournament != null && ShareNetWork.player.tournament.finalmatch != null && ShareNetWork.player.tournament.finalmatch.iwin < 0) {
				CallYes ();
			} else {
				PanelQuitGame.SetActive(true);
			}
		} else if (isGameOver) {
			ShareNetWork.iGameOver = 2;
			AutoFade.LoadLevel("Game", 0.5f, 0.2f, Color.clear);
		}
	}
	public void CallYes()
	{
		// Starts the timer that Update's 6-second reset reads, unless it is already running.
		if (last_timebackgame == -1) {
			last_timebackgame = Time.time;
		}
		// With no tournament set there is nothing to leave, so nothing is sent.
		if (ShareNetWork.player.tournament != null && ShareNetWork.player.tournament.idtournament >= 0) {
			var messageLogin = new Message(87);
			myIO.writeInt(ShareNetWork.player.userid, messageLogin);
			myIO.writeByte(2, messageLogin);
			myIO.writeInt(ShareNetWork.player.tournament.idtournament, messageLogin);
			ShareNetWork.session.sendMessageUDP(messageLogin, 1);
		} else if (ShareNetWork.player.tournament != null) {
			myDebug.mDebug(1, "LLLLLLLLLLLLLLLLLLLLLLLLLLLLLLLLLLLLLLLLLLLLLLLLLLLLLL = " + ShareNetWork.player.tournament);
			myDebug.mDebug(1, "LOIIIIIIIIIIIIIIIIIIIIIIIIIIIIIIIIIIIIIIIIIIIIIIIIIII bo tran tour = " + ShareNetWork.player.tournament.idtournament);
	    }
	}
	/// <summary>
	/// Closes the quit prompt without sending anything.
	/// </summary>
	public void CallNo()
	{
		PanelQuitGame.SetActive(false);
	}
}
