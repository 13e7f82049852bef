extern alias server;
using System;
using UnityEngine;
using Xunit;
using Account = server::Server.Account;
using Conn = server::Server.Conn;
using IO = server::UnityPluginForWindowsPhone.myIO;
using Raw = OnlineTests.Raw;

// Reconnect after the link drops: the server's console cuts ann's link ("cut ann N": reset, and her
// network down N s); her client shows its reconnect frame and sends 58.
public class ReconnectTests
{
	static void Until(Func<bool> done, float seconds = 15)
	{
		for (float t = 0; t < seconds && !done(); t += 0.1f) UnityPlayer.Do("wait 0.1");
	}

	// Ann (her login remembered) waits at Toronto, bob sits down (ann breaks); ann's break hits
	// nothing (bob gets the ball in hand).
	static Raw AtTable(out string data)
	{
		Start.server.NewAccount("ann", "ann", "pw", 1);
		data = Start.Player();
		PlayerPrefs.SetInt("chaygamelandau", 1);
		UnityPlayer.Do("click LoginControl.CallNote");
		Start.Login("ann", "pw");
		UnityPlayer.Do("click MenuControl.CallPlaySimple");
		Start.Until("FrameSimple: [SelectSimpleTour]");
		UnityPlayer.Do("click SelectSimpleTour.CallToronto");
		Start.Until("Waiting for");
		Raw bob = new Raw("bob");
		bob.Send(52, bob.uid, 0);
		Start.Until("You are breaking balls");
		foreach (string c in new[] { "mouse down 690 160", "mouse up 690 160", "mouse down 920 400", "mouse move 920 330", "mouse up 920 330" })
			UnityPlayer.Do(c);
		bob.Wait(7);
		bob.Facts(1, 0, false, 0);
		bob.Wait(8);
		Until(() => EightBallClientGamePlay.turnnum == 1);
		return bob;
	}

	[Fact]
	public void ACutAtTheMenuShowsTheReconnectFrameThenTheMenu()
	{
		Start.Server();
		Start.Menu("ann");
		Start.server.Command("cut ann 1");
		Assert.Contains("FrameReconnect: [Reconnect]", Start.Until("FrameReconnect"));
		string menu = Start.Until("FrameMenu", 15);
		Assert.Contains("FrameMenu: [MenuControl]", menu);
		Assert.DoesNotContain("FrameReconnect", menu);
	}

	// Cut in the middle of a game, ann comes back to it (55 r=1, 17): the balls where her break
	// left them, bob's turn; bob's next shot and verdict reach her.
	[Fact]
	public void ACutInTheMiddleOfAGameResumesIt()
	{
		Start.Server();
		Raw bob = AtTable(out _);
		double x = AssemblyCSharp.myProgram.balls.ball[0].r.x, y = AssemblyCSharp.myProgram.balls.ball[0].r.y;
		Start.server.Command("cut ann 1");
		Assert.Contains("FrameReconnect: [Reconnect]", Start.Until("FrameReconnect"));
		Assert.Contains("tvNameOther: \"bob\"", Start.Until("tvNameOther", 15));
		Until(() => EightBallClientGamePlay.initflag);
		Assert.Equal(1, EightBallClientGamePlay.turnnum);
		Assert.False(EightBallClientGamePlay.isshootable);
		Assert.Equal(x, AssemblyCSharp.myProgram.balls.ball[0].r.x, 6);
		Assert.Equal(y, AssemblyCSharp.myProgram.balls.ball[0].r.y, 6);
		bob.Shoot(2, 1, 8, 8);
		Assert.Contains("tvketqua: \"You win\"", Start.Until("tvketqua", 20));
	}

	// The seat waits no longer: bob wins by concession, ann's reconnect finds nothing (55 r=0).
	[Fact]
	public void WhenTheGameHasEndedTheReconnectGoesToTheMenuWithANotice()
	{
		Start.Server().reconnectWait = 0;
		Raw bob = AtTable(out _);
		Start.server.Command("cut ann 1");
		Assert.Equal("ann", IO.readString(bob.Wait(98)));
		string menu = Start.Until("Your previous match has ended!", 20);
		Assert.Contains("Your previous match has ended!", menu);
		Assert.Contains("FrameMenu: [MenuControl]", menu);
	}

	// A bare reset, then a plain close: each time the client's own TCP reconnect sends 107, and
	// the account is on the new link.
	[Fact]
	public void TheTcpReconnectIsAttachedToTheAccount()
	{
		Start.Server();
		Account ann = Start.Menu("ann");
		Conn old = ann.conn;
		Start.server.Command("cut ann");
		Until(() => ann.conn != null);
		Assert.NotNull(ann.conn);
		Assert.NotSame(old, ann.conn);
		Assert.DoesNotContain("FrameReconnect", Start.Until("FrameReconnect", 2));
		old = ann.conn;
		lock (Start.server.sync) old.Close(false);
		Until(() => ann.conn != null);
		Assert.NotNull(ann.conn);
		Assert.NotSame(old, ann.conn);
	}

