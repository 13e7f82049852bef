using UnityEngine;
using UnityPluginForWindowsPhone;

/// <summary>
/// Calling the pocket at the online table, on the tables that need it. When the shooter must call
/// (cantouch, set by EightBallClientGamePlay), a press on a pocket (numbered as the buttons;
/// EightBallClientGamePlay.hamchuyendoilo gives the engine's) picks it, marks it green and tells
/// the opponent (21: userid, turn, pocket). The shot carries it too (Stick).
/// </summary>
public class CallHole : MonoBehaviour
{
	public static int hasselectedhole = -1;
	public static bool cantouch;
	public GameObject poker, callpoker1, callpoker2, callpoker3, callpoker4, callpoker5, callpoker6;

	public void CallSelectHole(int hole)
	{
		if (!cantouch || !EightBallClientGamePlay.isshootable)
			return;
		cantouch = false;
		hasselectedhole = hole;
		EightBallClientGamePlay.isselecthole = false;
		EightBallClientGamePlay.hasselecthole = hole;
		showhole(hole, Color.green);
		Message m = new Message((byte)21);
		myIO.writeInt(ShareNetWork.player.userid, m);
		myIO.writeInt(EightBallClientGamePlay.turnnum, m);
		myIO.writeInt(hole, m);
		ShareNetWork.session.sendMessageUDP(m, 1);
	}

	public void showhole(int hole, Color color)
	{
		poker.SetActive(false);
		GameObject called = new GameObject[] { callpoker1, callpoker2, callpoker3, callpoker4, callpoker5, callpoker6 }[hole - 1];
		called.GetComponent<SpriteRenderer>().color = color;
		called.SetActive(true);
	}
}
