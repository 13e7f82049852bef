using UnityEngine;

/// <summary>
/// The spin point on the cue ball at the virtual opponent's table.
/// </summary>
public class OfflineBrimeZaHitPoint : MonoBehaviour
{
	public static bool needreset;
	public static float hitpoint_x, hitpoint_y;
}
