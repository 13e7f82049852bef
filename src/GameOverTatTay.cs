/*
 * Runs the result screen after a two-player match and hands control either back to play or to the
 * menu. Start builds the share caption and text and, when table.tattay is set, credits the pot and
 * arms a 20-second automatic return; otherwise it runs a countdown that reloads "GamePlayScene".
 * OnEnable fills in names, levels and avatars and, for a tattay result, starts CallWin, which
 * moves six chip objects to the winner's avatar; completeWinChip and then setFalseTotal reveal the
 * bottom buttons. Messenger callbacks only store values or raise flags, and Update applies them at
 * most one per frame through an else-if chain that also sends a heartbeat.
 */
using UnityEngine;
using System.Collections;
using UnityPluginForWindowsPhone;

/// <summary>
/// Start registers this object with the session messenger as chat, noreplay and start-game
/// listener.
/// </summary>
public class GameOverTatTay : MonoBehaviour, noreplayListener, startgameListener, levelupListener, chatListener
{
	public GameObject sTotalMoney, sLogoPublic, tvmyJewel, tvratio, tvwaitstartgame, sBack, sWin, pivot01, pivot02, particle01, paticle02, totalchip1, totalchip2, totalchip3, totalchip4, totalchip5, totalchip6, tvtotalchip;
	public GameObject AvatarYou, AvatarOther, tvmyMoney, sTotal, sButtomGameOver, sFrameChat, FrameGameOver, TopLogoGameOver, TopMenuLogo, FrameMenu, ScrollMenu, TopTotalMoney, Bottom;
	public GameObject tvtitledialoglevelup, sDialogLevelup;
	public GameObject MessYou, tvMessYou, MessOther, tvMessOther;
	/// <summary>
	/// Flags raised by the listener callbacks or by coroutines and cleared by Update once handled,
	/// so screen changes happen inside Update.
	/// </summary>
	private bool isreadynewgame, isstartgame, isreconnectdi, isnoreplay, issendroiban, islencaproikia, iskhonglencapdau, isshowdialoglevelup;
	/// <summary>
	/// Time.time stamps in seconds; -1 means "not set", and Update only tests a timer once it is
	/// above zero.
	/// </summary>
	private float last_timebackgame, last_overtime, last_timechoitieptattay, lasttimeudpsyn;
	public GameObject youLevel, youName, otherLevel, otherName;
	public Sprite sQuest;
	/// <summary>
	/// Nick received by donenoreplay; Update compares it with the local nick.
	/// </summary>
	private string nicknoreplay;
	/// <summary>
	/// Share caption and text, built only in Start's tattay branch; otherwise they stay null when
	/// the share buttons use them.
	/// </summary>
	private string cap;
	private string des;
	
	/// <summary>
	/// Chat flags and texts written by donechatintable and consumed by Update, which restarts the
	/// matching bubble coroutine.
	/// </summary>
	private bool ismessyou, ismessother, isshowchat;
	private string messyou;
	private string messother;
 
