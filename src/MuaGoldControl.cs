/*
 * Runs the gold purchase screen: it starts store purchases, forwards completed purchases and gift
 * codes to the game server, and shows the server's replies. OnEnable resets the screen and shows
 * sale prices from a matching promotion. If billing is not ready, it locks the buttons behind a
 * loading frame until Update sees billing ready. Update sends queued purchases as message 119 once
 * three seconds have passed since enabling. The reply callbacks only store text and set a flag,
 * which Update turns into a popup message and a refreshed balance.
 */
using System;
using UnityPluginForWindowsPhone;
using UnityEngine;
public class MuaGoldControl : MonoBehaviour,naptheListener {
	public GameObject FrameShop;
	public GameObject Frameloading;
	
	public GameObject sTotalMoneyPublic;
	public GameObject FrameMuaGold;
	public GameObject tvMoneyTotal;
	public GameObject ButtonBack;
	public GameObject ButtonSendGiftCode;
	public GameObject Button099;
	public GameObject Button999;
	public GameObject Button2999;
	public GameObject Button4999;
	public GameObject FrameGiftCodeDialog;
	public GameObject tvsale;
	public GameObject sSaleimage;
	public GameObject sSale099;
	public GameObject sSale999;
	public GameObject sSale2999;
	public GameObject sSale4999;
	public GameObject tvprice099;
	public GameObject tvprice999;
	public GameObject tvprice2999;
	public GameObject tvprice4999;
	public GameObject tvsaleprice099;
	public GameObject tvsaleprice999;
	public GameObject tvsaleprice2999;
	public GameObject tvsaleprice4999;
	public GameObject tvsale099;
	public GameObject tvsale999;
	public GameObject tvsale2999;
	public GameObject tvsale4999;

	/// <summary>
	/// Time of the last gift code send. OnEnable sets it to -1, and the throttle requires a value
	/// above 0, so the first send after opening is never refused.
	/// </summary>
	private float last_timesend = 0.0f;
	/// <summary>
	/// Time the screen was last enabled; Update waits more than three seconds past it before
	/// sending queued purchases.
	/// </summary>
	private float last_timeenable = 0.0f;
	/// <summary>
	/// True while the gift code dialog is open; it blocks reopening the dialog and blocks CallBack,
	/// and a success reply or closing the dialog clears it.
	/// </summary>
	private bool isshowdialog = false;

	/// <summary>
	/// True from OnEnable until OnDisable.
	/// </summary>
	public static bool inmuagold = false;
	private string messnapgold;
	/// <summary>
	/// Success and failure flags are set by the reply callbacks and consumed once by Update.
	/// </summary>
	private bool isnapthanhcong = false;
	private bool isnapthatbai = false;


	/// <summary>
	/// Set when the screen opens before billing is ready; Update clears it once billing reports
	/// ready.
	/// </summary>
	bool isititpayment = false;
	/// <summary>
	/// Promotion percentage sent with each purchase; 0 when no promotion matches.
	/// </summary>
	private int valuesale = 0;

	public GoogleAnalyticsV3 sgoogleanalytics;

	public GameObject sMaSoGiftCode;
	public GameObject tvmasogiftcodedefalut;

	void Start () {
		ShareNetWork.iscothemoidau = true;
	}

	void OnDisable()
	{
		inmuagold = false;
	}

	void OnEnable()
	{
		sgoogleanalytics.LogScreen ("Buy GOLD Scene");
		FrameShop.SetActive (false);
		isititpayment = false;
		last_timeenable = Time.time;
		// Buttons stay locked and loading stays visible until Update sees billing ready.
		if (!WinphoneBilling.isreadybuy) {
			isititpayment = true;
			DisButton ();
			Frameloading.SetActive (true);
		}
		inmuagold = true;
		isnapthanhcong = false;
		isnapthatbai = false;
		sSale099.SetActive (false);
		sSale999.SetActive (false);
		sSale2999.SetActive (false);
		sSale4999.SetActive (false);
		
		tvprice099.SetActive (true);
		tvprice999.SetActive (true);
		tvprice2999.SetActive (true);
		tvprice4999.SetActive (true);
		
		tvsaleprice099.SetActive (false);
		tvsaleprice999.SetActive (false);
		tvsaleprice2999.SetActive (false);
		tvsaleprice4999.SetActive (false);
		ShopPublic.sceneshop = 1;
		ShareNetWork.iCallShop = 0;
		ShareNetWork.isshowdialogpublic = false;
		valuesale = 0;
		last_timesend = -1.0f;
		isshowdialog = false;
		ListAudio.numsound.Add ("0");
		// Every promotion whose image is gold overwrites valuesale, so the last match in the list
		// wins.
		for (int i =0;i<ShareNetWork.player.vKhuyenMai.Count;i++) {
			if ((ShareNetWork.player.vKhuyenMai [i].image).Equals ("gold")) {
				valuesale = ShareNetWork.player.vKhuyenMai[i].value;
				tvsale.GetComponent<UILabel>().text = valuesale+ "%";
				sSaleimage.SetActive(true);
				// Sale prices appear only when the first ';'-separated field of details is 1;
				// otherwise only the percentage badge is shown.
				if (ShareNetWork.player.vKhuyenMai[i].details.Split(';')[0].Equals("1")) {
					sSale099.SetActive (true);
					sSale999.SetActive (true);
					sSale2999.SetActive (true);
					sSale4999.SetActive (true);
					
					tvprice099.SetActive (false);
					tvprice999.SetActive (false);
					tvprice2999.SetActive (false);
					tvprice4999.SetActive (false);
					
					tvsaleprice099.SetActive (true);
					tvsaleprice999.SetActive (true);
					tvsaleprice2999.SetActive (true);
					tvsaleprice4999.SetActive (true);

					// Displayed amount is the base plus valuesale percent, using integer division:
					// valuesale 20 gives 25000 + 25000*20/100 = 30000.
					tvsale099.GetComponent<UILabel>().text = ""+(25000+(25000*valuesale/100));
					tvsale999.GetComponent<UILabel>().text = ""+(80000+(80000*valuesale/100));
					tvsale2999.GetComponent<UILabel>().text = ""+(200000+(200000*valuesale/100));
					tvsale4999.GetComponent<UILabel>().text = ""+(300000+(300000*valuesale/100));
				}
			}
		}
		sTotalMoneyPublic.SetActive(true);
	}
	
