/*
 * Runs the game-over screen of a tournament final: Start picks the tour logo, fills the two
 * finalist slots and shows a prize of ShareNetWork.moneytour(tourId) times six. Finalists are
 * ordered by nick: when player1's nick matches the local nick, player1 fills the first slot, and
 * otherwise player2 does. Update polls flags that are set elsewhere. Chat flags raise timed
 * bubbles. ShareNetWork.gameovertour places the win marker, builds the share text and starts the
 * chip flight, whose completion credits the prize. ShareNetWork.addxp floats an XP label. The
 * quick-chat buttons each send one UDP message and close the chat frame.
 */
using UnityEngine;
using System.Collections;
using UnityPluginForWindowsPhone;

public class GameOverTour : MonoBehaviour,chatListener
{
	/// <summary>
	/// Logo sprite whose sprite name and pixel size Start sets from ShareNetWork.player.tourId.
	/// </summary>
	public GameObject sLogo;
	/// <summary>
	/// Win marker that Update moves onto pivotp1win when the local player won and onto pivotp2win
	/// when they lost.
	/// </summary>
	public GameObject sWin;
	public GameObject pivotp1win;
	public GameObject pivotp2win;

	/// <summary>
	/// Level label, name label and avatar for the first slot, which Start fills from the record
	/// chosen by the nick match; the P2 fields below take the other record.
	/// </summary>
	public GameObject starP1Final;
	public GameObject nameP1Final;
	public GameObject avatarP1Final;
	public GameObject starP2Final;
	public GameObject nameP2Final;
	public GameObject avataarP2Final;
	public GameObject lbmoney;

	/// <summary>
	/// Six chips that MoveChip flies to the winner's avatar and that completeChip hides once they
	/// arrive.
	/// </summary>
	public GameObject schip01;
	public GameObject schip02;
	public GameObject schip03;
	public GameObject schip04;
	public GameObject schip05;
	public GameObject schip06;

	/// <summary>
	/// Shows ShareNetWork.player.moneys after completeChip has added any prize.
	/// </summary>
	public GameObject lbtotalmoneyme;

	/// <summary>
	/// Quick-chat frame that CallChat toggles and that every quick-chat send hides.
	/// </summary>
	public GameObject sFrameChat;
	public GameObject MessYou;
	public GameObject tvMessYou;
	public GameObject MessOther;
	public GameObject tvMessOther;

	public GameObject buttonshareface;
	public GameObject buttonsharetweter;
	
	/// <summary>
	/// XP gain label that Update sets and moves up to the height of pivotaddxp.
	/// </summary>
	public GameObject sAddXp;
	public GameObject pivotaddxp;

	/// <summary>
	/// Text received by donechatintable, kept here until Update starts the bubble coroutine that
	/// displays it.
	/// </summary>
	private string messyou;
	private string messother;
	/// <summary>
	/// Raised by donechatintable and cleared by Update, so each received message starts its bubble
	/// once.
	/// </summary>
	private bool ismessyou;
	private bool ismessother;

	/// <summary>
	/// Tracks the chat frame's toggle state for CallChat.
	/// </summary>
	private bool isshowchat;
	//Share
	private string cap;
	/// <summary>
	/// cap (declared above) and des hold the share title and body, which Update builds when the
	/// game ends; before that they are unset.
	/// </summary>
	private string des;

