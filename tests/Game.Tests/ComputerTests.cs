using System;
using UnityEngine;
using Xunit;
using L = OfflineLowAIAssemblyCSharp;
using G = OfflineLowAIEightBallClientGamePlay;

// A person against the computer (GamePlayLowAIComputerScene), opened from the login screen's offline
// dialog without logging in; the person plays by the mouse (TwoPlayerTests.Shoot).
public class ComputerTests
{
	static Func<bool> Ready = () => G.isnewshot || G.isfinished;

	static void Open()
	{
		Start.Player();
		UnityPlayer.Do("click LoginControl.CallComPlay");
		Start.Until("Player is breaking");
	}

	// A plain miss on the break (no ball falls, enough reach a cushion) gives the table to the
	// computer, which then shoots by itself.
	[Fact]
	public void TheTurnPassesToTheComputerAfterThePersonMisses()
	{
		Open();
		TwoPlayerTests.Shoot(1.25f, 5.334f, 5, Ready);
		Assert.False(G.player1);
		Assert.Contains("stvMessage: \"It's Com's turn.\"", Start.Until("Com's turn"));
		for (int i = 0; i < 50 && G.isnewshot; i++) UnityPlayer.Do("wait 0.1");
		UnityPlayer.Do("wait 0.2");
		Assert.True(OfflineLowAIClientMoveBall.shoted);
	}

	// Ball 1 alone on the open table: after the person's foul the computer pots it and takes the solids.
	[Fact]
	public void TheComputersShotPotsABallOnASimpleTable()
	{
		Open();
		TwoPlayerTests.Table(1, .2667f, .2667f, 8, -.3f, .8f);
		TwoPlayerTests.Shoot(1.25f, -9, 2, Ready);
		Assert.False(G.player1);
		Assert.Contains("stvMessage: \"You are stripes\\nPlayer is solids\"", Start.Until("You are stripes", 20));
		Assert.Equal(0, L.myProgram.balls.ball[1].in_game);
	}
}
