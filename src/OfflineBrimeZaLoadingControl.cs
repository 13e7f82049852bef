using UnityEngine;

/// <summary>
/// The loading screen of the virtual opponent's table.
/// </summary>
public class OfflineBrimeZaLoadingControl : MonoBehaviour
{
	public static bool vaoscene, vaosceneluon;
}
