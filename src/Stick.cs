using UnityEngine;

/// <summary>
/// The online table's cue: power by pulling the stick, the shot sent to the server as 7 and played
/// when it comes back.
/// </summary>
public class Stick : MonoBehaviour
{
	public static GameObject StickBg, StickBgShadow, StickMove;
	public static bool flag, isindown, isinup, ismovedown, ismoveup, sticksend, stickshot;

	public static void movedownstick() { }
	public static void moveupstick() { }
	public static void resetstick() { }
	public static void resetstaticvar() { }
}
