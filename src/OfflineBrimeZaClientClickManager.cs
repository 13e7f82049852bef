using UnityEngine;

/// <summary>
/// Aiming at the virtual opponent's table, the cue's move before the hit, and the virtual player's
/// turn.
/// </summary>
public class OfflineBrimeZaClientClickManager : MonoBehaviour
{
	public const int MAX_ANGLE_DIVIDE = 1800;
	public static float CUR_MAGNITUDE, alpha, alphaforcuestick, posforcuestickmovebeforehit;
	public static int ismovebeforehit;
	public static bool useraovuasangturn, AIwillshoot, chodanh, dachonxongAI, batmesbatgl, firstendshot;
	public static Vector3 corcueball3d, fixpointforcuestick;
	public static GameObject cuestick;

	public static void MoveBeforeHit(float alpha) { }
	public static void resetposforguideline() { }
	public static void resetstaticvar() { }
	public static void setInvisibleAll() { }
}
