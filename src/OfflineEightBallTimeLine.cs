using UnityEngine;

/// <summary>
/// The shot clock of the two-player table.
/// </summary>
public class OfflineEightBallTimeLine : MonoBehaviour
{
	public static bool resettimeline;
}