	private void Start ()
	{
		// Registers this component so that chat messages reach donechatintable.
		ShareNetWork.session.itsMessenger.setChatListener(this);
		ismessyou = false;
		ismessother = false;
		this.isshowchat = false;
		// Only tourId values 0 to 7 are mapped; any other value leaves the logo as the scene set
		// it.
		if (ShareNetWork.player.tourId == 0)
		{
			this.sLogo.GetComponent<UISprite>().spriteName = "Untitled-1_07";
			this.sLogo.GetComponent<UISprite>().SetDimensions(360,108);
		}
		else if (ShareNetWork.player.tourId == 1)
		{
			this.sLogo.GetComponent<UISprite>().spriteName = "Untitled-1_04";
			this.sLogo.GetComponent<UISprite>().SetDimensions(358,98);
		}
		else if (ShareNetWork.player.tourId == 2)
		{
			this.sLogo.GetComponent<UISprite>().spriteName = "Untitled-1_12";
			this.sLogo.GetComponent<UISprite>().SetDimensions(286,148);
		}
		else if (ShareNetWork.player.tourId == 3)
		{
			this.sLogo.GetComponent<UISprite>().spriteName = "Untitled-1_05";
			this.sLogo.GetComponent<UISprite>().SetDimensions(280,134);
		}
		else if (ShareNetWork.player.tourId == 4)
		{
			this.sLogo.GetComponent<UISprite>().spriteName = "Untitled-1_09";
			this.sLogo.GetComponent<UISprite>().SetDimensions(358,116);
		}
		else if (ShareNetWork.player.tourId == 5)
		{
			this.sLogo.GetComponent<UISprite>().spriteName = "Untitled-1_16";
			this.sLogo.GetComponent<UISprite>().SetDimensions(336,122);
		}
		else if (ShareNetWork.player.tourId == 6)
		{
			this.sLogo.GetComponent<UISprite>().spriteName = "Untitled-1_20";
			this.sLogo.GetComponent<UISprite>().SetDimensions(290,124);
		}
		else if (ShareNetWork.player.tourId == 7)
		{
			this.sLogo.GetComponent<UISprite>().spriteName = "Untitled-1_23";
			this.sLogo.GetComponent<UISprite>().SetDimensions(278,132);
		}
		
		// The nick test decides which finalist record feeds the first slot; the same test recurs
		// in callmovechip, completeChip and Update, so the slots, chips and marker agree.
		if (ShareNetWork.player.tournament.finalmatch.player1.nick.Equals(ShareNetWork.player.nick))
		{
			// The level comes from getLevel applied to the finalist's xp, and concatenating with
			// "" turns the number into label text.
			this.starP1Final.GetComponent<UILabel>().text = "" + ShareNetWork.getLevel(ShareNetWork.player.tournament.finalmatch.player1.xp);
			this.nameP1Final.GetComponent<UILabel>().text = ShareNetWork.player.tournament.finalmatch.player1.name;
			// The avatar is fetched only when login is 0; otherwise the slot keeps whatever sprite
			// the scene gave it.
			if (ShareNetWork.player.tournament.finalmatch.player1.login == 0)
			{
				StartCoroutine(GetTexture(ShareNetWork.player.tournament.finalmatch.player1.nick, avatarP1Final));
			}
			this.starP2Final.GetComponent<UILabel>().text = "" + ShareNetWork.getLevel(ShareNetWork.player.tournament.finalmatch.player2.xp);
			this.nameP2Final.GetComponent<UILabel>().text = ShareNetWork.player.tournament.finalmatch.player2.name;
			if (ShareNetWork.player.tournament.finalmatch.player2.login == 0)
			{
				StartCoroutine(GetTexture(ShareNetWork.player.tournament.finalmatch.player2.nick, avataarP2Final));
			}
		}
		else
		{
			this.starP1Final.GetComponent<UILabel>().text = "" + ShareNetWork.getLevel(ShareNetWork.player.tournament.finalmatch.player2.xp);
			this.nameP1Final.GetComponent<UILabel>().text = ShareNetWork.player.tournament.finalmatch.player2.name;
			if (ShareNetWork.player.tournament.finalmatch.player2.login == 0)
			{
				StartCoroutine(GetTexture(ShareNetWork.player.tournament.finalmatch.player2.nick, avatarP1Final));
			}
			this.starP2Final.GetComponent<UILabel>().text = "" + ShareNetWork.getLevel(ShareNetWork.player.tournament.finalmatch.player1.xp);
			this.nameP2Final.GetComponent<UILabel>().text = ShareNetWork.player.tournament.finalmatch.player1.name;
			if (ShareNetWork.player.tournament.finalmatch.player1.login == 0)
			{
				StartCoroutine(GetTexture(ShareNetWork.player.tournament.finalmatch.player1.nick, avataarP2Final));
			}
		}

		// Example: if moneytour returns 500, the label shows 3000. completeChip credits this same
		// product and Update writes it into des.
		this.lbmoney.GetComponent<UILabel>().text = "" + ShareNetWork.moneytour(ShareNetWork.player.tourId) * 6;
	}
	
