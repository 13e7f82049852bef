using UnityEngine;
using UnityPluginForWindowsPhone;

/// <summary>
/// The menu of the virtual opponent's table: CallMenu opens and closes it, CallXinThua concedes
/// (75 with code 0; the server's 75 0 then takes the player back to the menu). A tournament's match
/// clock that runs out (OfflineBrimeZaTotalTimer) ends the game too: isxinthua, player1's clock, is
/// a loss (code 2 as a lost shot of player1), isxinthang, the opponent's, a win (1).
/// </summary>
public class BuyStickOffline : MonoBehaviour
{
	public static bool isxinthua, isxinthang;
	public GameObject sFrameMenu;

	void OnEnable()
	{
		isxinthua = isxinthang = false;
	}

	public void CallMenu()
	{
		sFrameMenu.SetActive(!sFrameMenu.activeSelf);
	}

	public void CallXinThua()
	{
		sFrameMenu.SetActive(false);
		sendendgame(0);
	}

	void Update()
	{
		if (isxinthua)
		{
			isxinthua = false;
			sendendgame(2);
		}
		else if (isxinthang)
		{
			isxinthang = false;
			sendendgame(1);
		}
	}

	void sendendgame(int code)
	{
		if (OfflineBrimeZaEightBallClientGamePlay.isfinished)
			return;
		OfflineBrimeZaEightBallClientGamePlay.isfinished = true;
		Message m = new Message((byte)75);
		myIO.writeInt(ShareNetWork.player.userid, m);
		myIO.writeByte(code, m);
		ShareNetWork.session.sendMessageUDP(m, 1);
	}
}
