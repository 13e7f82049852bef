/// <summary>
/// The online table's ball menus. The table calls setrightpos(bl, pl) with the group of the player
/// shown on row pl and reads it back through setballpos(col, pl) for the same row, so unlike
/// OfflineLowAIBallMenuManager the group is kept under the same player.
/// </summary>
public class BallMenuManager : OfflineLowAIBallMenuManager
{
	public new void setrightpos(bool bl, int pl)
	{
		bool first = player1ball, second = player2ball;
		base.setrightpos(bl, pl);
		player1ball = pl == 1 ? bl : first;
		player2ball = pl == 2 ? bl : second;
	}
}
