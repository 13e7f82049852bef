extern alias server;
using OfflineBrimeZaAssemblyCSharp;
using UnityEngine;
using Xunit;
using Account = server::Server.Account;
using VirtualGame = server::Server.VirtualGame;
using GameServer = server::Server.GameServer;

// Play against a virtual opponent: alone at a venue, ann is seated against a made-up player whom
// her client plays itself (GamePlayBrimeZaComputerScene), reporting to the server.
public class VirtualTests
{
	static void AloneAtToronto()
	{
		UnityPlayer.Do("click MenuControl.CallPlaySimple");
		Start.Until("FrameSimple: [SelectSimpleTour]");
		UnityPlayer.Do("click SelectSimpleTour.CallToronto");
		Start.Until("Opponent is breaking balls");
	}

	// The virtual opponent breaks (its turns go to the server in 74); on her turn ann concedes
	// from the table's menu (75 code 0): the stake is gone and she is back at the menu.
	[Fact]
	public void AloneAtAVenueAnnPlaysTheVirtualOpponentAndConcedes()
	{
		Start.Server().virtualAfter = 1;
		Account ann = Start.Menu("ann");
		AloneAtToronto();
		// The break may pot (the physics differs by a last bit between machines): then it plays on.
		Assert.Contains("It's your turn", Start.Until("It's your turn", 90));
		int onTable = 0;
		for (int i = 1; i < 16; i++) if (i != 8 && myProgram.balls.ball[i].in_game != 0) onTable++;
		Assert.Equal(onTable, System.Array.FindAll(Start.server.virtuals[ann].left, b => b).Length);
		UnityPlayer.Do("click BuyStickOffline.CallXinThua");
		string menu = Start.Until("FrameMenu", 15);
		Assert.Contains("FrameMenu: [MenuControl]", menu);
		Assert.Contains("tvMoney: \"4500\"", menu);
		Assert.Equal(4500, ann.money);
		Assert.Equal(1, ann.giveup);
		Assert.Empty(Start.server.virtuals);
	}

	// After the break ann's player stops; started again, her login resumes the game (55 r=2): the
	// same opponent, the balls where they were, her turn.
	[Fact]
	public void ARestartMidGameThenLoginResumesIt()
	{
		Start.Server().virtualAfter = 1;
		Start.server.NewAccount("ann", "ann", "pw", 1);
		string data = Start.Player();
		PlayerPrefs.SetInt("chaygamelandau", 1);
		Start.Login("ann", "pw");
		AloneAtToronto();
		Start.Until("It's your turn", 90);
		string opponent = Start.server.virtuals[Start.server.accounts["ann"]].bot.name;
		float x = myProgram.balls.ball[5].r.x, y = myProgram.balls.ball[5].r.y;
		Start.Player(data);
		string resumed = Start.Login("ann", "pw", "tvNameOther");
		Assert.Contains("tvNameOther: \"" + opponent.Split(' ')[0] + "\"", resumed);
		for (int i = 0; i < 50 && !OfflineBrimeZaEightBallClientGamePlay.initflag; i++) UnityPlayer.Do("wait 0.1");
		Assert.Equal(x, myProgram.balls.ball[5].r.x, 4);
		Assert.Equal(y, myProgram.balls.ball[5].r.y, 4);
		Assert.True(OfflineBrimeZaEightBallClientGamePlay.player1);
	}

	// The end codes of 75: 1 and 4 (player1's or the opponent's last shot) the player won, 2 and 3
	// lost, 0 conceded.
	[Fact]
	public void TheEndCodesSettleTheStakeForTheRightSide()
	{
		foreach (byte code in new byte[] { 0, 1, 2, 3, 4 })
		{
			Account a = new Account();
			Assert.Equal(code == 1 || code == 4, GameServer.Settle(new VirtualGame { player = a, stake = 500 }, code));
			Assert.Equal(code == 1 || code == 4 ? 5500 : 4500, a.money);
			Assert.Equal(code == 0 ? 1 : 0, a.giveup);
		}
	}
}