	/// <summary>
	/// A first call shows the frame, and the next call hides it through CallCloseMessageChat.
	/// </summary>
	public void CallChat()
	{
		if (!this.isshowchat)
		{
			this.isshowchat = true;
			sFrameChat.SetActive(true);
		}
		else
		{
			this.isshowchat = false;
			CallCloseMessageChat();
		}
	}
	
	public void CallCloseMessageChat()
	{
		sFrameChat.SetActive(false);
	}

	/// <summary>
	/// Waits two seconds, then turns iwin and the nick test into a target. MoveChip(true) aims at
	/// the first slot when the local player won, and false aims at the second. If iwin is neither 1
	/// nor 2, no chips move and completeChip never runs.
	/// </summary>
	IEnumerator callmovechip()
	{
		yield return new WaitForSeconds(2.0f);
		if (ShareNetWork.player.tournament.finalmatch.iwin == 1)
		{
			if (ShareNetWork.player.tournament.finalmatch.player1.nick.Equals(ShareNetWork.player.nick))
				MoveChip(true);
			else
				MoveChip(false);
		}
		else if (ShareNetWork.player.tournament.finalmatch.iwin == 2)
		{
			if (ShareNetWork.player.tournament.finalmatch.player1.nick.Equals(ShareNetWork.player.nick))
				MoveChip(false);
			else
				MoveChip(true);
		}
	}

	/// <summary>
	/// Each chip moves over 2 seconds to a fixed world-space offset around the chosen avatar. Only
	/// the sixth tween carries the oncomplete callback, so completeChip fires once, when the chips
	/// arrive together. That tween sets only x and y, so the chip keeps its own z.
	/// </summary>
	private void MoveChip(bool me)
	{
		if (me)
		{
			iTween.MoveTo(schip01, new Vector3(avatarP1Final.transform.position.x-0.1f, avatarP1Final.transform.position.y-0.08f, avatarP1Final.transform.position.z), 2f);
			iTween.MoveTo(schip02, new Vector3(avatarP1Final.transform.position.x-0.05f, avatarP1Final.transform.position.y-0.1f, avatarP1Final.transform.position.z), 2f);
			iTween.MoveTo(schip03, new Vector3(avatarP1Final.transform.position.x, avatarP1Final.transform.position.y-0.12f, avatarP1Final.transform.position.z), 2f);
			iTween.MoveTo(schip04, new Vector3(avatarP1Final.transform.position.x+0.01f, avatarP1Final.transform.position.y-0.07f, avatarP1Final.transform.position.z), 2f);
			iTween.MoveTo(schip05, new Vector3(avatarP1Final.transform.position.x+0.035f, avatarP1Final.transform.position.y-0.06f, avatarP1Final.transform.position.z), 2f);
			iTween.MoveTo(schip06, iTween.Hash("x", avatarP1Final.transform.position.x+0.08f, "y", avatarP1Final.transform.position.y-0.06f, "time", 2f, "oncomplete", "completeChip", "onCompleteTarget", gameObject));
		}
		else
		{
			iTween.MoveTo(schip01, new Vector3(avataarP2Final.transform.position.x-0.1f, avataarP2Final.transform.position.y-0.08f, avataarP2Final.transform.position.z), 2f);
			iTween.MoveTo(schip02, new Vector3(avataarP2Final.transform.position.x-0.05f, avataarP2Final.transform.position.y-0.1f, avataarP2Final.transform.position.z), 2f);
			iTween.MoveTo(schip03, new Vector3(avataarP2Final.transform.position.x, avataarP2Final.transform.position.y-0.12f, avataarP2Final.transform.position.z), 2f);
			iTween.MoveTo(schip04, new Vector3(avataarP2Final.transform.position.x+0.01f, avataarP2Final.transform.position.y-0.07f, avataarP2Final.transform.position.z), 2f);
			iTween.MoveTo(schip05, new Vector3(avataarP2Final.transform.position.x+0.035f, avataarP2Final.transform.position.y-0.06f, avataarP2Final.transform.position.z), 2f);
			iTween.MoveTo(schip06, iTween.Hash("x", avataarP2Final.transform.position.x+0.08f, "y", avataarP2Final.transform.position.y-0.06f, "time", 2f, "oncomplete", "completeChip", "onCompleteTarget", gameObject));
		}
	}

