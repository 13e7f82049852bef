extern alias server;
using System;
using UnityEngine;
using UnityPluginForWindowsPhone;
using Xunit;
using Account = server::Server.Account;

// The shop's jobs, each run from the menu of a returning player against the server stand-in.
public class ShopTests
{
	static Account LoggedIn(Action<Account> setup = null)
	{
		Start.Server();
		Account a = Start.server.NewAccount("ann", "ann", "pw", 1);
		// Setup runs before the player starts and logs in, so values such as xp or jewels are
		// already set when the login is answered.
		if (setup != null) setup(a);
		Start.Player();
		// Marks the tutorial as seen, so the login leads straight to the menu.
		PlayerPrefs.SetInt("chaygamelandau", 1);
		UnityPlayer.Do("click LoginControl.CallDialogLoginUser");
		UnityPlayer.Do("type sUserName ann");
		UnityPlayer.Do("type sPass pw");
		UnityPlayer.Do("click LoginControl.CallLogin");
		Start.Until("FrameMenu: [MenuControl]");
		return a;
	}

	static void UntilCues(string shopstick)
	{
		// At most 50 waits of 0.1 s, about 5 s of game time. On timeout it returns without
		// failing, and the caller's assert then reports the mismatch.
		for (int i = 0; i < 50 && ShareNetWork.player.shopstick != shopstick; i++) UnityPlayer.Do("wait 0.1");
	}

	[Fact]
	public void GiftCodeCreditsGoldOnceAndTheNextWaitsAMinute()
	{
		Account a = LoggedIn();
		// The console adds the code WELCOME worth 1000 gold.
		Start.server.Command("code WELCOME:gold:1000");
		UnityPlayer.Do("click PublicControl.CallMuaGold");
		Start.Until("FrameMuaGold: [MuaGoldControl]");
		UnityPlayer.Do("click MuaGoldControl.CallGiftCode");
		UnityPlayer.Do("type FrameMuaGold/sMaSoGiftCode WELCOME");
		UnityPlayer.Do("click MuaGoldControl.CallSendGiftCode");
		// The account starts with 5000 gold, so one use of the code gives 5000 + 1000 = 6000.
		Assert.Contains("FrameMuaGold/tvMoneyTotal: \"6000\"", Start.Until("You got 1000 gold."));
		Assert.Equal(6000, a.money);
		UnityPlayer.Do("click MuaGoldControl.CallSendGiftCode");
		// Sending again at once is held back by the one-minute wait.
		Assert.Contains("stvMessage: \"please wait for 1 minute.\"", Start.Until("please wait"));
		UnityPlayer.Do("click MuaGoldControl.CallBack");
		UnityPlayer.Do("click ShopControl.CallMuaGold");
		UnityPlayer.Do("click MuaGoldControl.CallSendGiftCode");
		// After the page is reopened, the code is refused as already used, and the gold stays at
		// 6000.
		Assert.Contains("stvMessage: \"You have already used this code.\"", Start.Until("already used"));
		Assert.Equal(6000, a.money);
	}

	[Fact]
	public void EmptyGiftCodeIsRefused()
	{
		LoggedIn();
		UnityPlayer.Do("click PublicControl.CallMuaKimCuong");
		Start.Until("FrameJewel: [MuaKimCuong]");
		UnityPlayer.Do("click MuaKimCuong.CallGiftCode");
		UnityPlayer.Do("click MuaKimCuong.CallSendGiftCode");
		Assert.Contains("stvMessage: \"Code can't be empty.\"", Start.Until("Code can't be empty."));
	}

	// The store is ready but answers a purchase as not paid; once a test queues a receipt, the
	// receipt goes to the server (119) and its 118 credits the pack.
	[Fact]
	public void AnUnpaidPurchaseBringsNothingAndAReceiptIsCreditedByTheServer()
	{
		Account a = LoggedIn();
		UnityPlayer.Do("click PublicControl.CallMuaKimCuong");
		Start.Until("FrameJewel: [MuaKimCuong]");
		UnityPlayer.Do("click MuaKimCuong.CallBilling299");
		UnityPlayer.Do("wait 4");
		// The store reports the purchase as unpaid, so the jewels stay at the starting 5.
		Assert.Equal(5, a.jewel);
		// The queued receipt goes to the server, which credits 70 jewels: 5 + 70 = 75.
		WinphoneBilling.vdamua.Add("jewel.299");
		string screen;
		try { screen = Start.Until("You got 70 jewels.", 8); }
		finally { WinphoneBilling.vdamua.Clear(); }
		Assert.Contains("FrameJewel/tvMoneyTotal: \"75\"", screen);
		Assert.Equal(75, a.jewel);
	}

	[Fact]
	public void LobbyCueShopBuysWithGoldAndJewelsAndPutsAnOwnedCueInUse()
	{
		// 8000 xp meets the level for these cues, and the 5000 gold and 10 jewels are spent down
		// to 0 by the two purchases.
		Account a = LoggedIn(x => { x.xp = 8000; x.jewel = 10; });
		UnityPlayer.Do("click PublicControl.CallShop");
		Start.Until("FrameShop: [ShopControl]");
		UnityPlayer.Do("click ShopControl.CallShopStick");
		Assert.Contains("itemstick5 at (0.00, -10.00)", Start.Until("itemstick5"));
		UnityPlayer.Do("click ShopStickControl.CallBuyStick 1");
		Start.Until("You bought the Oak Cue.");
		UnityPlayer.Do("click ShopStickControl.CallBuyStick 3");
		Start.Until("You bought the Ebony Cue.");
		UnityPlayer.Do("click ShopStickControl.CallBuyStick 0");
		// Each entry pairs a cue with an in-use flag: the first cue is put back in use, and the
		// two bought cues are owned but not in use.
		UntilCues("1&1:2&0:4&0");
		Assert.Equal("1&1:2&0:4&0", a.shopstick);
		Assert.Equal(0, a.money);
		Assert.Equal(0, a.jewel);
		Assert.Contains("tvMoneyStick: \"0\"", UnityPlayer.Show());
	}

