/*
 * Drives the startup screen. Awake drops to quality level 0 on devices reporting under 600 MB of
 * memory and creates the shared sound queue. Start resets the ShareNetWork send flags, asks the
 * Android activity for campaign and network status, restores the music setting, loads the stick
 * catalogue once, and then shows the frames chosen by ShareNetWork.iGameOver. A fresh login runs
 * doWWW, which reads the port and connects. Update repeats the campaign request while sref is
 * empty, and sendcampain and sendstatusnetwork store the values they are passed.
 */
using UnityEngine;
using UnityPluginForWindowsPhone;
using System;
using System.Collections;
using LitJson;

public class Control : MonoBehaviour
{
	public	GameObject FramePublic;
	public	GameObject FrameLogin;
	public	GameObject FrameGameOver;
	public	GameObject FrameGameOverTatTay;

	public	GameObject sPublicLogo;

	public	GameObject FrameMenu;
	public	GameObject ScrollMenu;

	public	GameObject Bottom;
	public	GameObject TopTotalMoney;

	public	GameObject FrameTour;
	public	GameObject ScrollTour;

	public	GameObject FrameSimple;
	public	GameObject ScrollSimple;

	public GameObject sq;
	
	public Camera ca;
	private TextAsset srcstick;

	public GameObject FrameReconnect;
	public GameObject sBgReconnect;

	void  Awake ()
	{
		if(SystemInfo.systemMemorySize < 600)
		{
			QualitySettings.SetQualityLevel(0);
		}
		FramePublic.SetActive(true);
		// This is created here so that Start can add to it. ListAudio reads and drains this same
		// static list, and recreating it drops any sounds still queued.
		ListAudio.numsound = new System.Collections.ArrayList();
	}

	private float last_timesend;
	private string sref;
	private int numcallnative;

	// Use this for initialization
	void Start ()
	{
		ShareNetWork.send110 = false;
		ShareNetWork.send115 = false;;
		ShareNetWork.send112 = false;;
		ShareNetWork.send111 = false;
		ShareNetWork.send113 = false;

		ShareNetWork.vaoscenetournament = false;

		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call("getCampain");
		jo.Call("getStatusNetWork");
		last_timesend = Time.time;
		sref = string.Empty;
		numcallnative = 0;

		// With no saved setting, the default "1" turns music on. The "100" code queued here makes
		// ListAudio start the background track.
		if(PlayerPrefs.GetString("settingmusic", "1").Equals("1"))
		{
			ShareNetWork.isMusic = true;
			ListAudio.numsound.Add("100");
		}
		else
		{
			ShareNetWork.isMusic = false;
		}

		ShareNetWork.oldthongtin = PlayerPrefs.GetString("oldthongtin", "0");
		ShareNetWork.oldkhuyenmai = PlayerPrefs.GetString("oldkhuyenmai", "0");

		// arrStick is static, so data_stick is parsed only on the first load or after the list has
		// been emptied.
		if(ShareNetWork.arrStick == null || 
		   ShareNetWork.arrStick.Count == 0)
		{
			
			ShareNetWork.arrStick = new System.Collections.Generic.List<OStick>();
			srcstick = (TextAsset)Resources.Load("data_stick", typeof(TextAsset));
			
			JsonData itemData = JsonMapper.ToObject(srcstick.text);
			
			for (int i = 0; i < itemData["stick"].Count; i++)
			{		
				// Convert.ToInt16 throws on non-numeric text or on values outside -32768 to 32767.
				// Money and jewel pass through ToInt32 before widening to long. Any bad entry
				// therefore ends Start before a frame is chosen.
				int id = Convert.ToInt16(itemData["stick"][i]["id"].ToString()) ;
				string nameeng = itemData["stick"][i]["nameeng"].ToString();
				long money =  Convert.ToInt32(itemData["stick"][i]["money"].ToString());
				long jewel =  Convert.ToInt32(itemData["stick"][i]["jewel"].ToString());
				string image =  itemData["stick"][i]["image"].ToString();
				
				int sucmanh = Convert.ToInt16(itemData["stick"][i]["sucmanh"].ToString());
				int duongdan = Convert.ToInt16(itemData["stick"][i]["duongdan"].ToString());
				int doxoay = Convert.ToInt16(itemData["stick"][i]["doxoay"].ToString());
				int level  = Convert.ToInt16(itemData["stick"][i]["level"].ToString());
				
				ShareNetWork.arrStick .Add (new OStick(id, nameeng , money, jewel, image , sucmanh, duongdan, doxoay,level));
			}
		}

		// 0 means a fresh login with the port fetch, and 1 and 10 show the two game-over frames.
		// 2, 3 and 4 show FrameMenu, FrameSimple or FrameTour with their scroll, Bottom and
		// TopTotalMoney. 5 shows reconnect and clears isLogin, and 11 shows login without
		// fetching. Any other value activates nothing beyond FramePublic.
		if(ShareNetWork.iGameOver == 0)
		{
			ShareNetWork.isdoccongxong = false;
			
			FrameLogin.SetActive(true);
			sPublicLogo.SetActive(true);

			ShareNetWork.isloadcompleteluatchoi = false;

			StartCoroutine(doWWW());
		}
		else if(ShareNetWork.iGameOver == 1)
		{
			sPublicLogo.SetActive(false);
			FrameGameOver.SetActive(true);
		}
		else if(ShareNetWork.iGameOver == 2)
		{
			FrameLogin.SetActive(false);
			FrameMenu.SetActive(true);
			ScrollMenu.SetActive(true);
			Bottom.SetActive(true);
			TopTotalMoney.SetActive(true);
		}
		else if(ShareNetWork.iGameOver == 3)
		{
			FrameLogin.SetActive(false);
			FrameSimple.SetActive(true);
			ScrollSimple.SetActive(true);
			Bottom.SetActive(true);
			TopTotalMoney.SetActive(true);
		}
		else if(ShareNetWork.iGameOver == 4)
		{
			FrameLogin.SetActive(false);
			FrameTour.SetActive(true);
			ScrollTour.SetActive(true);
			Bottom.SetActive(true);
			TopTotalMoney.SetActive(true);
		}
		else if(ShareNetWork.iGameOver == 5)
		{
			FrameReconnect.SetActive(true);
			sBgReconnect.SetActive(false);
		
			ShareNetWork.isLogin = false;

		}else if(ShareNetWork.iGameOver == 10)
		{
			sPublicLogo.SetActive(false);

			FrameGameOverTatTay.SetActive(true);
		}
		else if(ShareNetWork.iGameOver == 11)
		{
			FrameLogin.SetActive(true);
			sPublicLogo.SetActive(true);
		}
	}

