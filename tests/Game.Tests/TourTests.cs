extern alias server;
using UnityEngine;
using UnityPluginForWindowsPhone;
using Xunit;
using Account = server::Server.Account;

// Tournaments: from the menu to a tier (the fee), the search (the refund when it is cancelled), the
// bracket of eight with hero players, the matches, the final's result, and the invites.
public class TourTests
{
	// A tier's fee is 2000 (tier 0): the search takes it.
	static void Join()
	{
		UnityPlayer.Do("click MenuControl.CallTournament");
		Start.Until("FrameTour: [SelectTour]");
		UnityPlayer.Do("click SelectTour.CallWorld");
		Start.Until("scene Tournament");
	}

	// Ann joins, then bob: their quarter-final is at the online table.
	static OnlineTests.Raw JoinWithBob()
	{
		Join();
		Start.Until("Waiting for players");
		OnlineTests.Raw bob = new OnlineTests.Raw("bob");
		bob.Send(87, bob.uid, (byte)0, 0);
		return bob;
	}

	// Too little gold for the tier: its notice with the fee, and Yes opens the shop's gold page. The
	// menu's tournament button opens the tiers, not the venues.
	[Fact]
	public void TooLittleGoldForTheFeeLeadsToTheShop()
	{
		Start.Server().NewAccount("ann", "ann", "pw", 1).money = 1500;
		Start.Player();
		PlayerPrefs.SetInt("chaygamelandau", 1);
		Start.Login("ann", "pw");
		UnityPlayer.Do("click MenuControl.CallTournament");
		string tiers = Start.Until("FrameTour: [SelectTour]");
		Assert.Contains("FrameTour: [SelectTour]", tiers);
		Assert.DoesNotContain("FrameSimple: [SelectSimpleTour]", tiers);
		UnityPlayer.Do("click SelectTour.CallWorld");
		Assert.Contains("tvReqMoneyTour: \"2000\"", Start.Until("sFrameReqTour"));
		UnityPlayer.Do("click SelectTour.CallYes");
		Assert.Contains("FrameMuaGold: [MuaGoldControl]", Start.Until("FrameMuaGold"));
	}

	// Ann pays 2000 and waits (one of eight places taken); back cancels (87/1), the server's 87/6
	// gives the fee back and she is at the menu.
	[Fact]
	public void JoiningPaysTheFeeAndCancellingRefundsIt()
	{
		Start.Server().tourFillAfter = 60;
		Account ann = Start.Menu("ann");
		Join();
		string waiting = Start.Until("Waiting for players");
		Assert.Contains("lbmoneytotal: \"3000\"", waiting);
		Assert.Contains("sP1: sprite sActive", waiting);
		Assert.Contains("sP2: sprite sWait", waiting);
		Assert.Equal(3000, ann.money);
		UnityPlayer.Do("click PublicTour.CallBack");
		Assert.Contains("tvMoney: \"5000\"", Start.Until("FrameMenu: [MenuControl]"));
		Assert.Equal(5000, ann.money);
	}

	// Alone in the queue, ann gets seven heroes; her quarter-final is against one, at the virtual
	// opponent's table. She concedes: back at the bracket the hero has won and waits in the
	// semi-final. She leaves (87/2): while the server does not answer her fee is not refunded; its
	// 87/7 takes her to the menu.
	[Fact]
	public void TheQuarterFinalAgainstAHeroEndsAndTheBracketMovesOn()
	{
		Start.Server().tourFillAfter = 1;
		Account ann = Start.Menu("ann");
		Join();
		Assert.Contains("nameP1Quarterfinals01: \"ann\"", Start.Until("PanelViewTour"));
		string table = Start.Until("You are breaking balls", 15);
		Assert.Contains("scene GamePlayBrimeZaComputerScene", table);
		Assert.Contains("tourlb: \" Quarterfinal\"", table);
		string hero = Start.server.tours[ann].match[0].b.name;
		UnityPlayer.Do("click BuyStickOffline.CallXinThua");
		string bracket = Start.Until("statusQuarterfinals01: \"" + hero + " Win\"", 15);
		Assert.Contains("statusQuarterfinals01: \"" + hero + " Win\"", bracket);
		Assert.Contains("nameP1Semifinal01: \"" + hero + "\"", bracket);
		server::Server.Conn link = ann.conn;
		link.account = null;
		UnityPlayer.Do("click PublicTour.CallBack");
		Assert.Contains("PanelQuitGame", UnityPlayer.Show());
		UnityPlayer.Do("click PublicTour.CallYes");
		UnityPlayer.Do("wait 6");
		Assert.Equal(3000, ShareNetWork.player.moneys);
		link.account = ann;
		Assert.Contains("tvMoney: \"3000\"", Start.Until("FrameMenu: [MenuControl]"));
		Assert.Equal(3000, ann.money);
	}