	void Update () 
	{
		// Runs once after billing becomes ready: it unlocks the buttons, asks the store to restore
		// earlier transactions and hides the loading frame.
		if (WinphoneBilling.isreadybuy && isititpayment) 
		{
			isititpayment = false;
			EnaButton();
			Unibiller.restoreTransactions();
			Frameloading.SetActive (false);
		}
		
		// Queued purchases wait in WinphoneBilling.vdamua until the delay has passed and the
		// connection is up. At most one is sent per frame and removed after sending. Because of
		// the else chain, reply flags and Escape are only handled on frames where nothing is sent.
		if (Time.time - last_timeenable > 3.0f && WinphoneBilling.vdamua.Count > 0 && !ShareNetWork.disconnect && ShareNetWork.isConnect) 
		{
			Debug.Log ("call buy item to server gold");
			// Message 119 carries byte 0, the player's nick, the queued purchase entry and the
			// sale percentage.
			Message m = new Message (119);
			myIO.writeByte (0, m);
			myIO.writeString (ShareNetWork.player.nick, m);
			myIO.writeString (WinphoneBilling.vdamua [0], m);
			myIO.writeInt (valuesale, m);
			// This object is set as the reply listener, so its donenapthe and exceptionnapthe
			// receive the result.
			ShareNetWork.session.itsMessenger.setNaptheListner (this);
			ShareNetWork.session.sendMessageTCP (m);
			WinphoneBilling.vdamua.RemoveAt (0);
		}
		else if (isnapthatbai) 
		{
			isnapthatbai = false;
			
			MessagePublic.tvmessage = messnapgold;
			MessagePublic.iscallmessage = true;
		}
		else if (isnapthanhcong) {
			isnapthanhcong = false;
			isshowdialog = false;
			
			MessagePublic.tvmessage = messnapgold;
			MessagePublic.iscallmessage = true;
			
			tvMoneyTotal.GetComponent<UILabel> ().text = ""
				+ ShareNetWork.player.moneys;
			tvmasogiftcodedefalut.GetComponent<UILabel> ().text = "";
			EnaButton ();
		} else if (Input.GetKeyDown (KeyCode.Escape)) {
			CallBack ();
		}
	}

	/// <summary>
	/// Each CallBilling method plays a click sound and refuses with a retry message while billing
	/// is not ready. Otherwise it clears old transactions and starts a purchase of one fixed
	/// WinphoneBilling.items entry, index 5 here.
	/// </summary>
	public void CallBilling099()
	{
		ListAudio.numsound.Add ("3");
		if (!WinphoneBilling.isreadybuy) {
			
			MessagePublic.tvmessage = "Please, try again!";
			MessagePublic.iscallmessage = true;
			return;
		}
		Unibiller.clearTransactions();
		Unibiller.initiatePurchase(WinphoneBilling.items[5], "");
	}

	/// <summary>
	/// Same flow as CallBilling099, buying items[0].
	/// </summary>
	public void CallBilling299()
	{
		ListAudio.numsound.Add ("3");
		if (!WinphoneBilling.isreadybuy) {
			
			MessagePublic.tvmessage = "Please, try again!";
			MessagePublic.iscallmessage = true;
			return;
		}
		Unibiller.clearTransactions();
		Unibiller.initiatePurchase(WinphoneBilling.items[0], "");
	}

	/// <summary>
	/// Same flow, buying items[6].
	/// </summary>
	public void CallBilling699()
	{
		ListAudio.numsound.Add ("3");
		if (!WinphoneBilling.isreadybuy) {
			
			MessagePublic.tvmessage = "Please, try again!";
			MessagePublic.iscallmessage = true;
			return;
		}
		Unibiller.clearTransactions();
		Unibiller.initiatePurchase(WinphoneBilling.items[6], "");
	}

