/*
 * Drives the player through the menu's screens with UnityPlayer.Do commands (click, type, key,
 * wait) and checks three places: the screen text returned by Start.Until or UnityPlayer.Show, the
 * server's own Account fields, feedback list and rewards, and PlayerPrefs. Server console commands
 * (news, reward, notify, maintenance and others) put state on the server before or during a test,
 * and the client is expected to show it. LogIn reuses an account a test has already made, so
 * fields set on that account beforehand are what the client sees.
 */
extern alias server;
using UnityEngine;
using UnityPluginForWindowsPhone;
using Xunit;
using Account = server::Server.Account;
using GameServer = server::Server.GameServer;

// The menu's jobs, each from the start: the server stand-in, a fresh profile, a log in to the menu.
public class MenuTests
{
	/// <summary>
	/// xUnit builds a new instance for each fact, so this runs Start.Server() once per test. Every
	/// test here reads that server's accounts, feedback and rewards, including the ones that start
	/// the player without LogIn.
	/// </summary>
	readonly GameServer server = Start.Server();

	// A player who has seen the first-login tutorial logs in by name (the account is made if the test
	// has not made it) and reaches the menu.
	Account LogIn(string nick)
	{
		Account a;
		// Without this lookup, tests that set money, win, total or numspin before logging in would
		// get a second account. A new account uses the nick for both name arguments and "pw" as
		// its password, which matches the password typed below.
		if (!server.accounts.TryGetValue(nick, out a)) a = server.NewAccount(nick, nick, "pw", 1);
		Start.Player();
		PlayerPrefs.SetInt("chaygamelandau", 1);
		// The login dialog is clicked only once the client reports a connection. Wait does not
		// fail on timeout, so a link that never comes up shows as the menu frame never appearing
		// below.
		Wait(() => ShareNetWork.isConnect);
		UnityPlayer.Do("click LoginControl.CallDialogLoginUser");
		UnityPlayer.Do("type sUserName " + nick);
		UnityPlayer.Do("type sPass pw");
		UnityPlayer.Do("click LoginControl.CallLogin");
		Assert.Contains("FrameMenu: [MenuControl]", Start.Until("FrameMenu: [MenuControl]"));
		return a;
	}

	/// <summary>
	/// Polls done before each 0.1 s player wait and returns at the first true. With the default 10
	/// s that is about 100 waits. When time runs out it returns quietly and leaves the failure to
	/// the caller's next assertion.
	/// </summary>
	static void Wait(System.Func<bool> done, float seconds = 10)
	{
		for (float t = 0; t < seconds && !done(); t += 0.1f) UnityPlayer.Do("wait 0.1");
	}

	[Fact]
	public void LobbyFramesOpenWithTheCountsOfPlayersOnline()
	{
		LogIn("ann");
		// With ann the only player logged in, the expected counts are "1" in the first slot and
		// "0" in the second on both lobby frames. The back click returns to the menu so the tour
		// frame opens from there.
		UnityPlayer.Do("click MenuControl.CallPlaySimple");
		string screen = Start.Until("FrameSimple: [SelectSimpleTour]");
		Assert.Contains("NumPlayer1: \"1\"", screen);
		Assert.Contains("NumPlayer2: \"0\"", screen);
		UnityPlayer.Do("click SelectSimpleTour.CallBack");
		UnityPlayer.Do("click MenuControl.CallPlayTour");
		screen = Start.Until("FrameTour: [SelectTour]");
		Assert.Contains("NumTour0: \"1\"", screen);
		Assert.Contains("NumTour1: \"0\"", screen);
	}

