using UnityEngine;
using UnityPluginForWindowsPhone;

/// <summary>
/// The regular game-over frame (FrameGameOver, iGameOver 1): the result and the stake won or lost,
/// play again (53: when both players ask, the server starts the next game with 52 type 5 and 5)
/// and leave (54, back to the menu). After a game against a virtual opponent the server answers
/// play again with 121 (the opponent's nick), then seats the same opponent (52 type 1, virtual).
/// Callbacks only set flags; Update acts on them, one per frame.
/// </summary>
public class GameOver : MonoBehaviour, choilaiListener, noreplayListener, choilaivirtualListener
{
	public GameObject tvketqua, tvtienketqua, tvmoneygameover, tvchoilaiyou, tvchoilaiother, sDialogLevelup, tvtitledialoglevelup, FrameMenu, ScrollMenu, TopTotalMoney, Bottom;
	private string cap, des, nickchoilai, messchoilai, nicknoreplay;
	private bool ischoilai, isnoreplay, isleaving;

	/// <summary>
	/// Start runs once a visit (scene Game is loaded again for each), so the stake is counted once
	/// even when the level-up dialog hides and shows the frame.
	/// </summary>
	void Start()
	{
		Table table = ShareNetWork.player.table;
		bool win = table.iwin == 0;
		ShareNetWork.player.moneys += win ? table.money : -table.money;
		tvketqua.GetComponent<UILabel>().text = win ? VN.banthangcuoc : VN.banthuacuoc;
		tvtienketqua.GetComponent<UILabel>().text = (win ? "+" : "-") + table.money;
		tvmoneygameover.GetComponent<UILabel>().text = "" + ShareNetWork.player.moneys;
		string winner = win ? table.you.name : table.sale.name, loser = win ? table.sale.name : table.you.name;
		cap = winner + VN.thang2daucach + loser;
		des = winner + VN.dathangduoc + table.money + " Gold";
		ListAudio.numsound.Add(win ? "1" : "5");
	}

	void OnEnable()
	{
		ShareNetWork.iApps = 10;
		ShareNetWork.guigoitin5roi = false;
		ShareNetWork.startgamenum = -1;
		ShareNetWork.isstartgame = false;
		ShareNetWork.isdonefindplayer = false;
		ShareNetWork.isdonefindplayervirtual = false;
		ischoilai = isnoreplay = isleaving = false;
		ShareNetWork.session.itsMessenger.setChoilaiListener(this);
		ShareNetWork.session.itsMessenger.setNoreplayListener(this);
		ShareNetWork.session.itsMessenger.setChoiLaiVirtualListener(this);
	}

	void Update()
	{
		if (isleaving)
			return;
		if (ShareNetWork.islencaproikia)
		{
			ShareNetWork.islencaproikia = false;
			gameObject.SetActive(false);
			tvtitledialoglevelup.GetComponent<UILabel>().text = VN.capdo + ShareNetWork.player.getLevel();
			sDialogLevelup.SetActive(true);
		}
		// playcontrol starts the table from the rack, so the scene waits for message 5 too.
		else if (ShareNetWork.isstartgame && ShareNetWork.guigoitin5roi)
		{
			isleaving = true;
			LoadingControl.vaoscene = true;
			LoadingControl.vaosceneluon = false;
			AutoFade.LoadLevel("GamePlayScene", 0.5f, 0.2f, Color.clear);
		}
		// The next game against the virtual opponent, as FindPlayer starts one.
		else if (ShareNetWork.isdonefindplayer && ShareNetWork.isdonefindplayervirtual)
		{
			isleaving = true;
			OfflineBrimeZaLoadingControl.vaoscene = true;
			OfflineBrimeZaLoadingControl.vaosceneluon = false;
			PlayerPrefs.SetInt("loadvirdata", 0);
			AutoFade.LoadLevel("GamePlayBrimeZaComputerScene", 0.5f, 0.2f, Color.clear);
		}
		else if (ischoilai)
		{
			ischoilai = false;
			if (nickchoilai.Equals(ShareNetWork.player.nick))
				tvchoilaiyou.GetComponent<UILabel>().text = messchoilai;
			else
				tvchoilaiother.GetComponent<UILabel>().text = messchoilai;
		}
		else if (isnoreplay)
		{
			isnoreplay = false;
			if (nicknoreplay.Equals(ShareNetWork.player.nick))
			{
				ShareNetWork.iGameOver = 2;
				gameObject.SetActive(false);
				FrameMenu.SetActive(true);
				ScrollMenu.SetActive(true);
				TopTotalMoney.SetActive(true);
				Bottom.SetActive(true);
			}
		}
	}

	public void CallChoiLai()
	{
		ListAudio.numsound.Add("3");
		sendtable(53);
	}

	public void CallBack()
	{
		ListAudio.numsound.Add("3");
		sendtable(54);
	}

	// 53 and 54 carry the userid and the table.
	void sendtable(byte cmd)
	{
		Message m = new Message(cmd);
		myIO.writeInt(ShareNetWork.player.userid, m);
		myIO.writeInt(ShareNetWork.player.table.tableId, m);
		ShareNetWork.session.sendMessageUDP(m, 1);
	}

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

	public virtual void donechoilai(string nick)
	{
		nickchoilai = nick;
		messchoilai = VN.toimuonchoilai;
		ischoilai = true;
	}

	public virtual void exceptionchoilai(string nick, string mess)
	{
		nickchoilai = nick;
		messchoilai = mess;
		ischoilai = true;
	}

	public virtual void donechoilaivirtual(string nick)
	{
		donechoilai(nick);
	}

	public virtual void donenoreplay(string nick)
	{
		nicknoreplay = nick;
		isnoreplay = true;
	}
}
