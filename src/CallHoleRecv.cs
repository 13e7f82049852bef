using UnityEngine;

/// <summary>
/// Shows the pocket the opponent called (21).
/// </summary>
public class CallHoleRecv : MonoBehaviour
{
	public static int holewillbecall;
	public static bool isrecv;
}
