using UnityEngine;

/// <summary>
/// Ball in hand at the virtual opponent's table.
/// </summary>
public class OfflineBrimeZaEightBallMoveCueBall : MonoBehaviour
{
	public static int firstmove;

	public static void resetstaticvar() { }
	public static void setInvisibleAll() { }
}