	// Bob joins after ann: their quarter-final is at the online table (GamePlayScene). Bob concedes
	// ("tour win ann"): ann is back at the bracket, the winner of the first quarter-final.
	[Fact]
	public void AQuarterFinalBetweenTwoPersonsIsPlayedAtTheOnlineTable()
	{
		Start.Server().tourFillAfter = 3;
		Account ann = Start.Menu("ann");
		OnlineTests.Raw bob = JoinWithBob();
		string table = Start.Until("scene GamePlayScene", 15);
		Assert.Contains("tvNameOther: \"bob\"", Start.Until("You are breaking balls"));
		Assert.Contains("tourlb: \" Quarterfinal\"", table);
		Start.server.Command("tour win ann");
		Assert.Contains("statusQuarterfinals01: \"ann Win\"", Start.Until("ann Win", 15));
	}

	// At a tournament's online table each player's match clock runs (tt1/tt2 in the verdicts): ann
	// breaks, bob does not shoot and his clock runs out; her screen reads it as won on total time
	// and she wins the quarter-final.
	[Fact]
	public void AMatchClockThatRunsOutAtTheOnlineTableLosesTheMatch()
	{
		Start.Server().tourFillAfter = 3;
		Start.server.tourClock = 8;
		Start.Menu("ann");
		OnlineTests.Raw bob = JoinWithBob();
		Start.Until("You are breaking balls", 20);
		foreach (string c in new[] { "mouse down 690 160", "mouse up 690 160", "mouse down 920 400", "mouse move 920 330", "mouse up 920 330" })
			UnityPlayer.Do(c);
		bob.Wait(7);
		bob.Facts(1, 0, false, 0);
		bob.Wait(8);
		Assert.Contains("totaltimeobj2: \"0:0", Start.Until("totaltimeobj2: \"0:0"));
		for (int i = 0; i < 150 && !EightBallClientGamePlay.arraymes.Contains(VN.thangdothoigiantong); i++) UnityPlayer.Do("wait 0.1");
		Assert.Contains(VN.thangdothoigiantong, EightBallClientGamePlay.arraymes);
		Assert.Contains("statusQuarterfinals01: \"ann Win\"", Start.Until("ann Win", 20));
	}

	// Bob joins first and breaks; ann does not shoot and her match clock runs out: her screen says
	// why at once, ahead of the turn's messages, then the bracket.
	[Fact]
	public void TheSideWhoseMatchClockRunsOutIsToldWhy()
	{
		Start.Server().tourFillAfter = 5;
		Start.server.tourClock = 8;
		OnlineTests.Raw bob = new OnlineTests.Raw("bob");
		bob.Send(87, bob.uid, (byte)0, 0);
		Start.Menu("ann");
		Join();
		Start.Until("Opponent is breaking balls", 20);
		bob.Shoot(1, 0, 0);
		Assert.Contains("stvMessage: \"" + VN.ketthucthoigiantong, Start.Until(VN.ketthucthoigiantong, 30));
		Assert.Contains("statusQuarterfinals01: \"bob Win\"", Start.Until("bob Win", 20));
	}

	// Ann's player stops mid-match at a tournament's table of two persons and starts again: the
	// login's 55 r=1 carries the tournament (after 87/5 isA 0), so the table is the match's and
	// its end leads to the bracket.
	[Fact]
	public void ARestartMidMatchAtATournamentTableResumesTheMatch()
	{
		Start.Server().tourFillAfter = 3;
		Start.server.reconnectWait = 15;
		Start.server.NewAccount("ann", "ann", "pw", 1);
		string data = Start.Player();
		PlayerPrefs.SetInt("chaygamelandau", 1);
		UnityPlayer.Do("click LoginControl.CallNote");
		Start.Login("ann", "pw");
		OnlineTests.Raw bob = JoinWithBob();
		Start.Until("You are breaking balls", 20);
		Start.Player(data);
		string table = Start.Until("tourlb", 20);
		Assert.Contains("tourlb: \" Quarterfinal\"", table);
		Assert.Matches("totaltimeobj1: \"[23]:[0-5][0-9]\"", table);
		Start.server.Command("tour win ann");
		Assert.Contains("statusQuarterfinals01: \"ann Win\"", Start.Until("ann Win", 15));
	}