	void Start () {
		ListAudio.numsound.Add("10");
		ListAudio.volumebackground = 0.1f;
		isreadynewgame = false;
    	isstartgame = false;
        isreconnectdi = false;
        issendroiban = false;
		ismessyou = ismessother = false;
		isshowchat = false;
		last_timebackgame = -1;
		last_overtime = -1;
		last_timechoitieptattay = -1;

		sLogoPublic.SetActive(false);
		sTotalMoney.SetActive(true);
		// Shows the two tattay win counters, e.g. 3 and 1 give "3 : 1".
		tvratio.GetComponent<UILabel>().text = ShareNetWork.player.table.iwintattay1 + " : " + ShareNetWork.player.table.iwintattay2;
		if (ShareNetWork.player.table.tattay)
		{
			// On first activation OnEnable runs before Start, so tvmyMoney shows the balance
			// before this credit; completeWinChip refreshes it after the chip animation.
			if (ShareNetWork.player.table.iwin == 0)
				ShareNetWork.player.moneys += ShareNetWork.player.table.money;
			if (ShareNetWork.player.table.iwin == 0)
			{
				// When iwin is 0 the local player won, so whichever seat holds the local nick is
				// named first; e.g. local in seat 0 gives cap = name0 + VN.thang2daucach + name1,
				// and des names seat 0 with table.money Gold.
				if (ShareNetWork.player.table.Listlayer[0].nick.Equals(ShareNetWork.player.nick))
				{
					cap = ShareNetWork.player.table.Listlayer[0].name + VN.thang2daucach + ShareNetWork.player.table.Listlayer[1].name;
					des = VN.trandautattay + ShareNetWork.player.table.Listlayer[0].name + VN.dathangduoc + ShareNetWork.player.table.money + " Gold";
				}
				else
				{
					cap = ShareNetWork.player.table.Listlayer[1].name + VN.thang2daucach + ShareNetWork.player.table.Listlayer[0].name;
					des = VN.trandautattay + ShareNetWork.player.table.Listlayer[1].name + VN.dathangduoc + ShareNetWork.player.table.money + " Gold";
				}
			}
			else
			{
				// Non-zero iwin: the opponent's seat is named first as the winner.
				if (ShareNetWork.player.table.Listlayer[0].nick.Equals(ShareNetWork.player.nick))
				{
					cap = ShareNetWork.player.table.Listlayer[1].name + VN.thang2daucach + ShareNetWork.player.table.Listlayer[0].name;
					des = VN.trandautattay + ShareNetWork.player.table.Listlayer[1].name + VN.dathangduoc + ShareNetWork.player.table.money + " Gold";
				}
				else
				{
					cap = ShareNetWork.player.table.Listlayer[0].name + VN.thang2daucach + ShareNetWork.player.table.Listlayer[1].name;
					des = VN.trandautattay + ShareNetWork.player.table.Listlayer[0].name + VN.dathangduoc + ShareNetWork.player.table.money + " Gold";
				}
			}
			// Starts the 20-second timer after which Update calls CallBack by itself.
			last_overtime = Time.time;
			tvwaitstartgame.SetActive(false);
			particle01.SetActive(true);
			paticle02.SetActive(true);
			sBack.SetActive(true);
		}
		else
		{
			sBack.SetActive(false);
			// Without a tattay result no winner is shown and no back button is offered; the
			// countdown coroutine leads into a new game instead.
			StartCoroutine(CallWaitStartGame());
		}
		ShareNetWork.session.itsMessenger.setChatListener(this);
		ShareNetWork.session.itsMessenger.setNoreplayListener(this);
		ShareNetWork.session.itsMessenger.setStartGameListener(this);
	}
	
