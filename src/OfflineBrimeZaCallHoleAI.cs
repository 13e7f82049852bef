using UnityEngine;

/// <summary>
/// The virtual player's pocket call: a second and a half after its turn on the 8 began
/// (AISelectHoleTime, set by OfflineBrimeZaEightBallClientGamePlay), it calls the pocket of the
/// shot it will play (OfflineBrimeZaClientClickManager.bestpocketfor8).
/// </summary>
public class OfflineBrimeZaCallHoleAI : MonoBehaviour
{
	public static float AISelectHoleTime;

	void OnEnable()
	{
		AISelectHoleTime = -1f;
	}

	void Update()
	{
		if (AISelectHoleTime < 0 || Time.time - AISelectHoleTime < 1.5f)
			return;
		AISelectHoleTime = -1f;
		if (OfflineBrimeZaEightBallClientGamePlay.player2 && OfflineBrimeZaEightBallClientGamePlay.isselecthole && !OfflineBrimeZaEightBallClientGamePlay.isfinished)
			GetComponent<OfflineBrimeZaCallHole>().showhole(OfflineBrimeZaClientClickManager.bestpocketfor8(), Color.red);
	}
}