	/// <summary>
	/// Same flow, buying items[7].
	/// </summary>
	public void CallBilling999()
	{
		ListAudio.numsound.Add ("3");
		if (!WinphoneBilling.isreadybuy) {
			MessagePublic.tvmessage = "Please, try again!";
			MessagePublic.iscallmessage = true;
			return;
		}
		Unibiller.clearTransactions();
		Unibiller.initiatePurchase(WinphoneBilling.items[7], "");
	}

	/// <summary>
	/// Opens the dialog once and locks the screen buttons behind it.
	/// </summary>
	public void CallGiftCode()
	{
		ListAudio.numsound.Add ("3");
		if (isshowdialog) {
			return;
		}
		isshowdialog = true;
		DisButton ();
		FrameGiftCodeDialog.SetActive (true);
	}

	public void CallSendGiftCode()
	{
		ListAudio.numsound.Add ("3");

		// Input equal to either of these two literal strings goes to CheatGame instead of the
		// server.
		if (sMaSoGiftCode.GetComponent<UIInput> ().value.ToString ().Equals ("@@@1") || sMaSoGiftCode.GetComponent<UIInput> ().value.ToString ().Equals ("@@@0")) 
		{
			CheatGame.smesscheatcode = sMaSoGiftCode.GetComponent<UIInput> ().value.ToString ();
			CheatGame.ischeatcode = true;
		} 
		else if (sMaSoGiftCode.GetComponent<UIInput> ().value.ToString ().Equals ("")) 
		{
			
			MessagePublic.tvmessage = VN.masokhongderong;
			MessagePublic.iscallmessage = true;
		}
		else {
			// A send within 60 seconds of the last one is refused: sent at 10 s, a retry at 50 s
			// gives 40 < 60 and is refused.
			if (last_timesend > 0 && Time.time - last_timesend < 60) {
				MessagePublic.tvmessage = VN.guimacachnhau1phut;
				MessagePublic.iscallmessage = true;
				return;
			}
			// The timestamp is set before sending, so a send that later fails still starts the
			// 60-second wait.
			last_timesend = Time.time;
			// Message 117 carries byte 0, the player's nick and the typed code.
			Message m = new Message (117);
			myIO.writeByte (0, m);
			myIO.writeString (ShareNetWork.player.nick, m);
			myIO.writeString (sMaSoGiftCode.GetComponent<UIInput> ().value.ToString (), m);
			ShareNetWork.session.itsMessenger.setNaptheListner (this);
			ShareNetWork.session.sendMessageTCP (m);
		}
	}

	/// <summary>
	/// Closing clears the dialog flag so CallBack and CallGiftCode work again.
	/// </summary>
	public void CallCloseDialogGiftCode()
	{
		ListAudio.numsound.Add ("3");
		isshowdialog = false;
		EnaButton ();
		tvmasogiftcodedefalut.GetComponent<UILabel> ().text = "";
		FrameGiftCodeDialog.SetActive (false);
	}

	/// <summary>
	/// Back is ignored while the gift code dialog is open.
	/// </summary>
	public void CallBack()
	{
		ListAudio.numsound.Add ("3");
		if (isshowdialog) {
			return;
		}

		FrameMuaGold.SetActive (false);
		FrameShop.SetActive (true); 
	}

	/// <summary>
	/// Buttons are switched through their BoxCollider components, which stops them from receiving
	/// clicks without hiding them.
	/// </summary>
	private void EnaButton()
	{
		ButtonBack.GetComponent<BoxCollider> ().enabled = true;
		Button099.GetComponent<BoxCollider> ().enabled = true;
		Button999.GetComponent<BoxCollider> ().enabled = true;
		Button2999.GetComponent<BoxCollider> ().enabled = true;
		Button4999.GetComponent<BoxCollider> ().enabled = true;
		ButtonSendGiftCode.GetComponent<BoxCollider> ().enabled = true;
	}

	private void DisButton()
	{
		ButtonBack.GetComponent<BoxCollider> ().enabled = false;
		Button099.GetComponent<BoxCollider> ().enabled = false;
		Button999.GetComponent<BoxCollider> ().enabled = false;
		Button2999.GetComponent<BoxCollider> ().enabled = false;
		Button4999.GetComponent<BoxCollider> ().enabled = false;
		ButtonSendGiftCode.GetComponent<BoxCollider> ().enabled = false;
	}

	/// <summary>
	/// Only style 0 is applied: it adds money to the player's moneys and flags success for Update.
	/// Any other style is ignored here.
	/// </summary>
	public void donenapthe (byte style, long money, string mess)
	{
		if (style == 0) {
			messnapgold = mess; 
			ShareNetWork.player.moneys += money;
			isnapthanhcong = true;
		}
	}
	/// <summary>
	/// Keeps the server text so Update can show it on a later frame.
	/// </summary>
	public void exceptionnapthe (string mess)
	{
		messnapgold = mess;
		isnapthatbai = true;
	}
}
