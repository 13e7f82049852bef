/*
 * Drives the login screen of an in-process player against a server that each test starts again.
 * Each test creates accounts with NewAccount, starts the player, and sends clicks, typing, keys
 * and waits through UnityPlayer.Do. It then checks the screen text returned by Start.Until,
 * Start.Login or UnityPlayer.Show, together with the server's account records. Passing the string
 * that Start.Player returned back into Start.Player starts the player again with that profile,
 * which lets a test check what a later start or login sees. The server alias lets server types
 * such as Account be named next to the client's.
 */
extern alias server;
using UnityEngine;
using Xunit;

public class LoginTests
{
	[Fact]
	public void RegisterRefusesATakenNameThenLogsInAndTheNextLoginOpensTheMenu()
	{
		Start.Server().NewAccount("taken", "taken", "pw", 1);
		string profile = Start.Player();
		UnityPlayer.Do("click LoginControl.CallDialogSignUp");
		UnityPlayer.Do("type sRUserName taken");
		UnityPlayer.Do("type sRPass pw");
		UnityPlayer.Do("type sRRePass pw");
		UnityPlayer.Do("click LoginControl.CallRegister");
		Assert.Contains("This account name is taken", Start.Until("taken, please"));
		// Only the user name is typed again for the second attempt, so the passwords typed before
		// stay in their fields and this registration succeeds.
		UnityPlayer.Do("wait 10");
		UnityPlayer.Do("type sRUserName newcomer");
		UnityPlayer.Do("click LoginControl.CallRegister");
		Assert.StartsWith("scene GamePlayHelpScene", Start.Until("GamePlayHelpScene"));
		// Starting again with the same profile and logging in shows the new account's starting
		// menu: 5000 gold and level 1.
		Start.Player(profile);
		string menu = Start.Login("newcomer", "pw");
		Assert.Contains("tvName: \"newcomer\"", menu);
		Assert.Contains("tvMoney: \"5000\"", menu);
		Assert.Contains("tvLevel: \"1\"", menu);
	}

	[Fact]
	public void AWrongPasswordShowsTheNoticeAndStaysOnTheLoginFrame()
	{
		Start.Server().NewAccount("ann", "ann", "pw", 1);
		Start.Player();
		// The third argument names the text Start.Login waits for, in place of the menu.
		string screen = Start.Login("ann", "nope", "Wrong account");
		Assert.Contains("stvMessage: \"Wrong account name or password!\"", screen);
		Assert.Contains("FrameLogin: [LoginControl]", screen);
		Assert.DoesNotContain("FrameMenu", screen);
	}

	[Fact]
	public void RememberedPasswordFillsTheFieldsAtTheNextStart()
	{
		Start.Server().NewAccount("ann", "ann", "pw", 1);
		string profile = Start.Player();
		// The remember box is ticked before this login, so the next start with the same profile
		// finds both fields filled.
		UnityPlayer.Do("click LoginControl.CallNote");
		Start.Login("ann", "pw", "GamePlayHelpScene");
		Start.Player(profile);
		UnityPlayer.Do("click LoginControl.CallDialogLoginUser");
		string screen = UnityPlayer.Show();
		Assert.Contains("sUserName: input \"ann\"", screen);
		Assert.Contains("sPass: input \"pw\"", screen);
	}

	[Fact]
	public void AGuestGetsAnAccountFromTheDeviceAndTheMenu()
	{
		Start.Server();
		Start.Player();
		PlayerPrefs.SetInt("chaygamelandau", 1);
		UnityPlayer.Do("click LoginControl.CallLoginQuest");
		// The guest account is keyed by "guest" plus the device identifier but shown as Guest
		// 1001.
		Assert.Contains("tvName: \"Guest 1001\"", Start.Until("FrameMenu"));
		Assert.True(Start.server.accounts.ContainsKey("guest" + SystemInfo.deviceUniqueIdentifier));
	}

	[Fact]
	public void FacebookSignInIsCancelledAndTheLoginButtonsComeBack()
	{
		Start.Server();
		Start.Player();
		UnityPlayer.Do("click LoginControl.CallLoginFace");
		UnityPlayer.Do("wait 2");
		string screen = UnityPlayer.Show();
		Assert.Contains("sButtonFace: button at", screen);
		Assert.DoesNotContain("FrameMenu", screen);
		// A cancelled sign-in leaves the server with no account at all.
		Assert.Empty(Start.server.accounts);
	}

