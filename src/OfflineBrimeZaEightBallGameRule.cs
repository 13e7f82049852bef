/// <summary>
/// The 8-ball rules: shot type, decisions on a shot's facts and the action that follows.
/// Decisions: 0 the cue ball hit no ball; 1 a legal pot (with groups set, one of the shooter's);
/// 2 the cue ball fell; 3 on the break fewer than 4 balls reached a cushion, on an open table the
/// 8 was hit first, with groups set another ball than the shooter's was hit first; 4 on the break
/// or an open table a plain miss, with groups set nothing fell and no ball reached a cushion after
/// the contact; 5 with groups set a plain miss.
/// Actions: 0 the shooter loses (the 8 fell before the shooter's group was cleared, or with a
/// foul), 4 the shooter wins (the 8 fell legally), 1 the shooter keeps the turn, 3 the turn passes,
/// 2 it passes with the cue ball in hand after the cue ball fell, 7 after another foul.
/// </summary>
public class OfflineBrimeZaEightBallGameRule
{
	public int shottype;
	/// <summary>
	/// [i] is ball i+1 (smallball) or i+9 (bigball) still on the table.
	/// </summary>
	bool[] smallball = { true, true, true, true, true, true, true };
	bool[] bigball = { true, true, true, true, true, true, true };
	int ballfirsttouch, numberballinhole, numberballinwall;
	bool newballinhole, ball0inhole, ball8inhole;
	int[] bih = new int[0];

	public OfflineBrimeZaEightBallGameRule(int shottype)
	{
		this.shottype = shottype;
	}

	public void setsmallball(bool[] small)
	{
		smallball = (bool[])small.Clone();
	}

	public void setbigball(bool[] big)
	{
		bigball = (bool[])big.Clone();
	}

	/// <summary>
	/// Takes the facts of the shot just played and takes its pots off the table.
	/// </summary>
	public void setAllParas(int ballfirsttouch, bool newballinhole, bool ball0inhole, int numberballinhole, bool ball8inhole, int[] bih, int numberballinwall, bool smallballinwall, bool bigballinwall)
	{
		this.ballfirsttouch = ballfirsttouch;
		this.newballinhole = newballinhole;
		this.ball0inhole = ball0inhole;
		this.numberballinhole = numberballinhole;
		this.ball8inhole = ball8inhole;
		this.bih = bih;
		this.numberballinwall = numberballinwall;
		for (int i = 0; i < numberballinhole; i++)
		{
			if (bih[i] > 0 && bih[i] < 8)
				smallball[bih[i] - 1] = false;
			if (bih[i] > 8)
				bigball[bih[i] - 9] = false;
		}
	}

	/// <summary>
	/// endgame: the shooter's group was cleared before this shot; selectsmall: the shooter has the
	/// solids.
	/// </summary>
	public int getDecision(bool endgame, bool selectsmall)
	{
		if (ball0inhole)
			return 2;
		if (ballfirsttouch == 0)
			return 0;
		if (shottype == EightBallShotType.FIRST_SHOT)
		{
			if (newballinhole)
				return 1;
			if (numberballinwall < 4)
				return 3;
			return 4;
		}
		if (shottype == EightBallShotType.SHOT_BALL_NOT_SPEC)
		{
			if (ballfirsttouch == 8)
				return 3;
			if (newballinhole)
				return 1;
			return 4;
		}
		if (!isown(ballfirsttouch, endgame, selectsmall))
			return 3;
		for (int i = 0; i < numberballinhole; i++)
		{
			if (isown(bih[i], endgame, selectsmall))
				return 1;
		}
		if (!newballinhole && numberballinwall == 0)
			return 4;
		return 5;
	}

	public int getActionAfterDecision(int decision, bool endgame)
	{
		if (ball8inhole)
			return endgame && decision == 1 ? 4 : 0;
		if (decision == 1)
			return 1;
		if (decision == 2)
			return 2;
		if (decision == 0 || decision == 3 || (decision == 4 && shottype == EightBallShotType.SHOT_BALL_HAS_SPEC))
			return 7;
		return 3;
	}

	public int getshottype()
	{
		return shottype;
	}

	public void changeShotType()
	{
		shottype++;
	}

	public bool getBall0InHole()
	{
		return ball0inhole;
	}

	public int getNumberBallInHole()
	{
		return numberballinhole;
	}

	public int[] getBallInHole()
	{
		return bih;
	}

	public bool[] getsmallballcol()
	{
		return smallball;
	}

	public bool[] getbigballcol()
	{
		return bigball;
	}

	public bool checksmallballnull()
	{
		return System.Array.IndexOf(smallball, true) < 0;
	}

	public bool checkbigballnull()
	{
		return System.Array.IndexOf(bigball, true) < 0;
	}

	bool isown(int ball, bool endgame, bool selectsmall)
	{
		if (endgame)
			return ball == 8;
		return selectsmall ? ball > 0 && ball < 8 : ball > 8;
	}
}