	[Fact]
	public void RankTabsListPlayersWithWinningsAndShowNoRankForAnEmptyList()
	{
		// Bob's display name "Bob" differs from his nick, and the list is expected to show the
		// display name. LogIn then finds ann's account, so her 1000 is kept.
		server.NewAccount("bob", "Bob", "pw", 1).moneyearn = 3000;
		server.NewAccount("ann", "ann", "pw", 1).moneyearn = 1000;
		LogIn("ann");
		UnityPlayer.Do("click PublicControl.CallRank");
		string screen = Start.Until("stopmyrank");
		Assert.Contains("tvname: \"Bob\"", screen);
		Assert.Contains("tvmoney: \"3000\"", screen);
		Assert.Contains("stopmyrank: sprite top2", screen);
		UnityPlayer.Do("click RankControl.CallRankMonth");
		// The month tab is expected to list nobody, yet still show its bonus line.
		screen = Start.Until("norank");
		Assert.DoesNotContain("tvname: \"Bob\"", screen);
		Assert.Contains("tvbonusrank1: \"1. 500000\"", screen);
	}

	[Fact]
	public void InfoShowsTheRecordAndGoesBackToTheMenu()
	{
		Account a = server.NewAccount("ann", "ann", "pw", 1);
		// 7 of 9 is 77.7%, and the expected text is "77%", so the shown ratio drops the fraction
		// instead of rounding to 78.
		a.win = 7;
		a.total = 9;
		LogIn("ann");
		UnityPlayer.Do("click PublicControl.CallInfo");
		string screen = Start.Until("scene Info");
		Assert.Contains("chienthang: \"7/9\"", screen);
		Assert.Contains("tile: \"77%\"", screen);
		UnityPlayer.Do("click InfoPlayer.CallBack");
		Assert.Contains("FrameMenu: [MenuControl]", Start.Until("FrameMenu: [MenuControl]"));
	}

	[Fact]
	public void SettingsKeepMusicAndTheInviteOptOutInPrefs()
	{
		LogIn("ann");
		UnityPlayer.Do("click MenuControl.CallSetting");
		Start.Until("scene Setting");
		UnityPlayer.Do("click SettingControl.CallMusic");
		UnityPlayer.Do("click SettingControl.CallInviteTatTay");
		Assert.Contains("ButtonMusic: sprite rung_un", Start.Until("rung_un"));
		// Music is stored as a string pref and the invite opt-out as an int. Reading the int with
		// a default of 1 makes the check fail if the click wrote nothing.
		Assert.Equal("0", PlayerPrefs.GetString("settingmusic"));
		Assert.Equal(0, PlayerPrefs.GetInt("checkinvitetattay", 1));
		UnityPlayer.Do("wait 0.3");
		// The second music click comes after a 0.3 s wait and turns both the pref and
		// ShareNetWork.isMusic back on.
		UnityPlayer.Do("click SettingControl.CallMusic");
		Assert.Equal("1", PlayerPrefs.GetString("settingmusic"));
		Assert.True(ShareNetWork.isMusic);
	}

	[Fact]
	public void HelpShowsTheBuiltInRulesWhenThePageFailsAndTakesOneFeedbackIn300s()
	{
		LogIn("ann");
		UnityPlayer.Do("click MenuControl.CallSetting");
		Start.Until("scene Setting");
		UnityPlayer.Do("click SettingControl.CallHelp");
		string screen = Start.Until("tvdefaultcontent");
		Assert.Contains("tvdefaultcontent", screen);
		// The expected screen has the built-in rules text and no loading marker, meaning the help
		// page itself did not load.
		Assert.DoesNotContain("loaddingluatchoi", screen);
		UnityPlayer.Do("click TroGiupControl.CallGopY");
		UnityPlayer.Do("click TroGiupControl.CallSendServer");
		// An empty text is refused on the client with this message, and nothing reaches the
		// server.
		Start.Until("Comment can't be empty.");
		UnityPlayer.Do("type tvnoidung The cue is slow");
		UnityPlayer.Do("click TroGiupControl.CallSendServer");
		// Waits until the first text lands on the server. The second send comes inside the 300 s
		// window, so it is refused and the server list keeps one entry.
		Wait(() => server.feedback.Count > 0);
		UnityPlayer.Do("type tvnoidung Again");
		UnityPlayer.Do("click TroGiupControl.CallSendServer");
		Assert.Contains("Please wait for 5 minutes.", Start.Until("Please wait for 5 minutes."));
		Assert.Equal(new[] { "ann: : The cue is slow" }, server.feedback);
	}

