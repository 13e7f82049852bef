extern alias server;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityPluginForWindowsPhone;
using Xunit;
using Account = server::Server.Account;
using IO = server::UnityPluginForWindowsPhone.myIO;
using Msg = server::UnityPluginForWindowsPhone.Message;
using Table = server::Server.Table;
using Facts = server::Server.Facts;
using GameServer = server::Server.GameServer;

// Play online: the in-process player is ann; her opponent, bob, speaks the protocol raw.
public class OnlineTests
{
	// bob: a client over TCP built from the server's own Message and myIO; Wait runs ann's frames.
	internal class Raw
	{
		readonly TcpClient tcp = new TcpClient("127.0.0.1", Start.server.port);
		readonly ConcurrentQueue<Msg> inbox = new ConcurrentQueue<Msg>();
		public readonly int uid;

		public Raw(string nick, long money = 5000)
		{
			Start.server.NewAccount(nick, nick, "pw", 1).money = money;
			new Thread(Read) { IsBackground = true }.Start();
			Send(1, (byte)1, "340:19", "raw", "ENG", (byte)0, nick, nick, "pw");
			uid = IO.readInt(Wait(1));
		}

		void Read()
		{
			try
			{
				while (true)
				{
					byte[] head = Bytes(10);
					inbox.Enqueue(new Msg(head[0], Bytes(IO.bytes2Int(new[] { head[6], head[7], head[8], head[9] })), -1));
				}
			}
			catch (Exception) { }
		}

		byte[] Bytes(int n)
		{
			byte[] b = new byte[n];
			for (int at = 0; at < n; )
			{
				int got = tcp.GetStream().Read(b, at, n - at);
				if (got <= 0) throw new SocketException();
				at += got;
			}
			return b;
		}

		public void Send(byte cmd, params object[] fields)
		{
			Msg m = new Msg(cmd);
			foreach (object f in fields)
				if (f is int) IO.writeInt((int)f, m);
				else if (f is short) IO.writeShort((short)f, m);
				else if (f is byte) IO.writeByte((byte)f, m);
				else if (f is bool) IO.writeBoolean((bool)f, m);
				else if (f is double) IO.writeDouble((double)f, m);
				else IO.writeString((string)f, m);
			byte[] frame = GameServer.Frame(m, -2);
			tcp.GetStream().Write(frame, 0, frame.Length);
		}

		// The next message cmd, the others before it passed over.
		public Msg Wait(byte cmd)
		{
			for (int i = 0; i < 300; i++)
			{
				Msg m;
				while (inbox.TryDequeue(out m))
					if (m.getCmd() == cmd) return m;
				UnityPlayer.Do("wait 0.05");
			}
			throw new TimeoutException("no " + cmd);
		}

		// A shot that goes nowhere, from the foot spot down the table, then its facts as the shooter
		// gives them (the ball hit first and what fell), then the verdict.
		public void Shoot(int hit, int turn, int first, params int[] pots)
		{
			Send(7, uid, (short)0, (short)0, (short)300, (short)0, (short)-5334, (short)0, (short)-1, 0, turn);
			Wait(7);
			Facts(hit, turn, true, first, pots);
			Wait(8);
		}

		public void Facts(int hit, int turn, bool shooter, int first, params int[] pots)
		{
			List<object> f = new List<object> { uid, hit, turn, shooter, 60 + pots.Length, first, Array.IndexOf(pots, 0) < 0 && pots.Length > 0,
				Array.IndexOf(pots, 0) >= 0, pots.Length, Array.IndexOf(pots, 8) >= 0, 4, false, false, false, false, false, (byte)0 };
			foreach (int b in pots) f.Add(b);
			for (int i = 0; i < 32; i++) f.Add(0.0);
			for (int i = 0; i < 16; i++) f.Add(1);
			Send(8, f.ToArray());
		}

		public void Close() { tcp.Close(); }
	}

	static void Until(Func<bool> done, float seconds = 15)
	{
		for (float t = 0; t < seconds && !done(); t += 0.1f) UnityPlayer.Do("wait 0.1");
	}

	static void ToVenues()
	{
		UnityPlayer.Do("click MenuControl.CallPlaySimple");
		Start.Until("FrameSimple: [SelectSimpleTour]");
	}

