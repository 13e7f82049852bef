using System;
using Xunit;
using L = OfflineLowAIAssemblyCSharp;

public class EngineTests
{
	const float W = L.vmath.TABLE_W, H = L.vmath.TABLE_H;

	// A full-power break from the head spot spreads the rack, stops within the 800 steps a log
	// holds, keeps every ball in play on the cloth, and bih names exactly the balls out of play.
	[Fact]
	public void BreakSpreadsTheRackAndStopsOnTheTable()
	{
		L.myProgram.Init();
		L.myProgram.resetballinformation();
		float[] x0 = new float[16], y0 = new float[16];
		for (int i = 0; i < 16; i++)
		{
			x0[i] = L.myProgram.balls.ball[i].r.x;
			y0[i] = L.myProgram.balls.ball[i].r.y;
		}
		L.myProgram.PlayShot(0, 1, 0, 1.2f, 0, 0);
		int steps = 0;
		while (L.myProgram.proceed_dt(L.myProgram.balls, L.myProgram.walls, 0.013f) != 0)
		{
			steps++;
			Assert.True(steps < 800);
			for (int i = 0; i < 16; i++)
			{
				L.BallType b = L.myProgram.balls.ball[i];
				Assert.True(b.in_game == 0 || (Math.Abs(b.r.x) <= W && Math.Abs(b.r.y) <= H), "ball " + i + " off the table");
			}
		}
		int moved = 0;
		for (int i = 1; i < 16; i++)
		{
			L.BallType b = L.myProgram.balls.ball[i];
			if (Math.Sqrt((b.r.x - x0[i]) * (b.r.x - x0[i]) + (b.r.y - y0[i]) * (b.r.y - y0[i])) > 4 * L.vmath.D_OVER_2)
				moved++;
		}
		Assert.True(moved >= 10, moved + " balls left the rack");
		Assert.Equal(1, L.myProgram.ballfirsttouch);
		Assert.True(L.myProgram.numberballinhole > 0);
		int[] pocketed = new int[L.myProgram.numberballinhole];
		Array.Copy(L.myProgram.bih, pocketed, pocketed.Length);
		Assert.Equal(-1, L.myProgram.bih[pocketed.Length]);
		for (int i = 0; i < 16; i++)
			Assert.Equal(L.myProgram.balls.ball[i].in_game == 0, Array.IndexOf(pocketed, i) >= 0);
	}

	// From the centre spot, a ball hit straight at each pocket falls in that pocket.
	[Fact]
	public void StraightShotPocketsTheBallInThePocketAimedAt()
	{
		float[,] pockets = { { -W, H }, { -W, 0 }, { W, H }, { W, -H }, { -W, -H }, { W, 0 } };
		for (int p = 0; p < 6; p++)
		{
			L.myProgram.Init();
			for (int i = 1; i < 16; i++)
				L.myProgram.balls.ball[i].in_game = 0;
			L.myProgram.balls.ball[8].in_game = 1;
			L.myProgram.balls.ball[8].r = L.vmath.vec_xyz(0, 0, 0);
			OfflineHelpAssemblyCSharp.myVec d = L.vmath.vec_unit(L.vmath.vec_xyz(pockets[p, 0], pockets[p, 1], 0));
			L.myProgram.balls.ball[0].r = L.vmath.vec_scale(d, -0.3f);
			L.myProgram.resetballinformation();
			L.myProgram.PlayShot(d.x, d.y, 0, 0.6f, 0, 0);
			while (L.myProgram.proceed_dt(L.myProgram.balls, L.myProgram.walls, 0.013f) != 0) { }
			Assert.Equal(8, L.myProgram.ballfirsttouch);
			Assert.True(L.myProgram.ball8inhole);
			Assert.Equal(p + 1, L.myProgram.holeball8in);
			Assert.Equal(p + 1, L.myProgram.balls.ball[8].in_hole);
			Assert.False(L.myProgram.ball0inhole);
		}
	}