	[Fact]
	public void FeedbackWithoutLoginGoesOnceToTheFeedbackPage()
	{
		Start.Player();
		Wait(() => ShareNetWork.isConnect);
		UnityPlayer.Do("click LoginControl.CallTroGiup");
		Start.Until("scene TroGiup");
		UnityPlayer.Do("click TroGiupControl.CallGopY");
		UnityPlayer.Do("type tvnoidung Nice game");
		// A feedback page that answers 404 fails the send, and the text stays for the next try.
		string page = ShareNetWork.feedbackurl;
		ShareNetWork.feedbackurl = page + "Missing";
		UnityPlayer.Do("click TroGiupControl.CallSendServer");
		Assert.Contains("Send comment unsuccessfully.", Start.Until("Send comment unsuccessfully."));
		// The URL is a static field, so it is restored here. The retry, and any later test in the
		// same process, then reaches the real page.
		ShareNetWork.feedbackurl = page;
		UnityPlayer.Do("click TroGiupControl.CallSendServer");
		Start.Until("Thank for your comments");
		// Without a login the entry carries the device's unique identifier in place of a nick.
		// Only the retry arrived, so the list has one item.
		Assert.Equal(new[] { SystemInfo.deviceUniqueIdentifier + ": : Nice game" }, server.feedback);
	}

	[Fact]
	public void InboxShowsWhatTheServerHoldsAndAClaimedRewardIsCreditedOnce()
	{
		// The news, reward, achievement and promo are all set up before login, so the inbox tabs
		// show them on first open.
		server.Command("news Cup | Double prizes on Saturday");
		server.NewAccount("ann", "ann", "pw", 1);
		server.Command("reward ann 1000 0 Welcome gift");
		server.Command("achieve ann win1");
		server.Command("promo gold 20 Gold +20%");
		Account a = LogIn("ann");
		UnityPlayer.Do("click MenuControl.CallInbox");
		Start.Until("scene Inbox");
		UnityPlayer.Do("click Inbox.CallTabThongtin");
		UnityPlayer.Do("click ItemInbox.CallDetail");
		Assert.Contains("tvcontent: \"Double prizes on Saturday\"", UnityPlayer.Show());
		UnityPlayer.Do("click Inbox.CallBack");
		UnityPlayer.Do("click ItemInbox.CallDelete");
		Assert.DoesNotContain("itemthongtin", UnityPlayer.Show());
		// Reading and deleting the news row are both recorded in prefs as "0:1".
		Assert.Equal("0:1", PlayerPrefs.GetString("readthongtin"));
		Assert.Equal("0:1", PlayerPrefs.GetString("deletethongtinsss"));
		UnityPlayer.Do("click Inbox.CallTabThuong");
		UnityPlayer.Do("click ItemInbox.CallNhanThuong");
		Start.Until("Received reward success.");
		// The 1000 reward must show as 6000 on both the client and the server account. The empty
		// reward list on the server means it cannot be claimed a second time.
		Assert.Equal(6000, ShareNetWork.player.moneys);
		Assert.Equal(6000, a.money);
		Assert.Empty(server.rewards[a]);
		UnityPlayer.Do("click Inbox.CallTabThanhtich");
		Assert.Contains("sstar: sprite star", UnityPlayer.Show());
		UnityPlayer.Do("click Inbox.CallTabKhuyenMai");
		UnityPlayer.Do("click ItemInbox.CallXem");
		Assert.Contains("scene Shop", Start.Until("scene Shop"));
	}