	void OnEnable()
	{
		// Resets the heartbeat counters; Update drops the UDP session when sent minus answered
		// exceeds 5.
		ShareNetWork.gui105 = ShareNetWork.nhan105 = 0;
		lasttimeudpsyn = -1;
		ShareNetWork.isshowdialogpublic = false;
		isnoreplay = false;
		islencaproikia = false;
        iskhonglencapdau = false;
        isshowdialoglevelup = false;
        ShareNetWork.iApps = 11;
        ShareNetWork.isdangogameovertattay = true;
        ShareNetWork.guigoitin5roi = false;
		ShareNetWork.startgamenum = -1;
		ShareNetWork.iGameOver = 5;
		tvmyMoney.GetComponent<UILabel>().text = "" + ShareNetWork.player.moneys;
		tvmyJewel.GetComponent<UILabel>().text = "" + ShareNetWork.player.jewel;
		tvtotalchip.GetComponent<UILabel>().text = "" + ShareNetWork.player.table.money;
		youLevel.GetComponent<TextMesh>().text = "" + ShareNetWork.player.getLevel();
        // Name shortening: up to 12 characters is kept whole, else the first word if it is up to
        // 12, else its first 9 characters plus "..". E.g. "Alexandrinaxyz Smith" (20) has a
        // 14-letter first word, giving "Alexandri..".
        youName.GetComponent<TextMesh>().text = ShareNetWork.player.name.Length <= 12 ? ShareNetWork.player.name : ShareNetWork.player.name.Split(' ')[0].Length <= 12 ? ShareNetWork.player.name.Split(' ')[0] : ShareNetWork.player.name.Split(' ')[0].Substring(0, 9) + "..";
        // When the first word equals VN.khach and the second is longer than 6, the label becomes
        // the first word directly followed by the second word's first 4 characters and "..", with
        // no space; index 1 is read only after the first test passes.
        if (ShareNetWork.player.name.Split(' ')[0].Equals(VN.khach) && ShareNetWork.player.name.Split(' ')[1].Length > 6)
            youName.GetComponent<TextMesh>().text = ShareNetWork.player.name.Split(' ')[0] + ShareNetWork.player.name.Split(' ')[1].Substring(0, 4) + "..";
		// A texture cached in ShareNative is reused; otherwise a download starts only when ilogin
		// is 0, and the placeholder sprite stays.
		if (ShareNative.textFb2 != null)
			GetTexture(AvatarYou, ShareNative.textFb2);
		else if (ShareNetWork.player.ilogin == 0)
			StartCoroutine(GetTextureYou(ShareNetWork.player.nick, AvatarYou));
		// Takes the first of the two seats whose nick differs from the local one and stops at it
		// with break.
		for (int i = 0; i < 2; i++)
			if (!ShareNetWork.player.table.Listlayer[i].nick.Equals(ShareNetWork.player.nick))
			{
				otherLevel.GetComponent<TextMesh>().text = "" + ShareNetWork.player.table.Listlayer[i].getLevelOther();
                otherName.GetComponent<TextMesh>().text = ShareNetWork.player.table.Listlayer[i].name.Length <= 12 ? ShareNetWork.player.table.Listlayer[i].name : ShareNetWork.player.table.Listlayer[i].name.Split(' ')[0].Length <= 12 ? ShareNetWork.player.table.Listlayer[i].name.Split(' ')[0] : ShareNetWork.player.table.Listlayer[i].name.Split(' ')[0].Substring(0, 9) + "..";
                if (ShareNetWork.player.table.Listlayer[i].name.Split(' ')[0].Equals(VN.khach) && ShareNetWork.player.table.Listlayer[i].name.Split(' ')[1].Length > 6)
                    otherName.GetComponent<TextMesh>().text = ShareNetWork.player.table.Listlayer[i].name.Split(' ')[0] + ShareNetWork.player.table.Listlayer[i].name.Split(' ')[1].Substring(0, 4) + "..";
				// Seats with login 0 get a downloaded or cached picture; all others show the
				// sQuest sprite.
				if (ShareNetWork.player.table.Listlayer[i].login == 0)
                {
					if (ShareNative.textFbOther != null)
	                    GetTexture(AvatarOther, ShareNative.textFbOther);
					else
						StartCoroutine(GetTextureOther(ShareNetWork.player.table.Listlayer[i].nick, AvatarOther));
                }
				else
				{
					AvatarOther.GetComponent<SpriteRenderer>().sprite = sQuest;
				}
				break;
			}
		// The win marker and the chips go to pivot01 and the local avatar when iwin is 0, else to
		// pivot02 and the opponent.
		if(ShareNetWork.player.table.tattay)
		{
			sWin.SetActive(true);
			if (ShareNetWork.player.table.iwin == 0)
			{
				sWin.transform.position = pivot01.transform.position;
				StartCoroutine(CallWin(true));
			}
			else
			{
				sWin.transform.position = pivot02.transform.position;
				StartCoroutine(CallWin(false));
			}
		}
	}
	
	/// <summary>
	/// Downloads the opponent's Facebook profile picture and keeps the texture in
	/// ShareNative.textFbOther, so later activations reuse it without downloading; the new sprite
	/// keeps the placeholder sprite's rect with a centred pivot.
	/// </summary>
	IEnumerator GetTextureOther(string uid, GameObject avatar)
    {
		WWW url = new WWW("https://graph.facebook.com/" + uid + "/picture?height=135&type=normal&width=135");
        yield return url;
		ShareNative.textFbOther = new Texture2D(128, 128, TextureFormat.DXT1, false);
        url.LoadImageIntoTexture(ShareNative.textFbOther);
        SpriteRenderer sr = avatar.GetComponent<SpriteRenderer>();
        sr.sprite = Sprite.Create(ShareNative.textFbOther, sr.sprite.rect, new Vector2(0.5f, 0.5f));
    }

