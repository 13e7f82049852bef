using UnityEngine;

/// <summary>
/// The spin point on the cue ball at the online table.
/// </summary>
public class HitPoint : MonoBehaviour
{
	public static bool needreset;
	public static int sethitpoint;
}