	/// <summary>
	/// The prize is credited only in the branch where the local player won.
	/// </summary>
	void completeChip()
	{
		// Hides all six chips before settling the result, so none stay over the avatar.
		schip01.SetActive(false);
		schip02.SetActive(false);
		schip03.SetActive(false);
		schip04.SetActive(false);
		schip05.SetActive(false);
		schip06.SetActive(false);
		// Repeats the iwin and nick test from callmovechip. The local winner queues sound "4" and
		// has moneys raised by the amount lbmoney showed; the loser queues sound "3".
		if (ShareNetWork.player.tournament.finalmatch.iwin == 1)
		{
			if (ShareNetWork.player.tournament.finalmatch.player1.nick.Equals(ShareNetWork.player.nick))
			{
				AudioTour.numsound.Add("4");
				ShareNetWork.player.moneys += ShareNetWork.moneytour(ShareNetWork.player.tourId)*6;
			}
			else
			{
				AudioTour.numsound.Add("3");
			}
		}
		else if (ShareNetWork.player.tournament.finalmatch.iwin == 2)
		{
			if (ShareNetWork.player.tournament.finalmatch.player1.nick.Equals(ShareNetWork.player.nick))
			{
				AudioTour.numsound.Add("3");
			}
			else
			{
				AudioTour.numsound.Add("4");
				ShareNetWork.player.moneys += ShareNetWork.moneytour(ShareNetWork.player.tourId)*6;
			}
		}
		// The prize label is hidden once its amount has been folded into the total shown next.
		this.lbmoney.SetActive(false);
		this.lbtotalmoneyme.GetComponent<UILabel>().text = "" + ShareNetWork.player.moneys;
	}

	/// <summary>
	/// Requests a 135 by 135 picture for the given uid (Start passes the finalist's nick) from the
	/// Facebook Graph picture endpoint, then waits for the download.
	/// </summary>
	IEnumerator GetTexture(string uid, GameObject avatar)
	{
		//Init
		WWW url = new WWW("https://graph.facebook.com/" + uid + "/picture?height=135&type=normal&width=135");
		yield return url;
		// Creates a texture to receive the download; LoadImageIntoTexture replaces its contents
		// with the fetched image.
		Texture2D textFb2 = new Texture2D(128, 128, TextureFormat.DXT1, false);
		url.LoadImageIntoTexture(textFb2);
		UI2DSprite spriteRenderer = avatar.GetComponent<UI2DSprite>();
		// The new sprite reuses the rect of the sprite already on the UI2DSprite, so the avatar
		// needs a sprite assigned beforehand; its pivot is centred.
		spriteRenderer.sprite2D = Sprite.Create(textFb2, spriteRenderer.sprite2D.rect, new Vector2(0.5f, 0.5f));
	}

	/// <summary>
	/// Builds message 101 from the sender's userid and nick, the userid of table entry Listlayer[1]
	/// and a chat index, then sends it over UDP. Each of the sixteen quick-chat methods has this
	/// shape and differs only in the index, 0 to 15; this one sends 0.
	/// </summary>
	public void CallHoanHao()
	{
		Message m = new Message((byte)101);
		myIO.writeInt(ShareNetWork.player.userid, m);
		myIO.writeString(ShareNetWork.player.nick, m);
		myIO.writeInt(ShareNetWork.player.table.Listlayer[1].userid, m);
		// The index is the only field that varies between the quick-chat methods.
		myIO.writeInt(0, m);
		ShareNetWork.session.sendMessageUDP(m, 1);
		this.sFrameChat.SetActive(false);
	}

	public void CallDuongCodep()
	{
		Message m = new Message((byte)101);
		myIO.writeInt(ShareNetWork.player.userid, m);
		myIO.writeString(ShareNetWork.player.nick, m);
		// Listlayer[1] must exist on the table, or the indexer throws before anything is sent.
		myIO.writeInt(ShareNetWork.player.table.Listlayer[1].userid, m);
		myIO.writeInt(1, m);
		ShareNetWork.session.sendMessageUDP(m, 1);
		this.sFrameChat.SetActive(false);
	}

