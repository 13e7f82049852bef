/*
 * Runs the help screen with three tabs. CallLuatChoi shows the rules in a UniWebView, or built-in
 * text when offline; CallGopY shows the feedback form and CallGioiThieu a third panel. The page's
 * load state lives in the static ShareNetWork.isloadcompleteluatchoi, which OnLoadComplete sets
 * and Update polls to hide the loading indicator. Feedback goes over TCP when logged in and over
 * an HTTP GET to ShareNetWork.feedbackurl when only connected; isfirstsend and last_timesend
 * throttle it.
 */
using UnityEngine;
using System.Collections;
using System.Net;
using System.IO;
using System.Text;
using UnityPluginForWindowsPhone;

public class TroGiupControl : MonoBehaviour{

	public GameObject loaddingluatchoi;
	public GameObject buttonluatchoi;
	public GameObject buttongopy;
	public GameObject buttongioithieu;
	public GameObject obLuatchoi;
	public GameObject obGoiy;
	public GameObject obGioiThieu;
	/// <summary>
	/// True only while the rules tab is selected; CallGopY, CallGioiThieu and CallBack clear it so
	/// that Update leaves the loading indicator alone.
	/// </summary>
	public static bool issceneluatchoi=false;
	/// <summary>
	/// Makes Update hide the indicator once per enable.
	/// </summary>
	private bool isshowluatchoi=false;
	
	//feedback
	bool isfirstsend=true;
	/// <summary>
	/// Time.time of the last send attempt that passed the throttle; -1 until then.
	/// </summary>
	float last_timesend=-1;
	public GameObject webviewscene;
	UniWebView uniweb;
	
	public GameObject FrameListLyDo;
	
	public GameObject buttonlydo;
	public GameObject tvlydoname;
	public GameObject tvnoidung;
	public GameObject tvdefaultcontent;
	
	public GameObject sTop;
	public GameObject sRight;
	public GameObject cCamera; 

	public GoogleAnalyticsV3 sgoogleanalytics;


	/// <summary>
	/// On first activation OnEnable runs before Start, while uniweb is still null, so Start makes
	/// the first CallLuatChoi call; later re-enables go through OnEnable.
	/// </summary>
	void Start () {
		uniweb=webviewscene.GetComponent<UniWebView>();
		uniweb.OnLoadComplete+=OnLoadComplete;
		// The marker objects' positions are overwritten with their screen points in pixels, and
		// the insets then frame the web view between sTop's corner (top-left) and sRight's
		// (bottom-right). For a 1280x720 screen with sTop at (100,650) and sRight at (1180,80):
		// top 70, left 100, bottom 80, right 100.
		sRight.transform.position=cCamera.GetComponent<Camera>().WorldToScreenPoint(sRight.transform.position);
		sTop.transform.position=cCamera.GetComponent<Camera>().WorldToScreenPoint(sTop.transform.position);
	
		uniweb.insets.bottom=(int)sRight.transform.position.y;
		uniweb.insets.top=(int)(Screen.height-sTop.transform.position.y);
		uniweb.insets.left=(int)sTop.transform.position.x;
		uniweb.insets.right=(int)(Screen.width-sRight.transform.position.x);
		CallLuatChoi();
	}
	void OnEnable(){
		sgoogleanalytics.LogScreen("TRO GIUP Scene");
		ShareNetWork.isshowdialogpublic=false;
		isshowluatchoi=false;
		issceneluatchoi=true;
		
		last_timesend=-1;
		isfirstsend=true;

		if(uniweb!=null){
			CallLuatChoi();
		}
	}
	
	void Update(){
		if(Input.GetKeyDown(KeyCode.Escape)) { 
			CallBack();
			return;
		}
		if(ShareNetWork.isloadcompleteluatchoi && !isshowluatchoi && issceneluatchoi){
			isshowluatchoi=true;
			loaddingluatchoi.SetActive(false);
		}
	}
	

	private void normalbutton(){
		buttonluatchoi.GetComponent<UISprite>().spriteName="luatchoi";
		buttongopy.GetComponent<UISprite>().spriteName="gopy";
		buttongioithieu.GetComponent<UISprite>().spriteName="gioithieu";
		obLuatchoi.SetActive(false);
		obGoiy.SetActive(false);
		obGioiThieu.SetActive(false);
	}
	
