/*
 * Drives the settings screen: OnEnable paints the invite checkbox, the music toggle and the three
 * login buttons from PlayerPrefs and ShareNetWork, and the button handlers send LOGOUT or
 * doimatkhau messages over ShareNetWork.session. The server answers through the logoutListener and
 * doimatkhauListener callbacks at the bottom, which only set isLogout, isdoimatkhau and
 * messdoimatkhau. Update reads those fields on a later frame and does the scene load or dialog
 * close. Most handlers queue a sound code on ListAudio.numsound and leave scene changes to
 * AutoFade.LoadLevel.
 */
using UnityEngine;
using UnityPluginForWindowsPhone;
public class SettingControl : MonoBehaviour, doimatkhauListener,logoutListener { 
	public GameObject ButtonFace;
	public GameObject ButtonGoogle;
	public GameObject ButtonQuest;
	public GameObject ButtonUser;
	public GameObject ButtonMoreGame;
	public GameObject ButtonRepass;
	public GameObject ButtonSound;
	public GameObject ButtonNgonNgu;
	public GameObject DialogRepass;
	public GameObject ButtonMusic;
	public GameObject tvoldpass;
	public GameObject tvnewpass;
	public GameObject tvrenewpass;
	public GameObject sCInviteTatTay;
	/// <summary>
	/// Set by donelogout, or by calllogin when offline; Update consumes it once, resets it and
	/// loads the Game scene.
	/// </summary>
	bool isLogout=false;
	/// <summary>
	/// 0 means nothing pending, 1 a done reply, 2 an exception reply; messdoimatkhau holds the text
	/// to show for either.
	/// </summary>
	int isdoimatkhau=0;
	string messdoimatkhau="";

	public GoogleAnalyticsV3 sgoogleanalytics;
	public GameObject sStreem;
	public GameObject sVolume;
	public GameObject spivotvolumeon;
	public GameObject spivotvolumeoff;
	
	string cap=VN.duongcohuyenao;
	string des=VN.gamebiadinhcao;
	void Start () {

	}
	
	void OnEnable(){
		sgoogleanalytics.LogScreen("SETTING Scene");

		ListAudio.numsound.Add("100");
		
		ShareNetWork.isshowdialogpublic=false;
		// The pref defaults to 1, so a player who never toggled it sees the box checked.
		if(PlayerPrefs.GetInt("checkinvitetattay",1)==1){
			sCInviteTatTay.GetComponent<UISprite>().spriteName="check";
		}else{
			sCInviteTatTay.GetComponent<UISprite>().spriteName="check_but";
		}
		if(!ShareNetWork.isMusic){
			ButtonMusic.GetComponent<UISprite>().spriteName="rung_un";
			sVolume.GetComponent<UISprite>().spriteName="sound_off";
			sStreem.transform.position=spivotvolumeoff.transform.position;
		}else{
			ButtonMusic.GetComponent<UISprite>().spriteName="rung";
			sVolume.GetComponent<UISprite>().spriteName="sound";
			sStreem.transform.position=spivotvolumeon.transform.position;
		}


		ShareNetWork.iApps=16;
		isLogout=false;
		isdoimatkhau=0;
		
		// All three login buttons get their plain sprites first, so only the one matching ilogin
		// (0 Face, 2 Quest, 1 User) is highlighted; any other ilogin value leaves none
		// highlighted.
		ButtonFace.GetComponent<UISprite>().spriteName="caidat_11";
		ButtonQuest.GetComponent<UISprite>().spriteName="caidat_a_11-26";
		ButtonUser.GetComponent<UISprite>().spriteName="caidat_a_11-32";
		if(ShareNetWork.player.ilogin==0){
			ButtonFace.GetComponent<UISprite>().spriteName="caidat_a_11";
		}else if(ShareNetWork.player.ilogin==2){
			ButtonQuest.GetComponent<UISprite>().spriteName="caidat_16";
		}else if(ShareNetWork.player.ilogin==1){
			ButtonUser.GetComponent<UISprite>().spriteName="caidat_a_11-30";
		}

	}