	[Fact]
	public void LobbyCueShopRefusesWhenGoldIsShort()
	{
		Account a = LoggedIn(x => x.xp = 8000);
		UnityPlayer.Do("click PublicControl.CallShop");
		Start.Until("FrameShop: [ShopControl]");
		UnityPlayer.Do("click ShopControl.CallShopStick");
		// The level is high enough, but 5000 gold does not cover this cue, so nothing is charged
		// and the cue list stays "1&1".
		UnityPlayer.Do("click ShopStickControl.CallBuyStick 2");
		Assert.Contains("stvMessage: \"You do not have enough gold to buy this stick!\"", Start.Until("not have enough gold"));
		Assert.Equal(5000, a.money);
		Assert.Equal("1&1", a.shopstick);
	}

	[Fact]
	public void LobbyCueShopRefusesALevelTooLow()
	{
		Account a = LoggedIn();
		UnityPlayer.Do("click PublicControl.CallShop");
		Start.Until("FrameShop: [ShopControl]");
		UnityPlayer.Do("click ShopControl.CallShopStick");
		// Without the raised xp, even the cue the first shop test buys is refused for level.
		UnityPlayer.Do("click ShopStickControl.CallBuyStick 1");
		Assert.Contains("stvMessage: \"You are not enough level to use this stick!\"", Start.Until("not enough level"));
		Assert.Equal("1&1", a.shopstick);
	}

	// The computer table's cue shop: an owned cue is put in use with 82, answered by 81.
	[Fact]
	public void ComputerTableCueShopPutsAnOwnedCueInUseThroughTheServer()
	{
		// Ann owns cues 1 and 2 with cue 2 in use. Stepping back to cue 1 in the table's shop and
		// choosing it swaps the flags to "1&1:2&0".
		Account a = LoggedIn(x => { x.xp = 1500; x.shopstick = "1&0:2&1"; });
		UnityPlayer.Do("click MenuControl.CallPlayOffline");
		UnityPlayer.Do("click MenuControl.CallPlayWithCom");
		Start.Until("scene GamePlayLowAIComputerScene");
		UnityPlayer.Do("wait 1");
		UnityPlayer.Do("click OfflineLowAIClientMoveBall.CallSelectStick");
		UnityPlayer.Do("click OfflineLowAIClientMoveBall.CallPrevStickShop");
		UnityPlayer.Do("click OfflineLowAIClientMoveBall.CallBuyStickSmall");
		UntilCues("1&1:2&0");
		Assert.Equal("1&1:2&0", a.shopstick);
	}

	[Fact]
	public void ComputerTableCueShopAsksForALogin()
	{
		Start.Server();
		Start.Player();
		UnityPlayer.Do("click LoginControl.CallPlayOffline");
		UnityPlayer.Do("click LoginControl.CallComPlay");
		Start.Until("Player is breaking");
		// Gives the break time to finish before the cue selector is opened.
		UnityPlayer.Do("wait 4");
		UnityPlayer.Do("click OfflineLowAIClientMoveBall.CallSelectStick");
		Assert.Contains("stvMessage: \"You must login to play\"", Start.Until("You must login"));
	}

	[Fact]
	public void TourPromptOpensTheGoldShopAndBackLeadsToTheMenu()
	{
		LoggedIn();
		// The tour prompt's Yes, clicked from the menu, opens the gold page. Back from there leads
		// to the shop frame first, then to the menu.
		UnityPlayer.Do("click SelectTour.CallYes");
		Start.Until("FrameMuaGold: [MuaGoldControl]");
		UnityPlayer.Do("click MuaGoldControl.CallBack");
		Assert.Contains("FrameShop: [ShopControl]", UnityPlayer.Show());
		UnityPlayer.Do("click ShopControl.CallBack");
		Assert.Contains("FrameMenu: [MenuControl]", Start.Until("FrameMenu: [MenuControl]"));
	}

	[Fact]
	public void ShopShowsTheReconnectPanelUntilTheLinkIsBack()
	{
		Account a = LoggedIn();
		UnityPlayer.Do("click PublicControl.CallShop");
		Start.Until("FrameShop: [ShopControl]");
		// Takes the link down for 3 s. The reconnect panel is polled for up to 15 s until it
		// closes, and then the account must hold a link again.
		Start.server.Command("down 3");
		Assert.Contains("PanelRecon: [ShopRecon]", Start.Until("PanelRecon: [ShopRecon]", 5));
		for (int i = 0; i < 150 && UnityPlayer.Show().Contains("PanelRecon"); i++) UnityPlayer.Do("wait 0.1");
		Assert.Contains("FrameShop: [ShopControl]", UnityPlayer.Show());
		Assert.NotNull(a.conn);
	}
}