    /// <summary>
    /// Same as GetTextureOther but for the local player, cached in ShareNative.textFb2.
    /// </summary>
    IEnumerator GetTextureYou(string uid, GameObject avatar)
    {
		WWW url = new WWW("https://graph.facebook.com/" + uid + "/picture?height=135&type=normal&width=135");
        yield return url;
		ShareNative.textFb2 = new Texture2D(128, 128, TextureFormat.DXT1, false);
        url.LoadImageIntoTexture(ShareNative.textFb2);
        SpriteRenderer sr = avatar.GetComponent<SpriteRenderer>();
        sr.sprite = Sprite.Create(ShareNative.textFb2, sr.sprite.rect, new Vector2(0.5f, 0.5f));
    }
	
	/// <summary>
	/// Replaces the sprite with one cut from an already loaded texture, using the current sprite's
	/// rect.
	/// </summary>
	void GetTexture(GameObject a, Texture2D t)
	{
		SpriteRenderer sra = a.GetComponent<SpriteRenderer>();
        sra.sprite = Sprite.Create(t, sra.sprite.rect, new Vector2(0.5f, 0.5f));
	}
	
	/// <summary>
	/// Waits 2.5 s so the result is seen, then clears and hides the pot label and moves the six
	/// chips over 2 s to fixed offsets around the winner's avatar (p true means the local avatar).
	/// </summary>
	IEnumerator CallWin(bool p)
	{
		yield return new WaitForSeconds(2.5f);
		tvtotalchip.GetComponent<UILabel>().text = "0";
		tvtotalchip.SetActive(false);
		if (p)
		{
			iTween.MoveTo(totalchip1, new Vector3(AvatarYou.transform.position.x - 0.2f, AvatarYou.transform.position.y - 0.5f, AvatarYou.transform.position.z), 2f);
			iTween.MoveTo(totalchip2, new Vector3(AvatarYou.transform.position.x - 0.15f, AvatarYou.transform.position.y - 0.21f, AvatarYou.transform.position.z), 2f);
			iTween.MoveTo(totalchip3, new Vector3(AvatarYou.transform.position.x, AvatarYou.transform.position.y - 0.1f, AvatarYou.transform.position.z), 2f);
			iTween.MoveTo(totalchip4, new Vector3(AvatarYou.transform.position.x + 0.2f, AvatarYou.transform.position.y - 0.38f, AvatarYou.transform.position.z), 2f);
			iTween.MoveTo(totalchip5, new Vector3(AvatarYou.transform.position.x + 0.25f, AvatarYou.transform.position.y - 0.15f, AvatarYou.transform.position.z), 2f);
			// Only this last tween carries oncomplete, so completeWinChip runs once, called by
			// name on this object; x and y alone are given, so the chip keeps its z.
			iTween.MoveTo(totalchip6, iTween.Hash("x", AvatarYou.transform.position.x + 0.3f, "y", AvatarYou.transform.position.y - 0.21f, "time", 2f, "oncomplete", "completeWinChip", "onCompleteTarget", this.gameObject));
		}
		else
        {
			iTween.MoveTo(totalchip1, new Vector3(AvatarOther.transform.position.x - 0.2f, AvatarOther.transform.position.y - 0.5f, AvatarOther.transform.position.z), 2f);
			iTween.MoveTo(totalchip2, new Vector3(AvatarOther.transform.position.x - 0.15f, AvatarOther.transform.position.y - 0.21f, AvatarOther.transform.position.z), 2f);
			iTween.MoveTo(totalchip3, new Vector3(AvatarOther.transform.position.x, AvatarOther.transform.position.y - 0.1f, AvatarOther.transform.position.z), 2f);
			iTween.MoveTo(totalchip4, new Vector3(AvatarOther.transform.position.x + 0.2f, AvatarOther.transform.position.y - 0.38f, AvatarOther.transform.position.z), 2f);
			iTween.MoveTo(totalchip5, new Vector3(AvatarOther.transform.position.x + 0.25f, AvatarOther.transform.position.y - 0.15f, AvatarOther.transform.position.z), 2f);
			iTween.MoveTo(totalchip6, iTween.Hash("x", AvatarOther.transform.position.x + 0.3f, "y", AvatarOther.transform.position.y - 0.21f, "time", 2f, "oncomplete", "completeWinChip", "onCompleteTarget", this.gameObject));
		}
	}
	
