using UnityEngine;

/// <summary>
/// The loading screen of the virtual opponent's table: vaoscene is set by whoever opens the table
/// (vaosceneluon when it resumes a game) and cleared when the table closes. The screen itself
/// (loadingObject) leaves through OfflineBrimeZaRangoaiControl: to scene Game, or Tournament in a
/// tournament.
/// </summary>
public class OfflineBrimeZaLoadingControl : MonoBehaviour
{
	public static bool vaoscene, vaosceneluon;
}