	[Fact]
	public void TheSecondNewsRowOpensItsOwnText()
	{
		server.Command("news Cup | Double prizes on Saturday");
		server.Command("news Cues | New cues in the shop");
		server.Command("news Spins | Free spins all week");
		LogIn("ann");
		UnityPlayer.Do("click MenuControl.CallInbox");
		Start.Until("scene Inbox");
		UnityPlayer.Do("click Inbox.CallTabThongtin");
		// The "itemthongtin1" target picks the second row rather than the first, and its own text
		// must open.
		UnityPlayer.Do("click itemthongtin1 ItemInbox.CallDetail");
		Assert.Contains("tvcontent: \"New cues in the shop\"", UnityPlayer.Show());
		UnityPlayer.Do("click Inbox.CallBack");
		UnityPlayer.Do("click Inbox.CallBack");
		// Two backs leave the detail view and then the inbox. Of three news items one was opened,
		// so the expected menu count is 2.
		Assert.Contains("tvNews: \"2\"", Start.Until("FrameMenu: [MenuControl]"));
	}

	[Fact]
	public void LuckySpinTellsTheServerWhatWasWon()
	{
		Account a = LogIn("ann");
		UnityPlayer.Do("click MenuControl.CallPlayLuckybox");
		UnityPlayer.Do("click Luckybox.CallStartSpin");
		Start.Until("tvchipbonus: \"", 20);
		// The extra 0.5 s gives the result time to reach the server. After that the client's money
		// and spin count must equal the account's.
		UnityPlayer.Do("wait 0.5");
		Assert.Equal(ShareNetWork.player.moneys, a.money);
		Assert.Equal(ShareNetWork.player.numspin, a.numspin);
	}

	[Fact]
	public void NoSpinsOpensTheBuyDialogAndSpinsCostJewels()
	{
		Account a = server.NewAccount("ann", "ann", "pw", 1);
		a.numspin = 0;
		LogIn("ann");
		UnityPlayer.Do("click MenuControl.CallPlayLuckybox");
		UnityPlayer.Do("click Luckybox.CallStartSpin");
		Assert.Contains("DialogBuySpin", UnityPlayer.Show());
		UnityPlayer.Do("click Luckybox.CallBuy1Spin");
		Assert.Contains("tvspin: \"Spins: 1\"", Start.Until("Spins: 1"));
		// Buying one spin takes jewels on both sides, leaving 4 in each.
		Assert.Equal(4, a.jewel);
		Assert.Equal(4, ShareNetWork.player.jewel);
		// The 10-spin button only opens the shop: jewels stay at 4 and spins at 1 on the server.
		UnityPlayer.Do("click Luckybox.Call10Spin");
		Assert.Contains("scene Shop", Start.Until("scene Shop"));
		Assert.Equal(4, a.jewel);
		Assert.Equal(1, a.numspin);
	}

	[Fact]
	public void InvitesTheSdkHandsBackBringGoldOnce()
	{
		Account a = LogIn("ann");
		UnityPlayer.Do("click MenuControl.CallInvite");
		Assert.Contains("FrameDialogInvite", UnityPlayer.Show());
		UnityPlayer.Do("click MenuControl.CallFaceRequest");
		UnityPlayer.Do("click MenuControl.CallFaceRequest");
		Assert.DoesNotContain("FrameDialogInvite", UnityPlayer.Show());
		// Stands in for the invite SDK's answer with five recipients. Raising isinvitecommit makes
		// the client report it and credit gold, shown as 7500 on both sides.
		ShareNetWork.datainvitefriend = "{\"request\":\"1\",\"to\":[\"11\",\"12\",\"13\",\"14\",\"15\"]}";
		ShareNetWork.isinvitecommit = true;
		Start.Until("Invite friend successfully");
		Assert.Equal(7500, a.money);
		Assert.Equal(7500, ShareNetWork.player.moneys);
		Assert.False(ShareNetWork.isshowinvitefriend);
	}