	// The online engine racks ball newpos[k] on slot k, moved by newarc[2k-1], newarc[2k], and a
	// shot moves the balls from the first step on.
	[Fact]
	public void OnlineEngineRacksFromTheServerAndShoots()
	{
		int[] newpos = new int[16];
		double[] newarc = new double[31];
		for (int k = 1; k < 16; k++)
			newpos[k] = 16 - k;
		for (int i = 1; i < 31; i++)
			newarc[i] = 0.0001 * (i % 3 - 1);
		AssemblyCSharp.myProgram.Init(newpos, newarc, false, null, null, null);
		double s = 2 * AssemblyCSharp.vmath.D_OVER_2 + 0.0004;
		AssemblyCSharp.myVec apex = AssemblyCSharp.myProgram.balls.ball[15].r, corner = AssemblyCSharp.myProgram.balls.ball[1].r;
		Assert.Equal(newarc[1], apex.x, 9);
		Assert.Equal(H / 2 + newarc[2], apex.y, 9);
		Assert.Equal(2 * s + newarc[29], corner.x, 9);
		Assert.Equal(H / 2 + 4 * s * 0.8660254 + newarc[30], corner.y, 6);

		AssemblyCSharp.myProgram.resetballinformation();
		AssemblyCSharp.myProgram.PlayShot(0, 1, 0, 1, 0, 0);
		Assert.Equal(1, AssemblyCSharp.myProgram.proceed_dt(AssemblyCSharp.myProgram.balls, AssemblyCSharp.myProgram.walls, 0.013f));
		Assert.True(AssemblyCSharp.myProgram.balls.ball[0].r.y > -H / 2);
		while (AssemblyCSharp.myProgram.proceed_dt(AssemblyCSharp.myProgram.balls, AssemblyCSharp.myProgram.walls, 0.013f) != 0) { }
		Assert.Equal(15, AssemblyCSharp.myProgram.ballfirsttouch);
		Assert.NotEqual(H / 2 + newarc[2], AssemblyCSharp.myProgram.balls.ball[15].r.y, 3);
	}

	// Groups set, the shooter on the solids: the rule's decision and action for the usual outcomes.
	[Fact]
	public void RuleDecidesAfterTheShot()
	{
		OfflineBrimeZaEightBallGameRule rule = new OfflineBrimeZaEightBallGameRule(EightBallShotType.SHOT_BALL_HAS_SPEC);

		// A solid hit first and potted: the turn is kept and the ball is off the table.
		rule.setAllParas(3, true, false, 1, false, new int[] { 3, -1 }, 0, false, false);
		Assert.Equal(1, rule.getActionAfterDecision(rule.getDecision(false, true), false));
		Assert.False(rule.getsmallballcol()[2]);

		// The cue ball falls: ball in hand for the other player.
		rule.setAllParas(4, false, true, 1, false, new int[] { 0, -1 }, 1, false, false);
		Assert.Equal(2, rule.getDecision(false, true));
		Assert.Equal(2, rule.getActionAfterDecision(2, false));
		Assert.True(rule.getBall0InHole());

		// A stripe hit first: a foul, ball in hand.
		rule.setAllParas(10, false, false, 0, false, new int[] { -1 }, 2, false, true);
		Assert.Equal(3, rule.getDecision(false, true));
		Assert.Equal(7, rule.getActionAfterDecision(3, false));

		// The 8 falls while solids are left: the shooter loses.
		rule.setAllParas(4, true, false, 2, true, new int[] { 4, 8, -1 }, 1, true, false);
		Assert.Equal(0, rule.getActionAfterDecision(rule.getDecision(false, true), false));

		// The solids cleared, the 8 hit first and potted: the shooter wins.
		rule.setsmallball(new bool[7]);
		Assert.True(rule.checksmallballnull());
		rule.setAllParas(8, true, false, 1, true, new int[] { 8, -1 }, 0, false, false);
		Assert.Equal(4, rule.getActionAfterDecision(rule.getDecision(true, true), true));
	}
}
