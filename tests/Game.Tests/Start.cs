using System.IO;
using UnityEngine;
using UnityPluginForWindowsPhone;

// Starts the player as a new user would: a fresh profile folder and the server setting.
static class Start
{
	public static string Player(string portUrl = "http://127.0.0.1:9/CollectionServices/readFile.jsp", int port = 9)
	{
		string data = Path.Combine(Path.GetTempPath(), "eightball-test-" + System.Guid.NewGuid().ToString("N"));
		ShareNetWork.iGameOver = 0;
		ShareNetWork.port = port;
		ShareNetWork.session = null;
		ShareNetWork.player = null;
		UnityPlayer.Boot(data, "127.0.0.1", portUrl);
		UnityPlayer.Do("wait 1");
		return data;
	}
}