	/// <summary>
	/// Ends the chip animation: hides all chips, refreshes the money label when the local player
	/// won, then sets iwin to -1, so later checks of iwin == 0, such as the sound choice in Update,
	/// treat the round as not won.
	/// </summary>
	void completeWinChip()
	{
		totalchip1.SetActive(false);
		totalchip2.SetActive(false);
		totalchip3.SetActive(false);
		totalchip4.SetActive(false);
		totalchip5.SetActive(false);
		totalchip6.SetActive(false);
		if (ShareNetWork.player.table.iwin == 0)
			tvmyMoney.GetComponent<UILabel>().text = "" + ShareNetWork.player.moneys;
		ShareNetWork.player.table.iwin = -1;
		StartCoroutine(setFalseTotal());
	}
	
	/// <summary>
	/// Toggles the chat frame; the second press closes it through CallCloseMessageChat.
	/// </summary>
	public void CallChat()
    {
		if (!isshowchat)
		{
			isshowchat = true;
        	sFrameChat.SetActive(true);
		}
		else
		{
			isshowchat = false;
			CallCloseMessageChat();
		}
    }
    
    public void CallCloseMessageChat()
    {
		isshowchat = false;
        sFrameChat.SetActive(false);
    }
	
	/// <summary>
	/// Preset chat: message 100 carries userid, nick and a phrase index, written in the order the
	/// receiver reads them; the sixteen Call* phrase methods differ only in the index, 0 to 15, and
	/// each closes the chat frame.
	/// </summary>
	public void CallHoanHao()
    {
        Message mess = new Message((byte)100);
        myIO.writeInt(ShareNetWork.player.userid, mess);
        myIO.writeString(ShareNetWork.player.nick, mess);
        myIO.writeInt(0, mess);
        ShareNetWork.session.sendMessageUDP(mess, 1);
        sFrameChat.SetActive(false);
    }
    
    /// <summary>
    /// Preset phrase index 1.
    /// </summary>
    public void CallDuongCodep()
    {
        Message mess = new Message((byte)100);
        myIO.writeInt(ShareNetWork.player.userid, mess);
        myIO.writeString(ShareNetWork.player.nick, mess);
        myIO.writeInt(1, mess);
        ShareNetWork.session.sendMessageUDP(mess, 1);
        sFrameChat.SetActive(false);
    }
    
    /// <summary>
    /// Preset phrase index 2.
    /// </summary>
    public void CallChoiTotDay()
    {
        Message mess = new Message((byte)100);
        myIO.writeInt(ShareNetWork.player.userid, mess);
        myIO.writeString(ShareNetWork.player.nick, mess);
        myIO.writeInt(2, mess);
        ShareNetWork.session.sendMessageUDP(mess, 1);
        sFrameChat.SetActive(false);
    }
    
    public void CallChucMayMan()
    {
        Message mess = new Message((byte)100);
        myIO.writeInt(ShareNetWork.player.userid, mess);
        myIO.writeString(ShareNetWork.player.nick, mess);
        myIO.writeInt(3, mess);
        ShareNetWork.session.sendMessageUDP(mess, 1);
        sFrameChat.SetActive(false);
    }
    
    public void CallCamonNhieu()
    {
        Message mess = new Message((byte)100);
        myIO.writeInt(ShareNetWork.player.userid, mess);
        myIO.writeString(ShareNetWork.player.nick, mess);
        myIO.writeInt(4, mess);
        ShareNetWork.session.sendMessageUDP(mess, 1);
        sFrameChat.SetActive(false);
    }
    
    public void CallQuaXuan()
    {
        Message mess = new Message((byte)100);
        myIO.writeInt(ShareNetWork.player.userid, mess);
        myIO.writeString(ShareNetWork.player.nick, mess);
        myIO.writeInt(5, mess);
        ShareNetWork.session.sendMessageUDP(mess, 1);
        sFrameChat.SetActive(false);
    }
    
    public void CallHetXuan()
    {
        Message mess = new Message((byte)100);
        myIO.writeInt(ShareNetWork.player.userid, mess);
        myIO.writeString(ShareNetWork.player.nick, mess);
        myIO.writeInt(6, mess);
        ShareNetWork.session.sendMessageUDP(mess, 1);
        sFrameChat.SetActive(false);
    }
    
