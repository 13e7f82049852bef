using UnityEngine;

/// <summary>
/// The loading screen that takes the online table back to scene Game.
/// </summary>
public class LoadingControl : MonoBehaviour
{
	public static bool vaoscene, vaosceneluon;
}
