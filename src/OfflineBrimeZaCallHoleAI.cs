using UnityEngine;

/// <summary>
/// The virtual player's pocket call.
/// </summary>
public class OfflineBrimeZaCallHoleAI : MonoBehaviour
{
	public static float AISelectHoleTime;
}