	public void CallLuatChoi () {
		issceneluatchoi=true;normalbutton();
		
		buttonluatchoi.GetComponent<UISprite>().spriteName="luatchoi_click";
		
		obLuatchoi.SetActive(true);
		// A page that has already loaded is simply shown again; otherwise the loading indicator
		// stays up until Update sees the load flag or OnLoadComplete reports failure.
		if(ShareNetWork.IsConnected()){
			if(ShareNetWork.isloadcompleteluatchoi){
				uniweb.Show();
			}else{
				loaddingluatchoi.SetActive(true);
				uniweb.Load();
			}
		}else{
			loaddingluatchoi.SetActive(false);
			tvdefaultcontent.SetActive(true);
		}
	}
	
	/// <summary>
	/// The rules page has loaded, or failed to: then the built-in text shows, as offline.
	/// </summary>
	void OnLoadComplete(UniWebView webView, bool success, string errorMessage){
		ShareNetWork.isloadcompleteluatchoi=success;
		if(!success){
			loaddingluatchoi.SetActive(false);
			tvdefaultcontent.SetActive(true);
		}
	}
	
	public void CallGopY(){
		issceneluatchoi=false;
		normalbutton();

		buttongopy.GetComponent<UISprite>().spriteName="gopy_click";
		obGoiy.SetActive(true);
		// The web view is hidden only when it loaded, since only then did CallLuatChoi show it.
		if(ShareNetWork.isloadcompleteluatchoi){
			uniweb.Hide();
		}
	}
	
	public void CallGioiThieu(){
		issceneluatchoi=false;
		normalbutton();

		
		buttongioithieu.GetComponent<UISprite>().spriteName="gioithieu_click";
		obGioiThieu.SetActive(true);
		if(ShareNetWork.isloadcompleteluatchoi){
			uniweb.Hide();
		}
	}
	
	
	//feedback
	public void CallListLyDo(){
		buttonlydo.GetComponent<UISprite>().spriteName="list_click";
		// The content input is made unclickable while the reason list is open; each reason handler
		// below sets the label and turns the input back on.
		tvnoidung.GetComponent<BoxCollider>().enabled=false;
		FrameListLyDo.SetActive(true);
	}
	
	public void callilove(){
		buttonlydo.GetComponent<UISprite>().spriteName="list";
		tvlydoname.GetComponent<UILabel>().text=VN.toithichcothupro;
		tvnoidung.GetComponent<BoxCollider>().enabled=true;
		FrameListLyDo.SetActive(false);
	}
	public void callihate(){
		buttonlydo.GetComponent<UISprite>().spriteName="list";
		tvlydoname.GetComponent<UILabel>().text=VN.toighetcothupro;
		tvnoidung.GetComponent<BoxCollider>().enabled=true;
		FrameListLyDo.SetActive(false);
	}
	
	public void callineed(){
		buttonlydo.GetComponent<UISprite>().spriteName="list";
		tvlydoname.GetComponent<UILabel>().text=VN.toicantrogiup;
		tvnoidung.GetComponent<BoxCollider>().enabled=true;
		FrameListLyDo.SetActive(false);
	}
	public void callicantopen(){
		buttonlydo.GetComponent<UISprite>().spriteName="list";
		tvlydoname.GetComponent<UILabel>().text=VN.toikhongvaochoidc;
		tvnoidung.GetComponent<BoxCollider>().enabled=true;
		FrameListLyDo.SetActive(false);
	}
	public void callnotierror(){
		buttonlydo.GetComponent<UISprite>().spriteName="list";
		tvlydoname.GetComponent<UILabel>().text=VN.thongbaoloi;
		tvnoidung.GetComponent<BoxCollider>().enabled=true;
		FrameListLyDo.SetActive(false);
	}
	public void calliup(){
		buttonlydo.GetComponent<UISprite>().spriteName="list";
		tvlydoname.GetComponent<UILabel>().text=VN.gopynangcap;
		tvnoidung.GetComponent<BoxCollider>().enabled=true;
		FrameListLyDo.SetActive(false);
	}
	public void callkhac(){
		buttonlydo.GetComponent<UISprite>().spriteName="list";
		tvlydoname.GetComponent<UILabel>().text=VN.lydokhac;
		tvnoidung.GetComponent<BoxCollider>().enabled=true;
		FrameListLyDo.SetActive(false);
	}
	
