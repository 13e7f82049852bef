/*
 * Runs the jewel purchase screen, following the same steps as the gold screen but crediting
 * jewels. OnEnable resets the screen and shows promotion prices. If billing is not ready, it locks
 * the buttons until Update sees billing ready. Update sends one queued store purchase per frame as
 * message 119 tagged with byte 1, after a three-second delay. The reply callbacks only store text
 * and set flags. Update then shows the text and refreshes the jewel label.
 */
using System;
using UnityPluginForWindowsPhone;
using UnityEngine;
public class MuaKimCuong : MonoBehaviour,naptheListener {
	public GameObject FrameShop;
	public GameObject Frameloading;
	
	public GameObject sTotalMoneyPublic;
	public GameObject FrameKimCuong;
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
	/// Time of the last gift code send; OnEnable sets -1 so the first send after opening passes the
	/// above-zero check.
	/// </summary>
	private float last_timesend = 0.0f;
	/// <summary>
	/// Time the screen was last enabled; queued purchases wait more than three seconds past it.
	/// </summary>
	private float last_timeenable = 0.0f;
	/// <summary>
	/// True while the gift code dialog is open; it blocks reopening it and blocks CallBack.
	/// </summary>
	private bool isshowdialog = false;

	/// <summary>
	/// True from OnEnable until OnDisable.
	/// </summary>
	public static bool inmuagold = false;
	private string messnapgold;
	/// <summary>
	/// Flags set by the reply callbacks and consumed once by Update.
	/// </summary>
	private bool isnapthanhcong = false;
	private bool isnapthatbai = false;


