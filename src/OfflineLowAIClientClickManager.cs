using UnityEngine;

/// <summary>
/// Aiming: moving the mouse around the cue ball turns the cue (alpha).
/// </summary>
public class OfflineLowAIClientClickManager : MonoBehaviour
{
	public static float CUR_MAGNITUDE, alpha;
	public static Vector3 corcueball3d;
	public static GameObject cuestick;
	public static bool firstendshot;
}
