using UnityEngine;
using UnityPluginForWindowsPhone;

public class CheatGame : MonoBehaviour {

	public static bool ischeatcode = false;
	public static string smesscheatcode;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void  Update () {

		// The flag is cleared before sending, so each request set elsewhere goes out once as
		// message 127 with the nick and the text.
		if(ischeatcode)
		{
			ischeatcode = false;
			Message mescc = new Message(127);
			myIO.writeString(ShareNetWork.player.nick, mescc);
			myIO.writeString(smesscheatcode, mescc);
			ShareNetWork.session.sendMessageTCP(mescc);
		}
	}
}