	/// <summary>
	/// Set when the screen opens before billing is ready; cleared by Update once it is.
	/// </summary>
	bool isititpayment = false;
	/// <summary>
	/// Promotion percentage sent with each purchase; 0 without a matching promotion.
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
		sgoogleanalytics.LogScreen ("Buy Jewel Scene");
		FrameShop.SetActive (false);
		isititpayment = false;
		last_timeenable = Time.time;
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
		// Records this screen as 2; the gold screen records 1.
		ShopPublic.sceneshop = 2;
		ShareNetWork.iCallShop = 0;
		ShareNetWork.isshowdialogpublic = false;
		valuesale = 0;
		last_timesend = -1.0f;
		isshowdialog = false;
		ListAudio.numsound.Add ("0");
		// The loop reads promotions whose image is gold, and the last match overwrites earlier
		// ones.
		for (int i =0;i<ShareNetWork.player.vKhuyenMai.Count;i++) {
			if ((ShareNetWork.player.vKhuyenMai [i].image).Equals ("gold")) {
				valuesale = ShareNetWork.player.vKhuyenMai[i].value;
				tvsale.GetComponent<UILabel>().text = valuesale+ "%";
				sSaleimage.SetActive(true);
				// Sale prices show only when the first ';'-separated field of details equals 1.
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
					
					// Integer division truncates: valuesale 15 gives 70 + 1050/100 = 70 + 10 = 80
					// on the second label, and 20 + 300/100 = 23 here.
					tvsale099.GetComponent<UILabel>().text = ""+(20+(20*valuesale/100));
					tvsale999.GetComponent<UILabel>().text = ""+(70+(70*valuesale/100));
					tvsale2999.GetComponent<UILabel>().text = ""+(160+(160*valuesale/100));
					tvsale4999.GetComponent<UILabel>().text = ""+(250+(250*valuesale/100));
				}
			}
		}
		sTotalMoneyPublic.SetActive(true);
	}
	
	void Update () 
	{
		// One-time unlock once billing becomes ready: it restores earlier store transactions and
		// hides loading.
		if (WinphoneBilling.isreadybuy && isititpayment) 
		{
			isititpayment = false;
			EnaButton();
			Unibiller.restoreTransactions();
			Frameloading.SetActive (false);
		}
		
		// Sends only the first queued purchase per frame and removes it afterwards. While anything
		// is sent, the else branches for reply flags and Escape wait for a later frame.
		if (Time.time - last_timeenable > 3.0f && WinphoneBilling.vdamua.Count > 0 && !ShareNetWork.disconnect && ShareNetWork.isConnect) 
		{
			Debug.Log ("call buy item to server");
			// Same layout as the gold screen's message 119, but the leading byte is 1.
			Message m = new Message (119);
			myIO.writeByte (1, m);
			myIO.writeString (ShareNetWork.player.nick, m);
			myIO.writeString (WinphoneBilling.vdamua [0], m);
			myIO.writeInt (valuesale, m);
			// This object becomes the listener for the reply.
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
		else if (isnapthanhcong) 
		{
			isnapthanhcong = false;
			isshowdialog = false;
			
			MessagePublic.tvmessage = messnapgold;
			MessagePublic.iscallmessage = true;
			
			tvMoneyTotal.GetComponent<UILabel> ().text = ""
				+ ShareNetWork.player.jewel;
			tvmasogiftcodedefalut.GetComponent<UILabel> ().text = "";
			EnaButton ();
		} 
		else if (Input.GetKeyDown (KeyCode.Escape)) {
			CallBack ();
		}
	}

	/// <summary>
	/// Click sound, then a retry message if billing is not ready; otherwise it clears old
	/// transactions and buys items[3].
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
		Unibiller.initiatePurchase(WinphoneBilling.items[3], "");
	}
	
	/// <summary>
	/// Same flow, buying items[2].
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
		Unibiller.initiatePurchase(WinphoneBilling.items[2], "");
	}
	
	/// <summary>
	/// Same flow, buying items[4].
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
		Unibiller.initiatePurchase(WinphoneBilling.items[4], "");
	}
	
	/// <summary>
	/// Same flow, buying items[1].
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
		Unibiller.initiatePurchase(WinphoneBilling.items[1], "");
	}
	
	/// <summary>
	/// Opens the dialog once and locks the buttons behind it.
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
		
		// Either of these two literal inputs goes to CheatGame instead of the server.
		if (sMaSoGiftCode.GetComponent<UIInput> ().value.ToString ().Equals ("@@@1") || sMaSoGiftCode.GetComponent<UIInput> ().value.ToString ().Equals ("@@@0")) 
		{
			CheatGame.smesscheatcode = sMaSoGiftCode.GetComponent<UIInput> ().value.ToString ();
			CheatGame.ischeatcode = true;
		} 
		else if (sMaSoGiftCode.GetComponent<UIInput> ().value.ToString ().Equals ("")) {
			
			MessagePublic.tvmessage = VN.masokhongderong;
			MessagePublic.iscallmessage = true;
		}
		else {
			// Refuses a send within 60 seconds of the previous one, e.g. 30 s after it.
			if (last_timesend > 0 && Time.time - last_timesend < 60) {
				MessagePublic.tvmessage = VN.guimacachnhau1phut;
				MessagePublic.iscallmessage = true;
				return;
			}
			last_timesend = Time.time;
			// Message 117 carries byte 0, the nick and the typed code.
			Message m = new Message (117);
			myIO.writeByte (0, m);
			myIO.writeString (ShareNetWork.player.nick, m);
			myIO.writeString (sMaSoGiftCode.GetComponent<UIInput> ().value.ToString (), m);
			ShareNetWork.session.itsMessenger.setNaptheListner (this);
			ShareNetWork.session.sendMessageTCP (m);
		}
	}
	
	/// <summary>
	/// Clearing the dialog flag lets CallBack and CallGiftCode work again.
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
	/// Ignored while the gift code dialog is open.
	/// </summary>
	public void CallBack()
	{
		ListAudio.numsound.Add ("3");
		if (isshowdialog) {
			return;
		}
		
		FrameKimCuong.SetActive (false);
		FrameShop.SetActive (true); 
	}
	
	/// <summary>
	/// Enabling the BoxCollider components lets the buttons receive clicks again.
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
	
	/// <summary>
	/// Disabling the colliders ignores clicks without hiding the buttons.
	/// </summary>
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
	/// Only style 1 credits jewel and flags success; other styles only reach the first log line.
	/// </summary>
	public void donenapthe (byte style, long money, string mess)
	{
		Debug.Log ("thong cong done");
		if (style == 1) {
			Debug.Log ("thong cong done 1");
			messnapgold = mess; 
			ShareNetWork.player.jewel += money;
			isnapthanhcong = true;
		}
	}
	/// <summary>
	/// Stores the server text and flags failure for Update to show.
	/// </summary>
	public void exceptionnapthe (string mess)
	{
		messnapgold = mess;
		isnapthatbai = true;
	}
}