	public void CallSendServer(){
		// The throttle applies only after a successful send clears isfirstsend. last_timesend is
		// updated on every attempt that gets past here, including empty ones, so after a success
		// at 100 s an empty try at 200 s blocks sends until 500 s.
		if(!isfirstsend && last_timesend>0 && Time.time-last_timesend<300){
			MessagePublic.tvmessage=VN.gopycachnhau5phut;
			MessagePublic.iscallmessage=true;
			return;
		}
		last_timesend=Time.time;
		if(tvnoidung.GetComponent<UIInput>().value.ToString().Equals("")){
			MessagePublic.tvmessage=VN.noidunggopykodetrong;
			MessagePublic.iscallmessage=true;
		}else if(ShareNetWork.isLogin){
			// Over TCP the thanks shows at once, without waiting for a server reply.
			Message message=new Message((byte)Command.FEEDBACK);
			myIO.writeString(ShareNetWork.player.nick,message);
			myIO.writeString(tvlydoname.GetComponent<UILabel>().text.ToString(),message);
			myIO.writeString(tvnoidung.GetComponent<UIInput>().value.ToString(),message);
			ShareNetWork.session.sendMessageTCP(message);
			tvnoidung.GetComponent<UIInput>().value="";
			MessagePublic.tvmessage=VN.camonbangopy;
			MessagePublic.iscallmessage=true;
			isfirstsend=false;
		}else if(ShareNetWork.IsConnected()){
			
			string url=ShareNetWork.feedbackurl+"?type=GY&deviceId="+SystemInfo.deviceUniqueIdentifier
				+"&title="+WWW.EscapeURL(tvlydoname.GetComponent<UILabel>().text.ToString())
				+"&content="+WWW.EscapeURL(tvnoidung.GetComponent<UIInput>().value.ToString());


			
			// This request blocks the main thread until the server answers. A server that can't be
			// reached, an error status or a reply without a ':' reports the send as failed.
			try{
			HttpWebRequest Get=(HttpWebRequest)WebRequest.Create(url);
			HttpWebResponse Response =(HttpWebResponse)Get.GetResponse();
			if(Response.StatusCode==HttpStatusCode.OK){
				Stream Answer=Response.GetResponseStream();
				StreamReader _Answer=null;
				if(Response.CharacterSet==null){
					_Answer=new StreamReader(Answer,Encoding.UTF8);
				}else{
					_Answer=new StreamReader(Answer,Encoding.UTF8);
				}
				
				string _Answer1=_Answer.ReadToEnd();
				// Success means the text after the first ':' is exactly 1}: for example, {"ok":1}
				// splits into {"ok" and 1}. A reply with more colons has only its second piece
				// compared.
				if(_Answer1.Split(':')[1].Equals("1}")){
					isfirstsend=false;
					tvnoidung.GetComponent<UIInput>().value="";
					MessagePublic.tvmessage=VN.camonbangopy;
					MessagePublic.iscallmessage=true;
				}else{
					MessagePublic.tvmessage=VN.guigopykhongthanhcong;
					MessagePublic.iscallmessage=true;
				}
				Response.Close();
				_Answer.Close();
			}
			}catch(System.Exception){
				MessagePublic.tvmessage=VN.guigopykhongthanhcong;
				MessagePublic.iscallmessage=true;
			}
			
		}else{
			MessagePublic.tvmessage=VN.chuaketnoimangvuilongketnoidesudung;
			MessagePublic.iscallmessage=true;
		}
	}
	private IEnumerator WaitForRequest(WWW www)
	{
		yield return www;
		if (www.error == null)
		{
			MessagePublic.tvmessage=VN.camonbangopy;
			MessagePublic.iscallmessage=true;
		}
		else
		{
			MessagePublic.tvmessage=VN.guigopykhongthanhcong;
			MessagePublic.iscallmessage=true;
		}
	}

	/// <summary>
	/// Coroutines are stopped and issceneluatchoi is cleared before leaving; logged-in players
	/// return to Setting, others to Game with iGameOver 11.
	/// </summary>
	public void CallBack(){

		StopAllCoroutines();
		issceneluatchoi=false;
		if(ShareNetWork.isLogin){
			AutoFade.LoadLevel("Setting",0.5f,0.2f,Color.clear);
		}else{
			ShareNetWork.iGameOver=11;
			AutoFade.LoadLevel("Game",0.5f,0.2f,Color.clear);
		}
	}
}
