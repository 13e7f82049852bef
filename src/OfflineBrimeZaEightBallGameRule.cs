/// <summary>
/// The 8-ball rules: shot type, decisions on a shot's facts and the action that follows.
/// </summary>
public class OfflineBrimeZaEightBallGameRule
{
	public int shottype;

	public OfflineBrimeZaEightBallGameRule(int shottype)
	{
		this.shottype = shottype;
	}

	public void setsmallball(bool[] small) { }
	public void setbigball(bool[] big) { }
	public void setAllParas(int ballfirsttouch, bool newballinhole, bool ball0inhole, int numberballinhole, bool ball8inhole, int[] bih, int numberballinwall, bool smallballinwall, bool bigballinwall) { }
	public int getDecision(bool endgame, bool selectsmall) { return 0; }
	public int getActionAfterDecision(int decision, bool endgame) { return 0; }
	public int getshottype() { return shottype; }
	public void changeShotType() { }
	public bool getBall0InHole() { return false; }
	public int getNumberBallInHole() { return 0; }
	public int[] getBallInHole() { return new int[0]; }
	public bool[] getsmallballcol() { return new bool[7]; }
	public bool[] getbigballcol() { return new bool[7]; }
	public bool checksmallballnull() { return false; }
	public bool checkbigballnull() { return false; }
}
