using System;
using System.Collections;
using UnityEngine;
using UnityPluginForWindowsPhone;
/// <summary>
/// The lobby's cue shop (FrameBuyStick): a row for each cue of data_stick. A cue not owned is bought
/// and an owned one put in use with message 70 [u8 1 buy or 0 use, i32 stick id]; the answer comes
/// back on 70 to the listener callbacks, which only set flags for Update, as on the table's shop.
/// </summary>
public class ShopStickControl : MonoBehaviour, buystickListener {
	public GameObject FrameShop;
	public GameObject FrameBuyStick;
	public GameObject StickGrid;
	public GameObject itemstick;
	public GameObject tvMoneyStick;
	public GameObject tvJewelStick;

	private ArrayList arrItemStick = new ArrayList();
	private bool ismuathanhcong = false;
	private bool ismualoi = false;
	private string messmua = null;

	void OnEnable(){
		ShareNetWork.iCallShop = 0;
		ShareNetWork.isshowdialogpublic = false;
		CallStickShop();
	}

	void Update(){
		if(ismualoi){
			ismualoi = false;
			MessagePublic.tvmessage = messmua;
			MessagePublic.iscallmessage = true;
		}else if(ismuathanhcong){
			ismuathanhcong = false;
			if(messmua != null){
				MessagePublic.tvmessage = messmua;
				MessagePublic.iscallmessage = true;
			}
			CallStickShop();
		}else if(Input.GetKeyDown(KeyCode.Escape)){
			CallBack();
		}
	}

	/// <summary>
	/// Rebuilds the rows: name, price (the jewel chip "kcuong" when it costs jewels) and the button
	/// sprite of an owned cue, "dung" in use and "sd" to use, as on the table's shop.
	/// </summary>
	private void CallStickShop(){
		tvMoneyStick.GetComponent<UILabel>().text = "" + ShareNetWork.player.moneys;
		tvJewelStick.GetComponent<UILabel>().text = "" + ShareNetWork.player.jewel;
		for(int i = 0; i < arrItemStick.Count; i++){
			Destroy(arrItemStick[i] as GameObject);
		}
		arrItemStick.Clear();
		for(int i = 0; i < ShareNetWork.arrStick.Count; i++){
			GameObject obj = Instantiate(itemstick) as GameObject;
			obj.name = "itemstick" + i;
			obj.transform.parent = StickGrid.transform;
			obj.transform.localScale = new Vector3(1, 1, 1);
			obj.transform.localPosition = new Vector3(0, -i * 80, 0);
			arrItemStick.Add(obj);
			obj.transform.Find("tvname").gameObject.GetComponent<UILabel>().text = ShareNetWork.arrStick[i].name;
			if(ShareNetWork.arrStick[i].jewel > 0){
				obj.transform.Find("schip").gameObject.GetComponent<UISprite>().spriteName = "kcuong";
				obj.transform.Find("tvmoney").gameObject.GetComponent<UILabel>().text = "" + ShareNetWork.arrStick[i].jewel;
			}else{
				obj.transform.Find("tvmoney").gameObject.GetComponent<UILabel>().text = "" + ShareNetWork.arrStick[i].money;
			}
			int state = stickstate(ShareNetWork.arrStick[i].id);
			if(state >= 0){
				obj.transform.Find("sbuy").gameObject.GetComponent<UISprite>().spriteName = state == 1 ? "dung" : "sd";
			}
		}
	}

	/// <summary>
	/// The cue's entry in shopstick ("id&amp;state" joined by ':'): 1 in use, 0 owned, -1 not owned.
	/// </summary>
	private int stickstate(int id){
		foreach(string s in ShareNetWork.player.shopstick.Split(':')){
			if(Convert.ToInt16(s.Split('&')[0]) == id){
				return Convert.ToInt16(s.Split('&')[1]);
			}
		}
		return -1;
	}

	/// <summary>
	/// The row's button: below the cue's level only the message; the cue in use does nothing.
	/// </summary>
	public void CallBuyStick(int i){
		ListAudio.numsound.Add("3");
		if(ShareNetWork.player.getLevel() < ShareNetWork.arrStick[i].level){
			MessagePublic.tvmessage = VN.banchuaducapdodesudunggaynay;
			MessagePublic.iscallmessage = true;
			return;
		}
		int state = stickstate(ShareNetWork.arrStick[i].id);
		if(state == 1){
			return;
		}
		Message msg = new Message(70);
		myIO.writeByte(state == 0 ? 0 : 1, msg);
		myIO.writeInt(ShareNetWork.arrStick[i].id, msg);
		ShareNetWork.session.itsMessenger.setBuyStickListener(this);
		ShareNetWork.session.sendMessageTCP(msg);
	}

	public void CallBack(){
		ListAudio.numsound.Add("3");
		FrameBuyStick.SetActive(false);
		FrameShop.SetActive(true);
	}

	/// <summary>
	/// The price paid comes back and is taken off here; the cue bought is the one in use.
	/// </summary>
	public void donebuystick(int id, long money, string shopstick, string mess){
		ShareNetWork.player.moneys -= money;
		ShareNetWork.player.shopstick = shopstick;
		ShareNetWork.player.idstick = id;
		messmua = mess;
		ismuathanhcong = true;
	}

	public void donebuystickbyjewel(int id, long jewel, string shopstick, string mess){
		ShareNetWork.player.jewel -= jewel;
		ShareNetWork.player.shopstick = shopstick;
		ShareNetWork.player.idstick = id;
		messmua = mess;
		ismuathanhcong = true;
	}

	public void doneusingstick(int id, string shopstick){
		ShareNetWork.player.shopstick = shopstick;
		ShareNetWork.player.idstick = id;
		messmua = null;
		ismuathanhcong = true;
	}

	public void exceptionbuystick(string mess){
		messmua = mess;
		ismualoi = true;
	}
}