	IEnumerator  doWWW ()
	{
		string url = ShareNetWork.porturl;

		WWW www = new WWW(url);
		yield return www;
		
		// A failed or empty download keeps the ShareNetWork.port already set.
		if(www != null && www.text != null && ! www.text.Equals(string.Empty))
		{	
			// Expects "host:port" text and uses the part after the first colon; other text keeps
			// the current port.
			string[] parts = www.text.Split(new char[]
			                                             {
				':'
			});
			int parsedPort;
			if(parts.Length > 1 && int.TryParse(parts[1], out parsedPort))
			{
				ShareNetWork.port = parsedPort;
			}
		}
		
		if(ShareNetWork.IsConnected())
		{
			ShareNetWork.connectServer();
		}
		// This is set once the attempt is over, whether or not a port was read or a connection was
		// started.
		ShareNetWork.isdoccongxong = true;
	}

	// Update is called once per frame
	void  Update ()
	{
		// The call in Start counts as the first request. This adds at most three retries spaced
		// over 2 seconds apart, at about 2, 4 and 6 seconds, and stops early once sendcampain
		// stores a non-empty channel.
		if(sref.Equals(string.Empty) && (Time.time - last_timesend) > 2 && numcallnative < 3)
		{
			last_timesend = Time.time;
			numcallnative++;

			AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
			jo.Call("getCampain");
		}
	}

	public void sendstatusnetwork(string status)
	{
		// Only "1" means connected, and any other text, including empty, clears the flag. A null
		// argument throws.
		if(status.Equals("1"))
		{
			ShareNetWork.statusnetwork = true;
		}
		else
		{
			ShareNetWork.statusnetwork = false;
		}
	}

	public void sendcampain(string channel)
	{
		// An empty channel leaves sref empty, so Update keeps retrying within its limit, and
		// ShareNetWork.channel falls back to channelCode.channel.
		sref = channel;
		if(channel.Equals(string.Empty))
		{
			ShareNetWork.channel = channelCode.channel;
		}
		else
		{
			ShareNetWork.channel = channel;
		}
	}
}