	/// <summary>
	/// Undoes DisButton; without it the buttons stay unclickable after DialogRepass closes.
	/// </summary>
	void EnaButton(){
		ButtonFace.GetComponent<BoxCollider>().enabled=true;
		ButtonGoogle.GetComponent<BoxCollider>().enabled=true;
		ButtonQuest.GetComponent<BoxCollider>().enabled=true;
		ButtonUser.GetComponent<BoxCollider>().enabled=true;
		ButtonMoreGame.GetComponent<BoxCollider>().enabled=true;
		ButtonRepass.GetComponent<BoxCollider>().enabled=true;
		ButtonSound.GetComponent<BoxCollider>().enabled=true;
		ButtonNgonNgu.GetComponent<BoxCollider>().enabled=true;
	}
	
	/// <summary>
	/// Turns off the colliders of the eight settings buttons so they can't be pressed behind
	/// DialogRepass.
	/// </summary>
	void DisButton(){
		ButtonFace.GetComponent<BoxCollider>().enabled=false;
		ButtonGoogle.GetComponent<BoxCollider>().enabled=false;
		ButtonQuest.GetComponent<BoxCollider>().enabled=false;
		ButtonUser.GetComponent<BoxCollider>().enabled=false;
		ButtonMoreGame.GetComponent<BoxCollider>().enabled=false;
		ButtonRepass.GetComponent<BoxCollider>().enabled=false;
		ButtonSound.GetComponent<BoxCollider>().enabled=false;
		ButtonNgonNgu.GetComponent<BoxCollider>().enabled=false;
	}
	// Update is called once per frame
	void Update () {
		// Escape is checked first, so on that frame any pending logout or doimatkhau result waits
		// for the next frame.
		if(Input.GetKeyDown(KeyCode.Escape)) { 
			CallBack();
			return;
		}
		if(isLogout){
			isLogout=false;
			ShareNetWork.isBackLogin=true;
			
			ShareNetWork.iGameOver=11;
			AutoFade.LoadLevel("Game",0.5f,0.2f,Color.clear);
			return;
		}
		if(isdoimatkhau!=0){
			MessagePublic.tvmessage=messdoimatkhau;
			MessagePublic.iscallmessage=true;
			// Only a done reply closes the dialog; after an exception the dialog stays open and
			// the buttons stay disabled.
			if(isdoimatkhau==1){
				EnaButton();
				DialogRepass.SetActive(false);
			}
			isdoimatkhau=0;
			return;
		}
	}
	
	public void CallInviteTatTay(){
		if(PlayerPrefs.GetInt("checkinvitetattay",1)==1){
			sCInviteTatTay.GetComponent<UISprite>().spriteName="check_but";
			PlayerPrefs.SetInt("checkinvitetattay",0);
		}else{
			sCInviteTatTay.GetComponent<UISprite>().spriteName="check";
			PlayerPrefs.SetInt("checkinvitetattay",1);
		}
	}
	
	public void CallRePass(){
		ListAudio.numsound.Add("3");
		DisButton();
		DialogRepass.SetActive(true);
	}
	
	public void CallGameKhac(){
		ListAudio.numsound.Add("3");
		Application.OpenURL("https://play.google.com/store/apps/developer?id=Demo+Dev+APP");
	}
	public void CallNo(){
		ListAudio.numsound.Add("3");
		EnaButton();
		DialogRepass.SetActive(false);
	}
	/// <summary>
	/// Only ilogin 1 sends the request, writing the three field values in the order tvoldpass,
	/// tvnewpass, tvrenewpass. The listener is registered before the send so the reply reaches
	/// donedoimatkhau or exceptiondoimatkhau.
	/// </summary>
	public void CallYes(){
		ListAudio.numsound.Add("3");
		if(ShareNetWork.player.ilogin==1){
			Message message=new Message((byte)Command.doimatkhau);
			myIO.writeString(tvoldpass.GetComponent<UIInput>().value.ToString(),message);
			myIO.writeString(tvnewpass.GetComponent<UIInput>().value.ToString(),message);
			myIO.writeString(tvrenewpass.GetComponent<UIInput>().value.ToString(),message);
			ShareNetWork.session.itsMessenger.setDoiMatKhauListener(this);
			ShareNetWork.session.sendMessageTCP(message);
		}else{
			MessagePublic.tvmessage=VN.chihotrotaikhoanzalravan;
			MessagePublic.iscallmessage=true;
		}
	}
	/// <summary>
	/// Each login button sets iSettingLogin only when ilogin differs from its own value (Face:
	/// ilogin 0, iSettingLogin 1; User: 1, 2; Quest: 2, 3). Pressing the button that matches ilogin
	/// still logs out but leaves iSettingLogin as it was.
	/// </summary>
	public void CallSettingFace(){
		ListAudio.numsound.Add("3");
		if(ShareNetWork.player.ilogin!=0){
			ShareNetWork.iSettingLogin=1;
		}
		calllogin();
	}

