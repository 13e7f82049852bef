using UnityEngine;

/// <summary>
/// Power: press, pull the stick back and release to shoot.
/// </summary>
public class OfflineLowAIStick : MonoBehaviour
{
	public static bool stickshot;
}
