using System;
using UnityEngine;
using Xunit;
using L = OfflineLowAIAssemblyCSharp;

// Two players on one device (GamePlayComputerScene), opened from the login screen's offline dialog
// without logging in, played by the mouse as a person plays it.
public class TwoPlayerTests
{
	// A table of its own: the cue ball stays on the head spot, each (ball, x, y) is put there (core
	// units) and every other ball is out of play.
	internal static void Table(params float[] ballxy)
	{
		for (int i = 1; i < 16; i++) L.myProgram.balls.ball[i].in_game = 0;
		for (int k = 0; k < ballxy.Length; k += 3)
		{
			L.myProgram.balls.ball[(int)ballxy[k]].in_game = 1;
			L.myProgram.balls.ball[(int)ballxy[k]].r = L.vmath.vec_xyz(ballxy[k + 1], ballxy[k + 2], 0);
		}
	}

	// Aims at the scene point (x, y), pulls the cue pull units down the power bar and lets go, then
	// waits until the balls stop and the next shot (or the end) is set.
	internal static void Shoot(float x, float y, float pull, Func<bool> ready)
	{
		UnityPlayer.Do("mouse down " + (640 + 40 * x) + " " + (480 + 40 * y));
		UnityPlayer.Do("mouse up " + (640 + 40 * x) + " " + (480 + 40 * y));
		UnityPlayer.Do("mouse down 932 400");
		UnityPlayer.Do("mouse move 932 " + (400 - 40 * pull));
		UnityPlayer.Do("mouse up 932 " + (400 - 40 * pull));
		UnityPlayer.Do("wait 0.1");
		for (int i = 0; i < 200 && !ready(); i++) UnityPlayer.Do("wait 0.1");
	}

	static Func<bool> Ready = () => OfflineEightBallClientGamePlay.isnewshot || OfflineEightBallClientGamePlay.isfinished;

	static void Open()
	{
		Start.Player();
		UnityPlayer.Do("click LoginControl.Call2Play");
		Start.Until("Players 1 is breaking");
	}

	// Player 1 pots ball 1 in the top right corner and shoots again; then a soft shot that pots
	// nothing gives the table to player 2.
	[Fact]
	public void ALegalPotKeepsTheTurnAndAMissPassesIt()
	{
		Open();
		Table(1, .2667f, .2667f, 9, -.3f, 0);
		Shoot(3.917f, 2.667f, 4, Ready);
		Assert.Equal(0, L.myProgram.balls.ball[1].in_game);
		Assert.True(OfflineEightBallClientGamePlay.player1);
		Shoot(-1.75f, 0, 2, Ready);
		Assert.Equal(1, L.myProgram.balls.ball[9].in_game);
		Assert.False(OfflineEightBallClientGamePlay.player1);
		Assert.Contains("stvMessage: \"It's player 2's turn\"", Start.Until("player 2's turn"));
	}

	// The 8 potted on the break loses the game for player 1; the result shows, then the login frame.
	[Fact]
	public void ThePotOfTheEightBeforeItsTimeEndsTheGame()
	{
		Open();
		Table(8, .2667f, .2667f);
		Shoot(3.917f, 2.667f, 4, Ready);
		Assert.Contains("stvMessage: \"Player 1 lose\\nPlayer 2 win\"", Start.Until("Player 1 lose"));
		Assert.Contains("FrameLogin: [LoginControl]", Start.Until("FrameLogin"));
	}
}
