/*
 * Runs an inbox screen with four tabs (information messages, rewards, promotions and
 * achievements), each built by instantiating a row prefab per entry from the shared player data in
 * ShareNetWork. OnEnable resets the state and opens the tab chosen by MenuControl.numinbox. Each
 * tab method first calls setactivebutton to hide every panel and reset the tab button sprites,
 * then fills its grid and keeps the new rows in an ArrayList so they can be destroyed later.
 * Update polls public static flags and the reward-claim fields and performs at most one pending
 * action per frame. These actions are scene loads, a list rebuild, sending a claim, or showing a
 * claim result.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityPluginForWindowsPhone;

/// <summary>
/// Implements nhanthuongListener so the messenger can report claim results through donenhanthuong
/// and exceptionnhanthuong once Update registers this instance before sending a claim.
/// </summary>
public class Inbox : MonoBehaviour, nhanthuongListener 
{
	public GameObject FrameInbox;
	public GameObject ScrollBarThongTin;
	
	public GameObject btnThongtin;
	public GameObject btnThuong;
	public GameObject btnKhuyenmai;
	public GameObject btnThanhtich;
	public GameObject GridThongtin;
	public GameObject GridKhuyenMai;
	public GameObject GridThanhTich;
	public GameObject GridThuong;
	
	public GameObject itemthongtin;
	public GameObject itemkhuyenmai;
	public GameObject itemthanhtich;
	public GameObject itemthuong;
	public GameObject Thongtin;
	public GameObject Thuong;
	public GameObject KhuyenMai;
	public GameObject ThanhTich;
	/// <summary>
	/// Public static flags that other scripts can raise; Update reads them every frame, and
	/// OnEnable clears them so a stale request does not fire when the screen is reopened.
	/// </summary>
	public static bool detailthongtin=false;
	public static bool isdeletethongtin=false;
	public static bool iscallnapgold=false;
	public static bool iscallmuagay=false;
	
	public GameObject DetailThongTin;
	public GameObject ScrollviewThongtin;
	/// <summary>
	/// Colon-separated ids of messages already read, loaded from PlayerPrefs key "readthongtin"
	/// with default "0".
	/// </summary>
	public static string readthongtin;
	/// <summary>
	/// Colon-separated ids of messages to hide; each entry is compared as a string against a
	/// message id.
	/// </summary>
	public static string deletethongtin;
	/// <summary>
	/// Rows instantiated for each tab, kept so a tab can destroy its old rows before rebuilding.
	/// </summary>
	private ArrayList arrItemThongtin = new ArrayList();
	private ArrayList arrItemKhuyenMai = new ArrayList();
	private ArrayList arrItemThanhTich = new ArrayList();
	private ArrayList arrItemThuong = new ArrayList();
	
	/*---------nhan thuong----------------*/
	public static int inhantthuong = -1;
	/// <summary>
	/// Written by the listener callbacks and consumed, then cleared, by Update.
	/// </summary>
	private bool isdonenhanthuong = false;
	private bool isexceptionnhanthuong = false;
	private string messexceptionnhanthuong;
	private int idnhanthuong;
	private long moneynhanthuong;
	private long jewelnhanthuong;
	/*---------nhan thuong----------------*/
	
	
	
	public GameObject lbnothuong;
	public GameObject lbnokhuyenmai;
	
	public GoogleAnalyticsV3 sgoogleanalytics;
	
	void  Start (){
		// The flag is cleared before showing the interstitial, so each raise of
		// isshowadsinterinbox shows one ad.
		if(ShareNetWork.isshowadsinterinbox){
			ShareNetWork.isshowadsinterinbox=false;
			Adunion4Unity.Instance.showInterstitialAd("gamestart");
		}
	}
	
	void  OnEnable (){
		sgoogleanalytics.LogScreen("INBOX Scene");
		StopAllCoroutines();
		ShareNetWork.isshowdialogpublic=false;

		ListAudio.numsound.Add("100");
		ShareNetWork.iApps = 13;
		readthongtin = PlayerPrefs.GetString("readthongtin","0");
		// New lists replace the old ones, so rows from a previous activation are no longer tracked
		// here.
		arrItemThongtin = new ArrayList ();
		arrItemKhuyenMai = new ArrayList ();
		arrItemThanhTich = new ArrayList ();
		arrItemThuong = new ArrayList ();
		
	   detailthongtin=false;	
	   isdeletethongtin=false;	
		
	   isdonenhanthuong=false;	
		iscallnapgold=false;
		iscallmuagay=false;
		
	   isexceptionnhanthuong=false;	
		inhantthuong=-1;
		
		// 0 opens information, 1 rewards, 2 promotions, 3 achievements; any other value opens no
		// tab.
		if(MenuControl.numinbox==0)
			CallTabThongtin();
		else if(MenuControl.numinbox==1)
			CallTabThuong();
		else if(MenuControl.numinbox==2)
			CallTabKhuyenMai();
		else if(MenuControl.numinbox==3)
			CallTabThanhtich();
		
	}
	
	/// <summary>
	/// setactivebutton(0) destroys the previous information rows before they are rebuilt, and
	/// nothing is built while a message detail is open.
	/// </summary>
	public void  CallTabThongtin (){
		setactivebutton(0);
		Thongtin.SetActive(true);
		
		// Scrolls the list back to the top.
		ScrollBarThongTin.GetComponent<UIScrollBar>().value=0;
		if(!detailthongtin){
			if (ShareNetWork.player.vThongtin == null)
				return;
			for ( int a = 0; a < ShareNetWork.player.vThongtin.Count; a++) {
				bool isdelete = false;
				if(deletethongtin.Split(':').Length>0){
					for(int j=0;j<deletethongtin.Split(':').Length;j++)
					{
						// A message is skipped when its id matches any entry; for example
						// "0:12:15" hides ids 12 and 15.
						if(deletethongtin.Split(':')[j].Equals(""+ShareNetWork.player.vThongtin[a].id)){
							isdelete=true;
							break;
						}
					}
				}
				if(isdelete)
					continue;
				
				GameObject newObject = (GameObject)Instantiate (itemthongtin);
				newObject.name = "itemthongtin" + a;
				newObject.transform.parent = this.GridThongtin.transform;
				newObject.transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
				// Y offset uses the number of rows already placed rather than the loop index, so
				// hidden messages leave no gap: with message 1 hidden, message 2 sits at -65.
				newObject.transform.localPosition = new Vector3 (0, -arrItemThongtin.Count * 65, 0);
				arrItemThongtin.Add (newObject);
				
				
				
				GameObject snew = newObject.transform.Find("shot").gameObject;
				// hot 0 hides the badge, hot 2 shows "new", and other values keep the prefab's
				// sprite.
				if(ShareNetWork.player.vThongtin[a].hot==0){
					snew.SetActive(false);
				}
				else if(ShareNetWork.player.vThongtin[a].hot==2){
					snew.GetComponent<UISprite>().spriteName="new";
				}
				GameObject sdelete = newObject.transform.Find("sclose").gameObject;
				// The suffix is the index in vThongtin, not the visible row position.
				sdelete.name="sdelete"+a;
				
				UILabel test = newObject.GetComponentInChildren<UILabel>();
				
				test.text = ShareNetWork.player.vThongtin[a].title;
				
				if(readthongtin.Split(':').Length>0){
					for(int i=0; i<readthongtin.Split(':').Length;i++)
					{
						// Messages whose id appears in readthongtin switch the envelope sprite to
						// "mail_click".
						if(readthongtin.Split(':')[i].Equals(""+ShareNetWork.player.vThongtin[a].id)){
							GameObject sread = newObject.transform.Find("sread").gameObject;
				    		sread.GetComponent<UISprite>().spriteName="mail_click";
				    		break;
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// Shows the "no reward" label when the reward list is null or empty; otherwise it builds one
	/// row per reward, spaced 95 units apart.
	/// </summary>
	public void  CallTabThuong (){
		setactivebutton(1);
		Thuong.SetActive(true);
		
		if (ShareNetWork.player.vThuong == null) {
			lbnothuong.SetActive(true);
			return;
		}
		
		for ( int a = 0; a < arrItemThuong.Count; a++) {
			Destroy (arrItemThuong[a] as GameObject);
		}
		
		lbnothuong.SetActive(false);
		
		
		if(ShareNetWork.player.vThuong.Count > 0){
			for ( int a = 0; a < ShareNetWork.player.vThuong.Count; a++) {
				GameObject newObject = (GameObject)Instantiate (itemthuong);
				newObject.name = "itemthuong" + a;
				newObject.transform.parent = this.GridThuong.transform;
				newObject.transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
				newObject.transform.localPosition = new Vector3 (0, -a * 95, 0);
				arrItemThuong.Add (newObject);
				GameObject sicon = newObject.transform.Find("sicon").gameObject;
				GameObject btnnhan = newObject.transform.Find("btnnhan").gameObject;
				// The button name ends with the reward's index in vThuong.
				btnnhan.name="btnnhan"+a;
				sicon.GetComponent<UISprite>().spriteName = ShareNetWork.player.vThuong[a].idimage;
				
				GameObject nameicon = newObject.transform.Find("tvname").gameObject;
				nameicon.GetComponent<UILabel> ().text = ""+ShareNetWork.player.vThuong[a].title;
				
				// Money takes precedence over jewel; when both are zero the prefab's text and icon
				// stay unchanged.
				if(ShareNetWork.player.vThuong[a].money >0){
					GameObject tvthuong = newObject.transform.Find("tvthuong").gameObject;
					tvthuong.GetComponent<UILabel>().text = VN.thuong1daucach+ShareNetWork.player.vThuong[a].money;
				}
				else if(ShareNetWork.player.vThuong[a].jewel >0){
					GameObject tvthuong = newObject.transform.Find("tvthuong").gameObject;
					tvthuong.GetComponent<UILabel>().text = VN.thuong1daucach+ShareNetWork.player.vThuong[a].jewel;
					
					GameObject smoney = newObject.transform.Find("smoney").gameObject;
					smoney.GetComponent<UISprite>().spriteName="diamond";					
				}
				
				
			}
		}
		else{
			lbnothuong.SetActive(true);
		}
	}
	/// <summary>
	/// Rebuilds promotion rows and records every shown promotion id in ShareNetWork.oldkhuyenmai
	/// and PlayerPrefs.
	/// </summary>
	public void  CallTabKhuyenMai (){
		setactivebutton(2);
		KhuyenMai.SetActive(true);
		
		if (ShareNetWork.player.vKhuyenMai == null) {
			lbnokhuyenmai.SetActive(true);
			return;
		}
		
		for ( int a = 0; a < arrItemKhuyenMai.Count; a++) {
			Destroy (arrItemKhuyenMai[a] as GameObject);
		}
		arrItemKhuyenMai.Clear();
		lbnokhuyenmai.SetActive(false);
		if(ShareNetWork.player.vKhuyenMai.Count > 0){
			
			// Starts from "0" and appends each id, so ids 4 and 9 produce "0:4:9"; it is saved
			// only when at least one promotion exists.
			ShareNetWork.oldkhuyenmai = "0";
			for ( int a = 0; a < ShareNetWork.player.vKhuyenMai.Count; a++) {
				ShareNetWork.oldkhuyenmai += ":" + ShareNetWork.player.vKhuyenMai[a].id;
				GameObject newObject = (GameObject)Instantiate (itemkhuyenmai);
				newObject.name = "itemkhuyenmai" + a;
				newObject.transform.parent = this.GridKhuyenMai.transform;
				newObject.transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
				newObject.transform.localPosition = new Vector3 (0, -a * 95, 0);
				arrItemKhuyenMai.Add (newObject);
				GameObject sicon = newObject.transform.Find("sicon").gameObject;
				newObject.transform.Find("sview").name="sview"+a;
				// The icon sprite name is the promotion's image with "_hopthu" appended.
				sicon.GetComponent<UISprite>().spriteName = ShareNetWork.player.vKhuyenMai[a].image+"_hopthu";
				
				GameObject alebel2 = newObject.transform.Find("tvsale").gameObject;
				alebel2.GetComponent<UILabel> ().text = ShareNetWork.player.vKhuyenMai[a].content;
				
				GameObject shot = newObject.transform.Find("shot").gameObject;
				if(ShareNetWork.player.vKhuyenMai[a].hot==0){
					shot.SetActive(false);
				}
				else if(ShareNetWork.player.vKhuyenMai[a].hot==2){
					shot.GetComponent<UISprite>().spriteName="new";
				}
				else if(ShareNetWork.player.vKhuyenMai[a].hot==3){
					shot.GetComponent<UISprite>().spriteName="bigsale";
				}
				
			}
			PlayerPrefs.SetString("oldkhuyenmai",ShareNetWork.oldkhuyenmai);
		}
		else{
			lbnokhuyenmai.SetActive(true);
		}
	}
	/// <summary>
	/// setactivebutton runs before the null check, so with no achievement data every panel is
	/// hidden and nothing is shown.
	/// </summary>
	public void  CallTabThanhtich (){
		setactivebutton(3);
		if (ShareNetWork.arrthanhtich == null)
			return;
		
		ThanhTich.SetActive(true);
		
		for ( int a = 0; a < arrItemThanhTich.Count; a++) {
			Destroy (arrItemThanhTich[a] as GameObject);
		}
		for ( int a = 0; a < ShareNetWork.arrthanhtich.Count; a++) {
			GameObject newObject = (GameObject)Instantiate (itemthanhtich);
			newObject.transform.parent = this.GridThanhTich.transform;
			newObject.transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
			newObject.transform.localPosition = new Vector3 (0, -a * 95, 0);
			arrItemThanhTich.Add (newObject);
			GameObject sicon = newObject.transform.Find("sicon").gameObject;
			sicon.GetComponent<UISprite>().spriteName = ShareNetWork.arrthanhtich[a].icon;
			
			GameObject sbgtoi = newObject.transform.Find("sbgtoi").gameObject;
			GameObject snum = newObject.transform.Find("snum").gameObject;
			snum.GetComponent<UILabel>().text = ""+ShareNetWork.arrthanhtich[a].number;
			
			GameObject tvname = newObject.transform.Find("tvname").gameObject;
			tvname.GetComponent<UILabel>().text = ShareNetWork.arrthanhtich[a].name;
			
			long moneyshow = ShareNetWork.arrthanhtich[a].money;
			GameObject tvmoney = newObject.transform.Find("tvmoney").gameObject;
			tvmoney.GetComponent<UILabel>().text = ""+VN.nhanthuong+moneyshow;
			
			GameObject schip = newObject.transform.Find("schip").gameObject;
	
			// The chip icon moves to a pivot chosen by money bracket; for example, 25000 falls in
			// 10000–99999 and uses "pivot50000".
			if(moneyshow < 1000){
				schip.transform.position = newObject.transform.Find("pivot500").gameObject.transform.position;
			}
			else if(moneyshow >= 1000 && moneyshow < 10000){
				schip.transform.position = newObject.transform.Find("pivot5000").gameObject.transform.position;
			}
			else if(moneyshow >= 10000 && moneyshow < 100000){
				schip.transform.position = newObject.transform.Find("pivot50000").gameObject.transform.position;
			}
			else if(moneyshow >= 100000 && moneyshow < 1000000){
				schip.transform.position = newObject.transform.Find("pivot500000").gameObject.transform.position;
			}
			else{
				schip.transform.position = newObject.transform.Find("pivotall").gameObject.transform.position;
			}
			
			// An achievement counts as earned when player.thanhtich contains its id followed
			// directly by its number; id 3 with number 10 matches the entry "310". That row then
			// shows a star and hides the dark overlay.
			for(int i=0;i<ShareNetWork.player.thanhtich.Split(':').Length;i++)
			{
				if((""+ShareNetWork.arrthanhtich[a].id+""+ShareNetWork.arrthanhtich[a].number).Equals(ShareNetWork.player.thanhtich.Split(':')[i])){
					GameObject sstar = newObject.transform.Find("sstar").gameObject;
					sstar.GetComponent<UISprite>().spriteName="star";
					sbgtoi.SetActive(false);
				}
			}
			
		}
	}
	
	/// <summary>
	/// Hides all four panels, resets all tab sprites, and then highlights the chosen tab; only tab
	/// 0 destroys its rows here, while the other tabs clear theirs in their own methods.
	/// </summary>
	private void  setactivebutton (int num){
		Thongtin.SetActive(false);
		Thuong.SetActive(false);
		KhuyenMai.SetActive(false);
		ThanhTich.SetActive(false);
		
		btnThongtin.GetComponent<UISprite>().spriteName="thongtin";
		btnThuong.GetComponent<UISprite>().spriteName="thuong";
		btnKhuyenmai.GetComponent<UISprite>().spriteName="khuyenmai";
		btnThanhtich.GetComponent<UISprite>().spriteName="thanhtich";
		
		if(num==0){
			btnThongtin.GetComponent<UISprite>().spriteName="thongtin_click";
			for ( int a = 0; a < arrItemThongtin.Count; a++) {
				Destroy (arrItemThongtin[a] as GameObject);
			}
			arrItemThongtin.Clear();
		}
		else if(num==1){
			btnThuong.GetComponent<UISprite>().spriteName="thuong_click";
			
		}
		else if(num==2){
			btnKhuyenmai.GetComponent<UISprite>().spriteName="kmai_click";
			
		}
		else if(num==3){
			btnThanhtich.GetComponent<UISprite>().spriteName="thanhtich_click";
		}
	}
	
	/// <summary>
	/// The else-if chain handles one action per frame, and Escape always comes first.
	/// </summary>
	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape) ) {
			CallBack();
		}
		else if(iscallnapgold){
			ListAudio.numsound.Add("3");
			ShareNetWork.iApps = 1;
			
			for ( int a = 0; a < arrItemThongtin.Count; a++) {
				Destroy (arrItemThongtin[a] as GameObject);
			}
			arrItemThongtin.Clear();
			for ( int a = 0; a < arrItemKhuyenMai.Count; a++) {
				Destroy (arrItemKhuyenMai[a] as GameObject);
			}
			arrItemKhuyenMai.Clear();
			
			for ( int a = 0; a < arrItemThanhTich.Count; a++) {
				Destroy (arrItemThanhTich[a] as GameObject);
			}
			arrItemThanhTich.Clear();
			
			for ( int a = 0; a < arrItemThuong.Count; a++) {
				Destroy (arrItemThuong[a] as GameObject);
			}
			arrItemThuong.Clear();
			
			ShareNetWork.iCallShop = 1;
			AutoFade.LoadLevel("Shop", 0.5f, 0.2f, Color.clear);
		}
		else if(iscallmuagay){
			ListAudio.numsound.Add("3");
			ShareNetWork.iApps = 1;
			for ( int a = 0; a < arrItemThongtin.Count; a++) {
				Destroy (arrItemThongtin[a] as GameObject);
			}
			arrItemThongtin.Clear();
			for ( int a = 0; a < arrItemKhuyenMai.Count; a++) {
				Destroy (arrItemKhuyenMai[a] as GameObject);
			}
			arrItemKhuyenMai.Clear();
			
			for ( int a = 0; a < arrItemThanhTich.Count; a++) {
				Destroy (arrItemThanhTich[a] as GameObject);
			}
			arrItemThanhTich.Clear();
			
			for ( int a = 0; a < arrItemThuong.Count; a++) {
				Destroy (arrItemThuong[a] as GameObject);
			}
			arrItemThuong.Clear();
			
			ShareNetWork.iCallShop = 3;
			AutoFade.LoadLevel("Shop", 0.5f, 0.2f, Color.clear);
		}
		else if(isdeletethongtin){
			isdeletethongtin=false;
			for ( int a = 0; a < arrItemThongtin.Count; a++) {
				Destroy (arrItemThongtin[a] as GameObject);
			}
			arrItemThongtin.Clear();
			CallTabThongtin();
		}
		//nhan thuong
		else if(inhantthuong>=0){
			Thuong thuong = ShareNetWork.player.vThuong[inhantthuong];
			Message gmessage = new Message(68);
			myIO.writeInt(thuong.id, gmessage);
			myIO.writeLong(thuong.money, gmessage);
			myIO.writeLong(thuong.jewel, gmessage);
			ShareNetWork.session.itsMessenger.setNhanThuongListener(this);
			ShareNetWork.session.sendMessageTCP(gmessage);
			ShareNetWork.player.vThuong.RemoveAt(inhantthuong);
			
			CallTabThuong();
			inhantthuong=-1;
		}
		else if(isdonenhanthuong){
			isdonenhanthuong=false;
			ShareNetWork.player.moneys += moneynhanthuong;
			ShareNetWork.player.moneyearn += moneynhanthuong;
			ShareNetWork.player.jewel += jewelnhanthuong;
			if(ShareNetWork.player.moneys>ShareNetWork.player.moneymax){
				ShareNetWork.player.moneymax = ShareNetWork.player.moneys;
			}
			MessagePublic.tvmessage=VN.nhanthuongthanhcong;
			MessagePublic.iscallmessage=true;
		}
		else if(isexceptionnhanthuong){
			isexceptionnhanthuong=false;
			MessagePublic.tvmessage=messexceptionnhanthuong;
			MessagePublic.iscallmessage=true;
		}
		
	}
	
	/// <summary>
	/// While a message detail is open, Back returns to a freshly rebuilt list; otherwise it loads
	/// the Game scene with iGameOver set to 2.
	/// </summary>
	public void CallBack () {
		ListAudio.numsound.Add("3");
		if(detailthongtin){
			detailthongtin=false;
			DetailThongTin.SetActive(false);
			ScrollviewThongtin.SetActive(true);
			for ( int a = 0; a < arrItemThongtin.Count; a++) {
				Destroy (arrItemThongtin[a] as GameObject);
			}
			arrItemThongtin.Clear();
			CallTabThongtin();
		}
		else{
			ShareNetWork.iGameOver=2;
			AutoFade.LoadLevel("Game", 0.5f, 0.2f, Color.clear);	
		}
		
	}
	
	/// <summary>
	/// Only stores the result; Update applies it to the player on a later frame.
	/// </summary>
	public virtual  void donenhanthuong ( int id ,   long money ,   long jewel  ){
		isdonenhanthuong=true;
		idnhanthuong=id;
		moneynhanthuong=money;
		jewelnhanthuong=jewel;
	}
	/// <summary>
	/// Only stores the message; Update shows it on a later frame.
	/// </summary>
	public virtual  void exceptionnhanthuong ( string  mess  ){
		isexceptionnhanthuong=true;
		messexceptionnhanthuong=mess;
	}
}