	public void CallChoiTotDay()
	{
		Message m = new Message((byte)101);
		myIO.writeInt(ShareNetWork.player.userid, m);
		myIO.writeString(ShareNetWork.player.nick, m);
		myIO.writeInt(ShareNetWork.player.table.Listlayer[1].userid, m);
		myIO.writeInt(2, m);
		ShareNetWork.session.sendMessageUDP(m, 1);
		this.sFrameChat.SetActive(false);
	}

	public void CallChucMayMan()
	{
		Message m = new Message((byte)101);
		myIO.writeInt(ShareNetWork.player.userid, m);
		myIO.writeString(ShareNetWork.player.nick, m);
		myIO.writeInt(ShareNetWork.player.table.Listlayer[1].userid, m);
		myIO.writeInt(3, m);
		ShareNetWork.session.sendMessageUDP(m, 1);
		this.sFrameChat.SetActive(false);
	}

	public void CallCamonNhieu()
	{
		Message m = new Message((byte)101);
		myIO.writeInt(ShareNetWork.player.userid, m);
		myIO.writeString(ShareNetWork.player.nick, m);
		myIO.writeInt(ShareNetWork.player.table.Listlayer[1].userid, m);
		myIO.writeInt(4, m);
		ShareNetWork.session.sendMessageUDP(m, 1);
		this.sFrameChat.SetActive(false);
	}

	public void CallQuaXuan()
	{
		Message m = new Message((byte)101);
		myIO.writeInt(ShareNetWork.player.userid, m);
		myIO.writeString(ShareNetWork.player.nick, m);
		myIO.writeInt(ShareNetWork.player.table.Listlayer[1].userid, m);
		myIO.writeInt(5, m);
		ShareNetWork.session.sendMessageUDP(m, 1);
		this.sFrameChat.SetActive(false);
	}

	public void CallHetXuan()
	{
		Message m = new Message((byte)101);
		myIO.writeInt(ShareNetWork.player.userid, m);
		myIO.writeString(ShareNetWork.player.nick, m);
		myIO.writeInt(ShareNetWork.player.table.Listlayer[1].userid, m);
		myIO.writeInt(6, m);
		ShareNetWork.session.sendMessageUDP(m, 1);
		this.sFrameChat.SetActive(false);
	}

	public void CallQuaLaCaoThu()
	{
		Message m = new Message((byte)101);
		myIO.writeInt(ShareNetWork.player.userid, m);
		myIO.writeString(ShareNetWork.player.nick, m);
		myIO.writeInt(ShareNetWork.player.table.Listlayer[1].userid, m);
		myIO.writeInt(7, m);
		ShareNetWork.session.sendMessageUDP(m, 1);
		this.sFrameChat.SetActive(false);
	}

	public void CallQuaRua()
	{
		Message m = new Message((byte)101);
		myIO.writeInt(ShareNetWork.player.userid, m);
		myIO.writeString(ShareNetWork.player.nick, m);
		myIO.writeInt(ShareNetWork.player.table.Listlayer[1].userid, m);
		myIO.writeInt(8, m);
		ShareNetWork.session.sendMessageUDP(m, 1);
		this.sFrameChat.SetActive(false);
	}

	public void CallXitRoi()
	{
		Message m = new Message((byte)101);
		myIO.writeInt(ShareNetWork.player.userid, m);
		myIO.writeString(ShareNetWork.player.nick, m);
		myIO.writeInt(ShareNetWork.player.table.Listlayer[1].userid, m);
		myIO.writeInt(9, m);
		ShareNetWork.session.sendMessageUDP(m, 1);
		this.sFrameChat.SetActive(false);
	}

	public void CallGanVao()
	{
		Message m = new Message((byte)101);
		myIO.writeInt(ShareNetWork.player.userid, m);
		myIO.writeString(ShareNetWork.player.nick, m);
		myIO.writeInt(ShareNetWork.player.table.Listlayer[1].userid, m);
		myIO.writeInt(10, m);
		ShareNetWork.session.sendMessageUDP(m, 1);
		this.sFrameChat.SetActive(false);
	}

