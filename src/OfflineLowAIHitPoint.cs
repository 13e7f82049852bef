using UnityEngine;

/// <summary>
/// The spin point on the cue ball.
/// </summary>
public class OfflineLowAIHitPoint : MonoBehaviour
{
	public static bool needreset;
}
