using UnityEngine;

/// <summary>
/// Power: press, pull the stick back and release to shoot.
/// </summary>
public class OfflineStick : MonoBehaviour
{
	public static bool stickshot;
}