	public void CallCoLenNao()
	{
		Message m = new Message((byte)101);
		myIO.writeInt(ShareNetWork.player.userid, m);
		myIO.writeString(ShareNetWork.player.nick, m);
		myIO.writeInt(ShareNetWork.player.table.Listlayer[1].userid, m);
		myIO.writeInt(11, m);
		ShareNetWork.session.sendMessageUDP(m, 1);
		this.sFrameChat.SetActive(false);
	}

	public void CallConPhaiCoGang()
	{
		Message m = new Message((byte)101);
		myIO.writeInt(ShareNetWork.player.userid, m);
		myIO.writeString(ShareNetWork.player.nick, m);
		myIO.writeInt(ShareNetWork.player.table.Listlayer[1].userid, m);
		myIO.writeInt(12, m);
		ShareNetWork.session.sendMessageUDP(m, 1);
		this.sFrameChat.SetActive(false);
	}

	public void CallHehe()
	{
		Message m = new Message((byte)101);
		myIO.writeInt(ShareNetWork.player.userid, m);
		myIO.writeString(ShareNetWork.player.nick, m);
		myIO.writeInt(ShareNetWork.player.table.Listlayer[1].userid, m);
		myIO.writeInt(13, m);
		ShareNetWork.session.sendMessageUDP(m, 1);
		this.sFrameChat.SetActive(false);
	}

	public void CallChoiTiep()
	{
		Message m = new Message((byte)101);
		myIO.writeInt(ShareNetWork.player.userid, m);
		myIO.writeString(ShareNetWork.player.nick, m);
		myIO.writeInt(ShareNetWork.player.table.Listlayer[1].userid, m);
		// Same message as the others, with index 14.
		myIO.writeInt(14, m);
		ShareNetWork.session.sendMessageUDP(m, 1);
		this.sFrameChat.SetActive(false);
	}

	public void CallHenLanSau()
	{
		Message m = new Message((byte)101);
		myIO.writeInt(ShareNetWork.player.userid, m);
		myIO.writeString(ShareNetWork.player.nick, m);
		myIO.writeInt(ShareNetWork.player.table.Listlayer[1].userid, m);
		// Index 15, the highest of the sixteen.
		myIO.writeInt(15, m);
		ShareNetWork.session.sendMessageUDP(m, 1);
		this.sFrameChat.SetActive(false);
	}

	/// <summary>
	/// Shows the local player's bubble for 4 seconds and then clears it. Update starts it by name,
	/// so StopCoroutine with the same string can end a running copy, and a newer message restarts
	/// the 4-second window.
	/// </summary>
	private IEnumerator CallMessageYou()
	{
		this.MessYou.SetActive(true);
		this.tvMessYou.GetComponent<UILabel>().text = this.messyou;
		yield return new WaitForSeconds(4.0f);
		this.MessYou.SetActive(false);
		this.tvMessYou.GetComponent<UILabel>().text = "";
	}

	/// <summary>
	/// Same as CallMessageYou, but for messages from the other player.
	/// </summary>
	private IEnumerator CallMessageOther()
	{
		this.MessOther.SetActive(true);
		this.tvMessOther.GetComponent<UILabel>().text = this.messother;
		yield return new WaitForSeconds(4.0f);
		this.MessOther.SetActive(false);
		this.tvMessOther.GetComponent<UILabel>().text = "";
	}
	
	/// <summary>
	/// Queues sound "3" and shares cap, VN.linkgame and des with the "en" argument; the share
	/// buttons are switched on in the same Update step that fills cap and des.
	/// </summary>
	public void CallShareTwitter ()
	{
		ListAudio.numsound.Add("3");
		ShareNative.ShareTwitter(cap, VN.linkgame, des, "en");
	}
	
	public void CallShareFaceBook ()
	{
		ListAudio.numsound.Add("3");
		// The first press creates ShareNative.face with this component and the share text and
		// calls CallFBInit instead of CallFBFeed; later presses reuse the stored face and post the
		// feed directly.
		if (ShareNative.face != null)
		{
			ShareNative.face.CallFBFeed(cap, des);
		}
		else
		{
			ShareNative.face = new Face(this, cap, des);
			ShareNative.face.CallFBInit();
		}
	}
	
	
	/// <summary>
	/// Chat listener callback that only stores the text and raises a flag for Update. If several
	/// messages of one kind arrive between frames, only the last is shown.
	/// </summary>
	public void donechatintable(string nick, string mess)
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

