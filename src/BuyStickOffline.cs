using UnityEngine;

/// <summary>
/// The menu of the virtual opponent's table: conceding.
/// </summary>
public class BuyStickOffline : MonoBehaviour
{
	public static bool isxinthua, isxinthang;
}
