using UnityEngine;

/// <summary>
/// Calling the pocket of the 8 at the virtual opponent's table.
/// </summary>
public class OfflineBrimeZaCallHole : MonoBehaviour
{
	public static int hasselectedhole = -1;
	public static bool cantouch;
}