    /// <summary>
    /// Preset phrase index 7.
    /// </summary>
    public void CallQuaLaCaoThu()
    {
        Message mess = new Message((byte)100);
        myIO.writeInt(ShareNetWork.player.userid, mess);
        myIO.writeString(ShareNetWork.player.nick, mess);
        myIO.writeInt(7, mess);
        ShareNetWork.session.sendMessageUDP(mess, 1);
        sFrameChat.SetActive(false);
    }
    
    public void CallQuaRua()
    {
        Message mess = new Message((byte)100);
        myIO.writeInt(ShareNetWork.player.userid, mess);
        myIO.writeString(ShareNetWork.player.nick, mess);
        myIO.writeInt(8, mess);
        ShareNetWork.session.sendMessageUDP(mess, 1);
        sFrameChat.SetActive(false);
    }
    
    public void CallXitRoi()
    {
        Message mess = new Message((byte)100);
        myIO.writeInt(ShareNetWork.player.userid, mess);
        myIO.writeString(ShareNetWork.player.nick, mess);
        myIO.writeInt(9, mess);
        ShareNetWork.session.sendMessageUDP(mess, 1);
        sFrameChat.SetActive(false);
    }
    
    public void CallGanVao()
    {
        Message mess = new Message((byte)100);
        myIO.writeInt(ShareNetWork.player.userid, mess);
        myIO.writeString(ShareNetWork.player.nick, mess);
        myIO.writeInt(10, mess);
        ShareNetWork.session.sendMessageUDP(mess, 1);
        sFrameChat.SetActive(false);
    }
    
    public void CallCoLenNao()
    {
        Message mess = new Message((byte)100);
        myIO.writeInt(ShareNetWork.player.userid, mess);
        myIO.writeString(ShareNetWork.player.nick, mess);
        myIO.writeInt(11, mess);
        ShareNetWork.session.sendMessageUDP(mess, 1);
        sFrameChat.SetActive(false);
    }
    
    public void CallConPhaiCoGang()
    {
        Message mess = new Message((byte)100);
        myIO.writeInt(ShareNetWork.player.userid, mess);
        myIO.writeString(ShareNetWork.player.nick, mess);
        myIO.writeInt(12, mess);
        ShareNetWork.session.sendMessageUDP(mess, 1);
        sFrameChat.SetActive(false);
    }
    
    public void CallHehe()
    {
        Message mess = new Message((byte)100);
        myIO.writeInt(ShareNetWork.player.userid, mess);
        myIO.writeString(ShareNetWork.player.nick, mess);
        myIO.writeInt(13, mess);
        ShareNetWork.session.sendMessageUDP(mess, 1);
        sFrameChat.SetActive(false);
    }
    
    public void CallChoiTiep()
    {
        Message mess = new Message((byte)100);
        myIO.writeInt(ShareNetWork.player.userid, mess);
        myIO.writeString(ShareNetWork.player.nick, mess);
        myIO.writeInt(14, mess);
        ShareNetWork.session.sendMessageUDP(mess, 1);
        sFrameChat.SetActive(false);
    }
    
    /// <summary>
    /// Preset phrase index 15, the last.
    /// </summary>
    public void CallHenLanSau()
    {
        Message mess = new Message((byte)100);
        myIO.writeInt(ShareNetWork.player.userid, mess);
        myIO.writeString(ShareNetWork.player.nick, mess);
        myIO.writeInt(15, mess);
        ShareNetWork.session.sendMessageUDP(mess, 1);
        sFrameChat.SetActive(false);
    }
	
	/// <summary>
	/// Hides the total 0.2 s after the chips land, then shows the bottom buttons 0.25 s later.
	/// </summary>
	IEnumerator setFalseTotal()
	{
		yield return new WaitForSeconds(0.2f);
		sTotal.SetActive(false);
		yield return new WaitForSeconds(0.25f);
		sButtomGameOver.SetActive(true);
	}
	
	/// <summary>
	/// When the app goes to the background the UDP session is dropped with setnullUDP.
	/// </summary>
	void OnApplicationPause(bool pauseStatus)
	{
        if(pauseStatus)
        {
            ShareNetWork.session.setnullUDP();
        }
	}