	[Fact]
	public void FacebookSignInReachesTheMenuAndAgainTheSameAccount()
	{
		Start.Server();
		for (int i = 0; i < 2; i++)
		{
			// The second argument's id and name come back as the account key fb4242 and the menu
			// name Ann Lee; signing in twice leaves that one account.
			Start.Player(null, "4242:Ann Lee");
			PlayerPrefs.SetInt("chaygamelandau", 1);
			UnityPlayer.Do("click LoginControl.CallLoginFace");
			Assert.Contains("tvName: \"Ann Lee\"", Start.Until("FrameMenu: [MenuControl]"));
		}
		Assert.Equal(new[] { "fb4242" }, Start.server.accounts.Keys);
	}

	[Fact]
	public void TheBackKeyLogsOutAndSettingSwitchesToAGuestLogin()
	{
		Start.Server();
		Start.Menu("ann");
		UnityPlayer.Do("key escape");
		Assert.Contains("FrameLogin: [LoginControl]", Start.Until("FrameLogin"));
		// The back key drops the account's connection on the server.
		Assert.Null(Start.server.accounts["ann"].conn);
		Start.Login("ann", "pw");
		UnityPlayer.Do("click MenuControl.CallSetting");
		UnityPlayer.Do("wait 1");
		UnityPlayer.Do("click SettingControl.CallSettingQuest");
		Assert.Contains("tvName: \"Guest", Start.Until("Guest"));
	}

	[Fact]
	public void ThePasswordChangesOnlyWhenTheOldOneMatches()
	{
		Start.Server();
		server::Server.Account ann = Start.Menu("ann");
		UnityPlayer.Do("click MenuControl.CallSetting");
		UnityPlayer.Do("wait 1");
		UnityPlayer.Do("type tvoldpass wrong");
		UnityPlayer.Do("type tvnewpass new");
		UnityPlayer.Do("type tvrenewpass new");
		UnityPlayer.Do("click SettingControl.CallYes");
		Assert.Contains("The old password is wrong!", Start.Until("wrong!"));
		// A wrong old password leaves the stored password as it was.
		Assert.Equal("pw", ann.password);
		UnityPlayer.Do("type tvoldpass pw");
		UnityPlayer.Do("click SettingControl.CallYes");
		Assert.Contains("Your password has been changed.", Start.Until("changed"));
		Assert.Equal("new", ann.password);
	}

	[Fact]
	public void OfflineGamesBeforeLoginAreChargedAtTheNextLogin()
	{
		server::Server.Account ann = Start.Server().NewAccount("ann", "ann", "pw", 1);
		string profile = Start.Player();
		PlayerPrefs.SetInt("chaygamelandau", 1);
		// Two offline games are opened before any login, one against a second person and one
		// against the computer; together they take 100 from the 5000.
		UnityPlayer.Do("click LoginControl.CallPlayOffline");
		UnityPlayer.Do("click LoginControl.Call2Play");
		UnityPlayer.Do("wait 0.5");
		Start.Player(profile);
		UnityPlayer.Do("click LoginControl.CallPlayOffline");
		UnityPlayer.Do("click LoginControl.CallComPlay");
		UnityPlayer.Do("wait 0.5");
		Start.Player(profile);
		Assert.Contains("tvMoney: \"4900\"", Start.Login("ann", "pw"));
		// Waits one second for text that never appears, so the server's money is checked only
		// after the login has settled.
		Start.Until("never", 1);
		Assert.Equal(4900, ann.money);
	}

	[Fact]
	public void TheOperatorsUpdateAndMaintenanceReachTheLoginScreen()
	{
		Start.Server().NewAccount("ann", "ann", "pw", 1);
		Start.Player();
		// The operator's maintenance minutes reach a login screen that is already open, while an
		// update shows its dialog at the next login.
		Start.server.Command("maintenance 15 back soon");
		Assert.Contains("tvminbaotri: \"15 more minute(s)\"", Start.Until("more minute"));
		Start.server.Command("update http://game-updates.example/new");
		Start.Player();
		Assert.Contains("sDialogUpdate", Start.Login("ann", "pw", "sDialogUpdate"));
	}
}
