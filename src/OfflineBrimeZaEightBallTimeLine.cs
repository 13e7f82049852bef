using UnityEngine;

/// <summary>
/// The shot clock at the virtual opponent's table.
/// </summary>
public class OfflineBrimeZaEightBallTimeLine : MonoBehaviour
{
	public static readonly object _lock = new object();
	public static bool initflag, resettimeline, setclienttimeline;
	public static float timeRemaining;

	public static void resetstaticvar() { }
}
