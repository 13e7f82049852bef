using UnityEngine;

/// <summary>
/// Calling the pocket of the 8 at the virtual opponent's table, on the tables that need it
/// (tourid &gt; 1), as CallHole without the message to an opponent: when player1 must call (cantouch,
/// set by OfflineBrimeZaEightBallClientGamePlay), a press on a pocket (numbered as the buttons)
/// picks it and marks it green. The virtual player's call (OfflineBrimeZaCallHoleAI) is marked red.
/// </summary>
public class OfflineBrimeZaCallHole : MonoBehaviour
{
	public static int hasselectedhole = -1;
	public static bool cantouch;
	public GameObject poker, callpoker1, callpoker2, callpoker3, callpoker4, callpoker5, callpoker6;

	void OnEnable()
	{
		hasselectedhole = -1;
		cantouch = false;
	}

	public void CallSelectHole(int hole)
	{
		if (!cantouch || !OfflineBrimeZaEightBallClientGamePlay.player1)
			return;
		showhole(hole, Color.green);
	}

	public void showhole(int hole, Color color)
	{
		cantouch = false;
		hasselectedhole = hole;
		OfflineBrimeZaEightBallClientGamePlay.isselecthole = false;
		OfflineBrimeZaEightBallClientGamePlay.hasselecthole = hole;
		poker.SetActive(false);
		GameObject called = new GameObject[] { callpoker1, callpoker2, callpoker3, callpoker4, callpoker5, callpoker6 }[hole - 1];
		called.GetComponent<SpriteRenderer>().color = color;
		called.SetActive(true);
	}
}
