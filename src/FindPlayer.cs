using UnityEngine;
using System.Collections;
using UnityPluginForWindowsPhone;

/// <summary>
/// Finding an opponent (scene FindPlayer, and PanelInvite once a challenge is accepted): asks the
/// server for one at the venue simpleplayId (52: userid, venue), shows the waiting notice (52
/// type 0), cancels with 56 and, once matched (52 type 1) and the rack is in (5), loads the table.
/// A refusal shows its notice, then goes back to the venues. Callbacks only set flags; Update acts
/// on them.
/// </summary>
public class FindPlayer : MonoBehaviour, findplayerListener, huytimkiemdoithuListener, playnowListener
{
	public GameObject tvwaitfindplayer;
	private string notice;
	private bool isnotice, isexception, ishuytimkiem, isleaving;

	void OnEnable()
	{
		ShareNetWork.isdonefindplayer = false;
		ShareNetWork.isdonefindplayervirtual = false;
		ShareNetWork.guigoitin5roi = false;
		ShareNetWork.startgamenum = -1;
		// A table found here is no tournament's (the table scenes and their loading screens read tourId).
		ShareNetWork.player.tourId = -1;
		isnotice = isexception = ishuytimkiem = isleaving = false;
		tvwaitfindplayer.GetComponent<UILabel>().text = VN.dangchodoithu;
		ShareNetWork.session.itsMessenger.setFindPlayerListener(this);
		ShareNetWork.session.itsMessenger.setHuyTimKiemListener(this);
		ShareNetWork.session.itsMessenger.setPlaynowListener(this);
		Message m = new Message((byte)52);
		myIO.writeInt(ShareNetWork.player.userid, m);
		myIO.writeInt(ShareNetWork.player.simpleplayId, m);
		ShareNetWork.session.sendMessageUDP(m, 1);
	}

	void Update()
	{
		if (isleaving)
			return;
		if (isnotice)
		{
			isnotice = false;
			tvwaitfindplayer.GetComponent<UILabel>().text = notice;
		}
		else if (ShareNetWork.isdonefindplayer && ShareNetWork.isdonefindplayervirtual)
		{
			isleaving = true;
			OfflineBrimeZaLoadingControl.vaoscene = true;
			OfflineBrimeZaLoadingControl.vaosceneluon = false;
			// A new game, not the save of an earlier one (as ViewTour starts a hero's game).
			PlayerPrefs.SetInt("loadvirdata", 0);
			AutoFade.LoadLevel("GamePlayBrimeZaComputerScene", 0.5f, 0.2f, Color.clear);
		}
		// playcontrol starts the table from the rack, so the scene waits for message 5 too.
		else if (ShareNetWork.isdonefindplayer && ShareNetWork.guigoitin5roi)
		{
			isleaving = true;
			ListAudio.numsound.Add("4");
			// The table is kept until the menu clears it, for a reconnect to name (Reconnect, LoginControl).
			ShareNative.SaveInformationToPref(ShareNetWork.player.simpleplayId, ShareNetWork.player.table.tableId, ShareNetWork.player.idtournamentpref, true);
			LoadingControl.vaoscene = true;
			LoadingControl.vaosceneluon = false;
			AutoFade.LoadLevel("GamePlayScene", 0.5f, 0.2f, Color.clear);
		}
		else if (ishuytimkiem)
		{
			isleaving = true;
			backtovenues();
		}
		else if (isexception)
		{
			isleaving = true;
			tvwaitfindplayer.GetComponent<UILabel>().text = notice;
			StartCoroutine(CallBackVenues());
		}
	}

	IEnumerator CallBackVenues()
	{
		yield return new WaitForSeconds(3f);
		backtovenues();
	}

	// iGameOver 3 opens scene Game on the venues (FrameSimple).
	void backtovenues()
	{
		ShareNetWork.iGameOver = 3;
		AutoFade.LoadLevel("Game", 0.5f, 0.2f, Color.clear);
	}

	public void CallBack()
	{
		ListAudio.numsound.Add("3");
		Message m = new Message((byte)56);
		myIO.writeInt(ShareNetWork.player.userid, m);
		ShareNetWork.session.sendMessageUDP(m, 1);
	}

	public virtual void donefindplayer(bool isvirtual)
	{
		ShareNetWork.isdonefindplayervirtual = isvirtual;
		ShareNetWork.isdonefindplayer = true;
	}

	public virtual void waitfindplayer(string mess)
	{
		notice = mess;
		isnotice = true;
	}

	public virtual void exceptionfindplayer(string mess)
	{
		notice = mess;
		isexception = true;
	}

	public virtual void donehuytimkiemdoithu()
	{
		ishuytimkiem = true;
	}

	public virtual void doneplaynow()
	{
	}

	public virtual void exceptionplaynoew(string mess)
	{
		exceptionfindplayer(mess);
	}
}
