using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The online table's aiming: the cue around the cue ball, its angle alpha and the guide line.
/// </summary>
public class ClientClickManager : MonoBehaviour
{
	public const int MAX_ANGLE_DIVIDE = 1800;
	public static float CUR_MAGNITUDE, alpha;
	public static bool batmesbatgl, firstendshot;
	public static Vector3 corcueball3d;
	public static GameObject cuestick;
	public static List<float> listalphaprocess = new List<float>();

	public static void setInVisibleAll() { }
	public static void resetposforguideline() { }
	public static void resetstaticvar() { }
}
