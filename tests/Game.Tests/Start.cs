extern alias server;
using System.IO;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using UnityPluginForWindowsPhone;
using GameServer = server::Server.GameServer;

// Starts the game as a new user would: the server stand-in on free ports, and the player with a
// fresh profile folder pointed at it.
static class Start
{
	public static GameServer server;

	static int FreePort()
	{
		TcpListener l = new TcpListener(IPAddress.Loopback, 0);
		l.Start();
		int port = ((IPEndPoint)l.LocalEndpoint).Port;
		l.Stop();
		return port;
	}

	public static GameServer Server()
	{
		if (server != null) server.Stop();
		server = new GameServer(FreePort(), FreePort());
		server.Start();
		return server;
	}

	// The player on a new profile (or the given one), against the server if one runs; facebook: the
	// person who signs in to Facebook (ID:NAME[:FRIEND,...]).
	public static string Player(string data = null, string facebook = null)
	{
		data = data ?? Path.Combine(Path.GetTempPath(), "eightball-test-" + System.Guid.NewGuid().ToString("N"));
		if (ShareNetWork.session != null) ShareNetWork.session.setnullTCP();
		ShareNetWork.session = null;
		ShareNetWork.player = null;
		ShareNetWork.iGameOver = 0;
		ShareNetWork.port = 9;
		ShareNetWork.isBackLogin = false;
		ShareNetWork.baotri = 0;
		ShareNetWork.virfirstturn = false;
		// A new process: no online table's state left by the last test's game.
		EightBallClientGamePlay.resetstaticvar();
		UnityPlayer.Boot(data, "127.0.0.1", server == null ? "http://127.0.0.1:9/" : "http://127.0.0.1:" + server.httpPort + "/CollectionServices/readFile.jsp", facebook);
		UnityPlayer.Do("wait 1");
		return data;
	}

	// Logs in by name and password from the login frame.
	public static string Login(string name, string pass, string expect = "FrameMenu: [MenuControl]")
	{
		UnityPlayer.Do("click LoginControl.CallDialogLoginUser");
		UnityPlayer.Do("type sUserName " + name);
		UnityPlayer.Do("type sPass " + pass);
		UnityPlayer.Do("click LoginControl.CallLogin");
		return Until(expect);
	}

	// A returning player (the tutorial seen) with an account on the server, logged in at the menu.
	public static server::Server.Account Menu(string name, long money = 5000)
	{
		server::Server.Account a = server.NewAccount(name, name, "pw", 1);
		a.money = money;
		Player();
		PlayerPrefs.SetInt("chaygamelandau", 1);
		Login(name, "pw");
		return a;
	}

	// Waits until the screen shows the text, or the seconds run out; returns the screen.
	public static string Until(string text, float seconds = 10)
	{
		for (float t = 0; t < seconds && !UnityPlayer.Show().Contains(text); t += 0.1f) UnityPlayer.Do("wait 0.1");
		return UnityPlayer.Show();
	}
}