	// Ann's app goes to the background at the table (10, then her link closes): bob hears 10 and
	// 15; back, she resumes the game and bob hears 16.
	[Fact]
	public void APauseAtTheTableTellsTheOpponentAndTheGameResumes()
	{
		Start.Server();
		Raw bob = AtTable(out _);
		UnityPlayer.Do("pause true");
		Assert.Equal("True", IO.readString(bob.Wait(10)));
		bob.Wait(15);
		UnityPlayer.Do("pause false");
		bob.Wait(16);
		Assert.Contains("tvNameOther: \"bob\"", Start.Until("tvNameOther", 15));
	}

	// Ann's player stops mid-game and starts again: it logs in by itself (her login remembered)
	// and the login's 55 r=1 and 17 take her back to the table.
	[Fact]
	public void ARestartMidGameLogsInByItselfAndResumes()
	{
		Start.Server().reconnectWait = 15;
		string data;
		AtTable(out data);
		Start.Player(data);
		Assert.Contains("tvNameOther: \"bob\"", Start.Until("tvNameOther", 15));
		Assert.Equal(1, EightBallClientGamePlay.turnnum);
		UnityPlayer.Do("wait 15");
		Assert.True(Start.server.tables[Start.server.accounts["ann"]].playing);
	}

	// At the virtual opponent's table the app goes to the background (10, then the link closes);
	// back, the reconnect's 55 r=2 resumes that game.
	[Fact]
	public void APauseAtTheVirtualTableResumesItsGame()
	{
		Start.Server().virtualAfter = 1;
		Start.Menu("ann");
		UnityPlayer.Do("click MenuControl.CallPlaySimple");
		Start.Until("FrameSimple: [SelectSimpleTour]");
		UnityPlayer.Do("click SelectSimpleTour.CallToronto");
		Start.Until("It's your turn", 25);
		UnityPlayer.Do("pause true");
		UnityPlayer.Do("pause false");
		Assert.Contains("FrameReconnect: [Reconnect]", Start.Until("FrameReconnect"));
		Assert.Contains("scene GamePlayBrimeZaComputerScene", Start.Until("scene GamePlayBrimeZaComputerScene", 20));
	}

	// Cut before bob's break: 17 case 2 gives back the rack; his break (the 8 falls) reaches her.
	[Fact]
	public void ACutBeforeTheBreakResumesWithTheRack()
	{
		Start.Server();
		Start.Menu("ann");
		Raw bob = new Raw("bob");
		bob.Send(52, bob.uid, 0);
		UnityPlayer.Do("click MenuControl.CallPlaySimple");
		Start.Until("FrameSimple: [SelectSimpleTour]");
		UnityPlayer.Do("click SelectSimpleTour.CallToronto");
		Start.Until("Opponent is breaking balls");
		double x = AssemblyCSharp.myProgram.balls.ball[8].r.x, y = AssemblyCSharp.myProgram.balls.ball[8].r.y;
		Start.server.Command("cut ann 1");
		Start.Until("FrameReconnect");
		Start.Until("tvNameOther", 15);
		Until(() => EightBallClientGamePlay.initflag);
		Assert.Equal(x, AssemblyCSharp.myProgram.balls.ball[8].r.x, 9);
		Assert.Equal(y, AssemblyCSharp.myProgram.balls.ball[8].r.y, 9);
		Assert.False(EightBallClientGamePlay.isshootable);
		bob.Shoot(1, 0, 8, 8);
		Assert.Contains("tvketqua: \"You win\"", Start.Until("tvketqua", 20));
	}

	// At tat-tay, on the 8, ann calls a pocket and her link drops: the resume (17) gives back her
	// called pocket.
	[Fact]
	public void ACalledPocketIsBackAfterAResume()
	{
		Raw bob = OnlineTests.TatTay();
		Start.Until("Opponent is breaking balls");
		bob.Shoot(1, 0, 1, 1);
		bob.Shoot(2, 1, 2, 2);
		bob.Shoot(3, 2, 3, 3, 4, 5, 6, 7, 9, 10, 11, 12, 13, 14, 15);
		bob.Shoot(4, 3, 8);
		Until(() => CallHole.cantouch);
		UnityPlayer.Do("click CallHole.CallSelectHole 3");
		bob.Wait(21);
		Start.server.Command("cut ann 1");
		Assert.Contains("FrameReconnect: [Reconnect]", Start.Until("FrameReconnect"));
		Start.Until("tvNameOther", 15);
		Until(() => EightBallClientGamePlay.initflag);
		Assert.Contains("callpoker3: shown", Start.Until("callpoker3"));
	}
}