	/// <summary>
	/// iTween oncomplete target for the XP label's move; it hides the label once the move ends.
	/// </summary>
	void completeAddXp()
	{
		this.sAddXp.SetActive(false);
	}
	
	private void Update()
	{
		// At most one bubble starts per frame. The early return skips the game-over and XP checks
		// for that frame, and when both flags are set, the other player's bubble waits one frame.
		if (this.ismessyou)
		{
			this.ismessyou = false;
			StopCoroutine("CallMessageYou");
			StartCoroutine("CallMessageYou");
			return;
		}
		else if (this.ismessother)
		{
			this.ismessother = false;
			StopCoroutine("CallMessageOther");
			StartCoroutine("CallMessageOther");
			return;
		}
		if (ShareNetWork.gameovertour)
		{
			// The shared flag is cleared here, so the game-over handling below runs once per time
			// the flag is raised.
			ShareNetWork.gameovertour = false;
			this.buttonsharetweter.SetActive(true);
			this.buttonshareface.SetActive(true);
			// Becomes false when the local player lost. It stays true when iwin is neither 1 nor
			// 2, in which case the marker is not moved.
			bool ishavewin = true;
			if (ShareNetWork.player.tournament.finalmatch.iwin == 1)
			{
				if (ShareNetWork.player.tournament.finalmatch.player1.nick.Equals(ShareNetWork.player.nick))
				{
					this.sWin.transform.position = this.pivotp1win.transform.position;
				}
				else
				{
					ishavewin = false;
					this.sWin.transform.position = this.pivotp2win.transform.position;
				}
			}
			else if (ShareNetWork.player.tournament.finalmatch.iwin == 2)
			{
				if (ShareNetWork.player.tournament.finalmatch.player1.nick.Equals(ShareNetWork.player.nick))
				{
					ishavewin = false;
					this.sWin.transform.position = this.pivotp2win.transform.position;
				}
				else
				{
					this.sWin.transform.position = this.pivotp1win.transform.position;
				}
			}

			if (ishavewin == ShareNetWork.player.tournament.finalmatch.player1.nick.Equals(ShareNetWork.player.nick))
			{
				// The share text names the winner. player1 is treated as the winner when the local
				// player is player1 and won, or is player2 and lost.
				cap = ShareNetWork.player.tournament.finalmatch.player1.name+ShareNetWork.player.tournament.finalmatch.player2.name;
				// The body is VN.trandaudienraratcangthang, then the winner's name, then
				// VN.dathangduoc, then the prize. Example: moneytour 500 gives "...3000 Gold".
				des = VN.trandaudienraratcangthang+ShareNetWork.player.tournament.finalmatch.player1.name+VN.dathangduoc+ShareNetWork.moneytour(ShareNetWork.player.tourId) * 6+" Gold";
			}
			else
			{
				cap = ShareNetWork.player.tournament.finalmatch.player2.name+ShareNetWork.player.tournament.finalmatch.player1.name;
				des = VN.trandaudienraratcangthang+ShareNetWork.player.tournament.finalmatch.player2.name+VN.dathangduoc+ShareNetWork.moneytour(ShareNetWork.player.tourId) * 6+" Gold";
			}
			// The marker is shown now, and the chips start moving two seconds later through
			// callmovechip.
			this.sWin.SetActive(true);
			StartCoroutine(callmovechip());
		}
		// ShareNetWork.addxp is consumed here. Example: addxp 50 gives "+50" followed by
		// VN.cachkinhnghiem. The label keeps its x and rises to pivotaddxp's height over 2.5
		// seconds, and completeAddXp then hides it.
		if (ShareNetWork.addxp > 0)
		{
			this.sAddXp.SetActive(true);
			this.sAddXp.GetComponent<UILabel>().text = "+" + ShareNetWork.addxp + VN.cachkinhnghiem;
			ShareNetWork.addxp = 0;
			iTween.MoveTo(this.sAddXp, iTween.Hash("x", this.sAddXp.transform.position.x,"y", this.pivotaddxp.transform.position.y, "time", 2.5f, "oncomplete", "completeAddXp", "onCompleteTarget", this.gameObject));
		}
	}
}
