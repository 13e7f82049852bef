using UnityEngine;

/// <summary>
/// Calling the pocket of the 8 at the online table.
/// </summary>
public class CallHole : MonoBehaviour
{
	public static int hasselectedhole = -1;
	public static bool cantouch;
}