	public void CallSettingShare(){
		ListAudio.numsound.Add("3");
		// The Face object lives in ShareNative.face across scenes; the first press only creates
		// and initialises it, and later presses call the feed directly.
		if(ShareNative.face!=null){
			ShareNative.face.CallFBFeed(cap,des,"http://media.example:8086/adicons/banner/quang-cao_shareface.jpg");
		}else{
			ShareNative.face=new Face(this,cap,des,"http://media.example:8086/adicons/banner/quang-cao_shareface.jpg");
			ShareNative.face.CallFBInit();
		}
	}
	
	public void CallMoreGame(){
		Application.OpenURL("https://play.google.com/store/apps/developer?id=Demo+Dev+Games");
	}

	public void CallSettingQuest(){
		ListAudio.numsound.Add("3");
		if(ShareNetWork.player.ilogin!=2){
			ShareNetWork.iSettingLogin=3;
		}
		calllogin();
	}

	public void CallSettingUser(){
		ListAudio.numsound.Add("3");
		if(ShareNetWork.player.ilogin!=1){
			ShareNetWork.iSettingLogin=2;
		}
		calllogin();
	}

	/// <summary>
	/// Shared logout step for the three login buttons. When disconnected it sets isLogout itself;
	/// otherwise it sends LOGOUT with the userid and lets donelogout set the flag, so either way
	/// Update does the scene switch. Its sound code is queued after the caller's, so each press
	/// queues two.
	/// </summary>
	void calllogin(){

		ListAudio.numsound.Add("3");
		if(ShareNetWork.disconnect){
			isLogout=true;
		}else{
			Message message=new Message((byte)Command.LOGOUT);
			myIO.writeInt(ShareNetWork.player.userid,message);
			ShareNetWork.session.itsMessenger.setLogoutListner(this);
			ShareNetWork.session.sendMessageTCP(message);
		}
	}
	
	
	/// <summary>
	/// Switches the sprites and sStreem to the off or on look by ShareNetWork.isMusic, stores
	/// settingmusic as the string 0 or 1 and queues sound code 101 or 100.
	/// </summary>
	public void CallMusic(){

		if(ShareNetWork.isMusic){
			ButtonMusic.GetComponent<UISprite>().spriteName="rung_un";
			sVolume.GetComponent<UISprite>().spriteName="sound_off";
			sStreem.transform.position=spivotvolumeoff.transform.position;
			PlayerPrefs.SetString("settingmusic","0");
			ListAudio.numsound.Add("101");
		}else{
			ButtonMusic.GetComponent<UISprite>().spriteName="rung";
			sVolume.GetComponent<UISprite>().spriteName="sound";
			sStreem.transform.position=spivotvolumeon.transform.position;
			PlayerPrefs.SetString("settingmusic","1");
			ShareNetWork.isMusic=true;
			ListAudio.numsound.Add("100");
		}
	}
	
	public void CallBack(){
		ListAudio.numsound.Add("3");
		ShareNetWork.iGameOver=2;
		AutoFade.LoadLevel("Game",0.5f,0.2f,Color.clear);
	}
	public void CallHelp(){
		ListAudio.numsound.Add("3");
		AutoFade.LoadLevel("TroGiup",0.5f,0.2f,Color.clear);
	}

	public virtual void donelogout(){
		isLogout=true;
	}
	public virtual void donedoimatkhau(string mess){
		isdoimatkhau=1;
		messdoimatkhau=mess;
	}
	public virtual void exceptiondoimatkhau(string mess){
		isdoimatkhau=2;
		messdoimatkhau=mess;
	}
}