	[Fact]
	public void ConsolePushesANoticeTheTickerALevelAndBonusSpins()
	{
		Account a = LogIn("ann");
		server.Command("notify http://game.example/cup Cup tonight");
		Start.Until("tvcontentnotification: \"Cup tonight\"");
		UnityPlayer.Do("click MenuControl.CallYesNotification");
		Assert.DoesNotContain("Cup tonight", UnityPlayer.Show());
		server.Command("ticker Restart at midnight");
		// The ticker text is shown with a leading space.
		Assert.Contains("tvscrolltext: \" Restart at midnight\"", Start.Until("Restart at midnight"));
		// The first xp command names no account. The second raises ann to level 2, which is
		// expected to bring 6 jewels to both client and server.
		server.Command("xp nobody 5");
		server.Command("xp ann 1500");
		Wait(() => ShareNetWork.player.getLevel() == 2);
		Assert.Equal(6, ShareNetWork.player.jewel);
		Assert.Equal(6, a.jewel);
		server.Command("spins ann 4");
		// After the server adds 4 spins, the lucky-box frame is expected to open showing 7.
		Assert.Contains("tvspin: \"Spins: 7\"", Start.Until("FrameLuckyBox: [Luckybox]"));
	}

	[Fact]
	public void RateDialogKeepsTheChoiceInPrefs()
	{
		LogIn("ann");
		PlayerPrefs.SetInt("rateapp", 1);
		UnityPlayer.Do("click MenuControl.CallPlaySimple");
		Assert.Contains("sDialogRate", Start.Until("FrameSimple: [SelectSimpleTour]"));
		UnityPlayer.Do("click SelectSimpleTour.CallNoRate");
		Assert.Equal(2, PlayerPrefs.GetInt("rateapp"));
		Assert.DoesNotContain("sDialogRate", UnityPlayer.Show());
		PlayerPrefs.SetInt("rateapp", 5);
		UnityPlayer.Do("click SelectSimpleTour.CallBack");
		UnityPlayer.Do("click MenuControl.CallPlaySimple");
		Assert.Contains("sDialogRate", Start.Until("FrameSimple: [SelectSimpleTour]"));
		UnityPlayer.Do("click SelectSimpleTour.CallRate");
		Assert.Equal(99, PlayerPrefs.GetInt("rateapp"));
	}

	[Fact]
	public void MaintenanceAnnouncedAtTheMenuCountsDownToItsPanel()
	{
		LogIn("ann");
		server.Command("maintenance 15 Upgrade");
		// The announcement gives a 30 s countdown, so the 35 s limit below covers it. Afterwards
		// the panel shows the 15 from the command, and the menu frame is gone.
		Assert.Contains("The system shall be maintained the 30s", Start.Until("maintained the 30s"));
		string screen = Start.Until("PanelBaotriPublic", 35);
		Assert.Contains("tvminbaotripublic: \"15 ", screen);
		Assert.DoesNotContain("FrameMenu", screen);
	}

	[Fact]
	public void QuitFromTheLoginScreenAndFromTheMaintenancePanel()
	{
		Start.Player();
		// Escape on the login screen opens the quit dialog, and Yes sets UnityPlayer.quit.
		UnityPlayer.Do("key escape");
		Assert.Contains("sDialogQuit", UnityPlayer.Show());
		UnityPlayer.Do("click LoginControl.CallYes");
		Assert.True(UnityPlayer.quit);
		Start.Player();
		Wait(() => ShareNetWork.isConnect);
		server.Command("maintenance 15 Upgrade");
		Start.Until("tvminbaotri");
		// Zeroes ShareNetWork.baotri before the accept click, and the click is expected to quit
		// the player again.
		ShareNetWork.baotri = 0;
		UnityPlayer.Do("click PublicControl.CallAcceptBaoTri");
		Assert.True(UnityPlayer.quit);
	}
}
