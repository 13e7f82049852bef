using UnityEngine;

/// <summary>
/// The spin point on the cue ball.
/// </summary>
public class OfflineHitPoint : MonoBehaviour
{
	public static bool needreset;
}