	// Ann's link drops during her quarter-final against a hero: the place waits, and back (58) she
	// is at that match again (87/5 and 55 r=2); her concession then takes her to the bracket.
	[Fact]
	public void ACutDuringAMatchAgainstAHeroKeepsThePlace()
	{
		Start.Server().tourFillAfter = 1;
		Account ann = Start.Menu("ann");
		Join();
		Start.Until("You are breaking balls", 15);
		Start.server.Command("cut ann 3");
		Assert.Contains("FrameReconnect: [Reconnect]", Start.Until("FrameReconnect"));
		Assert.Contains("tourlb: \" Quarterfinal\"", Start.Until("scene GamePlayBrimeZaComputerScene", 20));
		Assert.Equal(0, Start.server.tours[ann].match[0].iwin);
		UnityPlayer.Do("click BuyStickOffline.CallXinThua");
		Assert.Contains("statusQuarterfinals01", Start.Until("PanelViewTour", 15));
	}

	// Each of ann's heroes concedes ("tour win ann" at its table): she wins the final. The result
	// shows her as the winner with the prize (six fees) added, and her quick chat.
	[Fact]
	public void WinningTheFinalShowsTheResultAndPaysThePrize()
	{
		Start.Server().tourFillAfter = 1;
		Start.server.heroSeconds = 1;
		Account ann = Start.Menu("ann");
		Join();
		foreach (string round in new[] { "Quarterfinal", "Semifinal", "Final" })
		{
			Start.Until("tourlb: \" " + round + "\"", 25);
			Start.Until("You are breaking balls");
			Start.server.Command("tour win ann");
		}
		string result = Start.Until("lbtotalmoneyme: \"15000\"", 20);
		Assert.Contains("PanelGameOver/nameP1Final: \"ann\"", result);
		Assert.Contains("PanelGameOver/sWin", result);
		Assert.Equal(15000, ann.money);
		Assert.Equal(1, ann.wintour);
		UnityPlayer.Do("click GameOverTour.CallChat");
		UnityPlayer.Do("click GameOverTour.CallHoanHao");
		Assert.Contains("tvMessYou: \"Perfect!\"", Start.Until("Perfect!"));
	}

	// Bob waits at a venue: ann declines his challenge. Then he waits for a tournament: its invite
	// (87/9) shows the fee, and ann accepting it joins his queue (two of eight places).
	[Fact]
	public void ATournamentInviteAfterADeclinedChallengeJoinsTheQueue()
	{
		Start.Server().tourFillAfter = 60;
		Account ann = Start.Menu("ann");
		OnlineTests.Raw bob = new OnlineTests.Raw("bob");
		bob.Send(52, bob.uid, 0);
		Start.Until("tvnamemoidau: \"bob\"");
		UnityPlayer.Do("click PublicControl.CallNoInvite");
		bob.Send(56, bob.uid);
		bob.Send(87, bob.uid, (byte)0, 0);
		Assert.Contains("tvcointour: \"2000\"", Start.Until("tvcointour"));
		UnityPlayer.Do("click PublicControl.CallYesInviteTour");
		Assert.Contains("sP2: sprite sActive", Start.Until("sP2: sprite sActive"));
		Assert.Equal(3000, ann.money);
	}

	// Counts the losing cue the result screen queues.
	class Sounds : System.Collections.ArrayList
	{
		public int lost;
		public override int Add(object value) { if ("3".Equals(value)) lost++; return base.Add(value); }
	}

	// A final the opponent won: the chips go to him once and the losing cue plays once.
	[Fact]
	public void ALostFinalMovesTheChipsOnce()
	{
		Start.Server();
		Start.Menu("ann");
		Player me = new Player(ShareNetWork.player.userid, "ann", "ann", false, 0, 1, 1), hero = new Player(1, "h", "Hero", true, 0, 1, 1);
		ShareNetWork.player.tournament = new Tournament(new[] { me, hero, me, hero, me, hero, me, hero }, 1, 2000);
		ShareNetWork.player.tournament.finalmatch = new MatchTour(me, hero, "", 2);
		ShareNetWork.player.tourId = 0;
		ShareNetWork.dangdautranfinaltour = true;
		AutoFade.LoadLevel("Tournament", 0.5f, 0.2f, Color.clear);
		Start.Until("PanelGameOver");
		Sounds sounds = new Sounds();
		AudioTour.numsound = sounds;
		ShareNetWork.gameovertour = true;
		UnityPlayer.Do("wait 9");
		Assert.Equal(1, sounds.lost);
		Assert.Contains("lbtotalmoneyme: \"5000\"", UnityPlayer.Show());
	}
}