	[Fact]
	public void TwoPlayersMeetShootByTheVerdictsSeeTheGameOverAndPlayAgain()
	{
		Start.Server();
		Account ann = Start.Menu("ann");
		ToVenues();
		UnityPlayer.Do("click SelectSimpleTour.CallToronto");
		Assert.Contains("tvwaitfindplayer: \"Waiting for an opponent...\"", Start.Until("Waiting for"));
		Raw bob = new Raw("bob");
		bob.Send(52, bob.uid, 0);
		Msg seated = bob.Wait(52);
		IO.readByte(seated);
		IO.readInt(seated);
		int table = IO.readInt(seated);
		Start.Until("You are breaking balls");
		// Ann aims down the table, away from the rack, and pulls the stick a little: no ball is hit.
		foreach (string c in new[] { "mouse down 690 160", "mouse up 690 160", "mouse down 920 400", "mouse move 920 330", "mouse up 920 330" })
			UnityPlayer.Do(c);
		bob.Wait(7);
		bob.Facts(1, 0, false, 0);
		Assert.Equal(7, IO.readShort(bob.Wait(8)));
		Assert.Contains("You should hit your ball", Start.Until("hit your ball"));
		Assert.Equal(1, EightBallClientGamePlay.turnnum);
		Assert.False(EightBallClientGamePlay.isshootable);
		// Bob's shot comes back to both; he says the 8 fell first: he loses.
		bob.Shoot(2, 1, 8, 8);
		string over = Start.Until("tvketqua", 20);
		Assert.Contains("tvketqua: \"You win\"", over);
		Assert.Contains("tvtienketqua: \"+500\"", over);
		Assert.Equal(5500, ann.money);
		Assert.Equal(1, ann.win);
		bob.Send(53, bob.uid, table);
		Assert.Contains("tvchoilaiother: \"I want to play again\"", Start.Until("play again"));
		UnityPlayer.Do("click GameOver.CallChoiLai");
		Assert.Contains("Opponent is breaking balls", Start.Until("Opponent is breaking balls"));
	}

	// ann, at the menu with 20000, accepts bob's tat-tay invite.
	internal static Raw TatTay()
	{
		Start.Server();
		Start.Menu("ann", 20000);
		Raw bob = new Raw("bob", 20000);
		bob.Send(52, bob.uid, 8);
		Start.Until("sFrameMoiDauTatTay");
		UnityPlayer.Do("click PublicControl.CallYesInviteTatTay");
		return bob;
	}

	[Fact]
	public void ATatTayInviteLeadsToABestOfThreeWithAChatLineAndBackToTheMenu()
	{
		Raw bob = TatTay();
		Account ann = Start.server.accounts["ann"];
		for (int game = 1; game <= 2; game++)
		{
			Start.Until("Opponent is breaking balls", 20);
			bob.Shoot(1, 0, 8, 8);
			Assert.Contains("tvratio: \"" + game + " : 0\"", Start.Until("tvratio: \"" + game, 15));
			if (game == 2) break;
			UnityPlayer.Do("click GameOverTatTay.CallChat");
			UnityPlayer.Do("click GameOverTatTay.CallHoanHao");
			Assert.Contains("tvMessYou: \"Perfect!\"", Start.Until("Perfect!"));
			Msg chat = bob.Wait(100);
			Assert.Equal("ann", IO.readString(chat));
			Assert.Equal("Perfect!", IO.readString(chat));
		}
		Assert.Equal(30000, ann.money);
		Assert.Equal(10000, IO.readLong(bob.Wait(116)));
		Assert.Contains("tvmyMoney: \"30000\"", Start.Until("tvmyMoney: \"30000\""));
		UnityPlayer.Do("click GameOverTatTay.CallBack");
		string menu = Start.Until("FrameMenu");
		Assert.Contains("FrameMenu: [MenuControl]", menu);
		Assert.DoesNotContain("FrameGameOverTatTay", menu);
	}

	// At tat-tay a player on the 8 calls its pocket: the opponent's call shows red, one's own goes
	// to the opponent (21).
	[Fact]
	public void OnTheEightThePocketIsCalledAndShownToTheOpponent()
	{
		Raw bob = TatTay();
		Start.Until("Opponent is breaking balls");
		// Bob pots on the break, then a solid (his group), then every other ball: both are on the 8.
		bob.Shoot(1, 0, 1, 1);
		bob.Shoot(2, 1, 2, 2);
		bob.Shoot(3, 2, 3, 3, 4, 5, 6, 7, 9, 10, 11, 12, 13, 14, 15);
		Until(() => EightBallClientGamePlay.turnnum == 3 && EightBallClientGamePlay.endgameplayer2);
		bob.Send(21, bob.uid, 3, 5);
		Assert.Contains("callpoker5: shown", Start.Until("callpoker5"));
		bob.Shoot(4, 3, 8);
		Until(() => CallHole.cantouch);
		UnityPlayer.Do("click CallHole.CallSelectHole 3");
		Msg called = bob.Wait(21);
		Assert.Equal(4, IO.readInt(called));
		Assert.Equal(3, IO.readInt(called));
		Assert.Contains("callpoker3: shown", UnityPlayer.Show());
	}