    /// <summary>
    /// Counts down on tvwaitstartgame in six 1-second steps, then flags Update to load the play
    /// scene and starts the 10-second timer after which Update drops UDP if no scene change has
    /// happened.
    /// </summary>
    IEnumerator CallWaitStartGame()
    {
        tvwaitstartgame.GetComponent<UILabel>().text = VN.trandaubatdausau5s;
        yield return new WaitForSeconds(1.0f);
        tvwaitstartgame.GetComponent<UILabel>().text = VN.trandaubatdausau4s;
        yield return new WaitForSeconds(1.0f);
        tvwaitstartgame.GetComponent<UILabel>().text = VN.trandaubatdausau3s;
        yield return new WaitForSeconds(1.0f);
        tvwaitstartgame.GetComponent<UILabel>().text = VN.trandaubatdausau2s;
        yield return new WaitForSeconds(1.0f);
        tvwaitstartgame.GetComponent<UILabel>().text = VN.trandaubatdausau1s;
        yield return new WaitForSeconds(1.0f);
        tvwaitstartgame.GetComponent<UILabel>().text = VN.chuanbivaotrandau;
        yield return new WaitForSeconds(1.0f);
        isreadynewgame = true;
        last_timechoitieptattay = Time.time;
    }
    
    /// <summary>
    /// Shows the local chat bubble for 4 s and then clears it; Update stops and restarts it by
    /// name, so a newer message replaces the one shown.
    /// </summary>
    IEnumerator CallMessageYou()
		{
		MessYou.SetActive(true);
		tvMessYou.GetComponent<UILabel>().text = messyou;
		yield return new WaitForSeconds(4.0f);
		MessYou.SetActive(false);
		tvMessYou.GetComponent<UILabel>().text = string.Empty;
	}

	/// <summary>
	/// Same bubble handling for the opponent's messages.
	/// </summary>
	IEnumerator CallMessageOther()
	{
		MessOther.SetActive(true);
		tvMessOther.GetComponent<UILabel>().text = messother;
		yield return new WaitForSeconds(4.0f);
		MessOther.SetActive(false);
		tvMessOther.GetComponent<UILabel>().text = string.Empty;
	}

