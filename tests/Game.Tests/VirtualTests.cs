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

	// On her turn only the 8 is left, in front of the corner across from the cue ball: she pots it
	// and the game is over. Play again: the opponent's answer (121) shows, then the next game
	// against the same opponent at the same stake.
	[Fact]
	public void AfterTheGamePlayAgainStartsTheNextAgainstTheSameOpponent()
	{
		Start.Server().virtualAfter = 1;
		Account ann = Start.Menu("ann");
		AloneAtToronto();
		Start.Until("It's your turn", 90);
		Account bot = Start.server.virtuals[ann].bot;
		myVec c = myProgram.balls.ball[0].r, p = vmath.vec_xyz(c.x < 0 ? vmath.TABLE_W : -vmath.TABLE_W, c.y < 0 ? vmath.TABLE_H : -vmath.TABLE_H, 0);
		float d = 0.2f / vmath.vec_abs(vmath.vec_diff(c, p));
		for (int i = 1; i < 16; i++) myProgram.balls.ball[i].in_game = i == 8 ? 1 : 0;
		myProgram.balls.ball[8].r = vmath.vec_xyz(p.x + (c.x - p.x) * d, p.y + (c.y - p.y) * d, 0);
		Vector3 aim = vmath.getTableCorFromCore(myProgram.balls.ball[8].r);
		TwoPlayerTests.Shoot(aim.x, aim.y, 6, () => OfflineBrimeZaEightBallClientGamePlay.isfinished);
		Assert.Contains("FrameGameOver", Start.Until("tvketqua", 20));
		UnityPlayer.Do("click GameOver.CallChoiLai");
		string again = Start.Until("tvchoilaiother: \"I");
		Assert.Contains("tvchoilaiyou: \"I want to play again\"", again);
		Assert.Contains("tvchoilaiother: \"I want to play again\"", again);
		Assert.Contains("Opponent is breaking balls", Start.Until("Opponent is breaking balls", 15));
		Assert.Contains("scene GamePlayBrimeZaComputerScene", UnityPlayer.Show());
		Assert.Same(bot, Start.server.virtuals[ann].bot);
		Assert.Equal(500, Start.server.virtuals[ann].stake);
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