	[Fact]
	public void AnAcceptedChallengeSeatsBothAndLeavingConcedes()
	{
		Start.Server().reconnectWait = 0;
		Start.Menu("ann");
		Raw bob = new Raw("bob");
		bob.Send(52, bob.uid, 0);
		string invite = Start.Until("tvnamemoidau");
		Assert.Contains("tvnamemoidau: \"bob\"", invite);
		Assert.Contains("tvchipmoidau: \"500\"", invite);
		UnityPlayer.Do("click PublicControl.CallYesInvite");
		Start.Until("Opponent is breaking balls");
		bob.Close();
		Until(() => EightBallClientGamePlay.arraymes.Contains("bob leave match"));
		Assert.Contains("bob leave match", EightBallClientGamePlay.arraymes);
		Assert.Contains("tvketqua: \"You win\"", Start.Until("tvketqua"));
		Assert.Equal(1, Start.server.accounts["bob"].giveup);
	}

	[Fact]
	public void TheServerRefusesAVenueWithoutItsGoldAndASearchCanBeCancelled()
	{
		Start.Server();
		Account ann = Start.Menu("ann");
		ann.money = 100;
		ToVenues();
		UnityPlayer.Do("click SelectSimpleTour.CallToronto");
		Assert.Contains("tvwaitfindplayer: \"You are not enough gold to play!\"", Start.Until("not enough gold"));
		Start.Until("FrameSimple: [SelectSimpleTour]");
		ann.money = 5000;
		UnityPlayer.Do("click SelectSimpleTour.CallToronto");
		Start.Until("Waiting for");
		UnityPlayer.Do("click FindPlayer.CallBack");
		Assert.Contains("FrameSimple: [SelectSimpleTour]", Start.Until("FrameSimple"));
	}

	// Nobody shoots: each turn's clock passes the turn (9, with turn numbers the client accepts)
	// and the sixth missed turn ends the game (126).
	[Fact]
	public void TheTurnClockPassesTheTurnAndSixMissedTurnsEndTheGame()
	{
		Start.Server().turnSeconds = 1;
		Start.Menu("ann");
		Raw bob = new Raw("bob");
		bob.Send(52, bob.uid, 0);
		ToVenues();
		UnityPlayer.Do("click SelectSimpleTour.CallToronto");
		Until(() => EightBallClientGamePlay.arraymes.Contains(VN.ketthucbando6luotkodanh), 20);
		Assert.Equal(5, EightBallClientGamePlay.turnnum);
		Assert.False(ShareNetWork.disconnectudp);
	}

	// The verdict on the shooter's facts, by the rule class, in the codes each seat reads.
	[Fact]
	public void TheVerdictGivesTheCodesOfEachSeat()
	{
		Table t = new Table();
		Func<int, int[], int[]> play = (first, pots) => GameServer.Verdict(t, new Facts { ballfirsttouch = first, bih = pots, nih = pots.Length,
			newballinhole = pots.Length > 0 && pots[0] > 0, ball0inhole = Array.IndexOf(pots, 0) >= 0, ball8inhole = Array.IndexOf(pots, 8) >= 0, numberballinwall = 4 });
		Assert.Equal(new[] { 1, 1, 1, 1, 0 }, play(1, new[] { 3 }));
		Assert.Equal(12, play(9, new[] { 10 })[0]);
		Assert.Equal(1, t.small);
		t.shooter = 1;
		Assert.Equal(new[] { 20, 20, 2, 2, 2 }, play(2, new[] { 0 }));
		Assert.Equal(new[] { 4, 0 }, play(2, new[] { 8 })[0..2]);
	}

	// Ball positions are rounded through their fixed-point text: a negative whole number keeps
	// its sign and a value near zero keeps its digits.
	[Fact]
	public void AutoroundKeepsTheSignAndSmallValues()
	{
		MethodInfo round = typeof(EightBallClientGamePlay).GetMethod("autoround", BindingFlags.NonPublic | BindingFlags.Static);
		Assert.Equal(-1.0, round.Invoke(null, new object[] { -1.0 }));
		Assert.Equal(0.0000123457, (double)round.Invoke(null, new object[] { 0.0000123456789 }), 12);
		Assert.Equal(-0.5334, (double)round.Invoke(null, new object[] { -0.5334 }), 12);
	}
}