	/// <summary>
	/// Each frame runs only the first branch whose condition holds, so a heartbeat frame defers
	/// every other flag to a later frame, and the branch order decides which event wins.
	/// </summary>
	void Update()
	{
        // More than 5 heartbeats without an answer drop UDP, e.g. gui105 = 8 and nhan105 = 2 gives
        // 6; this class only resets nhan105, never counts it up.
        if(ShareNetWork.gui105 - ShareNetWork.nhan105 > 5)
        {
            ShareNetWork.session.setnullUDP();
        }
		// Heartbeat: message 105 with userid and byte 1 every 2 s, sent on the first frame because
		// lasttimeudpsyn starts at -1.
		if (lasttimeudpsyn < 0 || Time.time - lasttimeudpsyn > 2)
        {
        	lasttimeudpsyn = Time.time;
			ShareNetWork.gui105++;
            Message mess = new Message((byte)105);
            myIO.writeInt(ShareNetWork.player.userid, mess);
            myIO.writeByte(1, mess);
            ShareNetWork.session.sendMessageUDP(mess, 0);
        }
		else if (last_overtime > 0 && Time.time - last_overtime > 20 && !issendroiban && ShareNetWork.player.table.tattay && !isshowdialoglevelup)
		{
			issendroiban = true;
			CallBack();
		}
		else if (ismessyou)
		{
			ismessyou = false;
			StopCoroutine("CallMessageYou");
			StartCoroutine("CallMessageYou");
		}
		else if (ismessother)
		{
			ismessother = false;
			StopCoroutine("CallMessageOther");
			StartCoroutine("CallMessageOther");
		}
		else if (last_timechoitieptattay > 0 && Time.time - last_timechoitieptattay > 10)//10s
        {
            ShareNetWork.session.setnullUDP();
        }
        else if(isreadynewgame)
        {
            isreadynewgame = false;
            isstartgame = false;
            // Sets LoadingControl's flags before the fade load of "GamePlayScene".
            LoadingControl.vaoscene = true;
            LoadingControl.vaosceneluon = false;
            AutoFade.LoadLevel("GamePlayScene", 0.5f, 0.2f, Color.clear);
        }
		else if(isreconnectdi && Time.time - last_timebackgame > 5)
		{
            isreconnectdi = false;
			ShareNetWork.session.setnullUDP();
		}
		else if(islencaproikia || ShareNetWork.islencaproikia)
		{
			islencaproikia = false;
			isshowdialoglevelup = true;
			ShareNetWork.islencaproikia = false;
			FrameGameOver.SetActive(false);
			tvtitledialoglevelup.GetComponent<UILabel>().text = VN.capdo + ShareNetWork.player.getLevel();
			sDialogLevelup.SetActive(true);
		}
		else if (iskhonglencapdau || ShareNetWork.iskhonglencapdau)
		{
			iskhonglencapdau = false;
			ShareNetWork.iskhonglencapdau = false;
			if (ShareNetWork.player.table.iwin == 0)
				ListAudio.numsound.Add("1");
			else
				ListAudio.numsound.Add("5");
		}
		else if(isnoreplay)
		{
			isnoreplay = false;

			// Only a noreplay for the local nick switches to the menu panels and sets iGameOver to
			// 2; for any other nick the flag is just cleared.
			if (nicknoreplay.Equals(ShareNetWork.player.nick))
			{
				ShareNetWork.isdangogameovertattay = false;
				ShareNetWork.iGameOver = 2;
				FrameGameOver.SetActive(false);
				TopLogoGameOver.SetActive(false);
				TopMenuLogo.SetActive(true);
				FrameMenu.SetActive(true);
				ScrollMenu.SetActive(true);
				TopTotalMoney.SetActive(true);
				Bottom.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Plays sound "3" and shares cap and des through ShareNative.ShareTwitter.
	/// </summary>
	public void CallShareTwitter()
	{
		ListAudio.numsound.Add("3");

		ShareNative.ShareTwitter(cap, "http://playhub.example", des, "en");
	}
	
	/// <summary>
	/// The first share creates and initialises a Face object with the caption and text; later
	/// shares reuse it and post the feed directly.
	/// </summary>
	public void CallShareFaceBook()
	{
		ListAudio.numsound.Add("3");

		if (ShareNative.face != null)
			ShareNative.face.CallFBFeed(cap, des);
		else
		{
			ShareNative.face = new Face(this, cap, des);
			ShareNative.face.CallFBInit();
		}
	}

	/// <summary>
	/// The click sound plays even when the level-up dialog makes this return early; otherwise it
	/// sends message 54 with userid and tableId and lets Update drop UDP if 5 s pass without
	/// leaving this screen.
	/// </summary>
	public void CallBack()
	{
		ListAudio.numsound.Add("3");

		if (isshowdialoglevelup)
			return;
		isreconnectdi = true;
		if (last_timebackgame == -1)
			last_timebackgame = Time.time;
        Message mess = new Message((byte)54);
        myIO.writeInt(ShareNetWork.player.userid, mess);
        myIO.writeInt(ShareNetWork.player.table.tableId, mess);
        ShareNetWork.session.sendMessageUDP(mess, 1);
	}

	/// <summary>
	/// Only stores the nick and raises a flag; Update does the work on a later frame.
	/// </summary>
	public virtual void donenoreplay(string nick)
	{
		nicknoreplay = nick;
		isnoreplay = true;
	}
	
	public virtual void exceptionstartgame(string strmes)
	{
	}
	
	/// <summary>
	/// Copies the start-game data into ShareNetWork statics for later use.
	/// </summary>
	public virtual void donestartgame(string nameplayer, bool sh, int[] newposin, double[] newarcin, string ratio)
	{
		ShareNetWork.shoot = sh;
		ShareNetWork.newpos = newposin;
		ShareNetWork.newarc = newarcin;
		ShareNetWork.ratio = ratio;
	}
	
	/// <summary>
	/// Raises the level-up flag for Update.
	/// </summary>
	public virtual void donelevelup()
	{
		islencaproikia = true;
	}

	/// <summary>
	/// Raises the no-level-up flag; Update picks the sound from iwin.
	/// </summary>
	public virtual void exceptionlevelup()
	{
		iskhonglencapdau = true;
	}

	/// <summary>
	/// Routes the message to the local or opponent bubble by comparing the sender's nick with the
	/// local nick.
	/// </summary>
	public virtual void donechatintable(string nick, string mess)
	{
		if (nick.Equals(ShareNetWork.player.nick))
		{
			messyou = mess;
			ismessyou = true;
		}
		else
		{
			messother = mess;
			ismessother = true;
		}
	}
}
