using UnityEngine;
using UnityPluginForWindowsPhone;

/// <summary>
/// The loading screen that takes the online table back to scene Game after the game. vaoscene
/// stays set while the table is on (FindPlayer, the tournament and the game-over frames set it
/// before loading the table); winlosegame and a lost link clear it and show this screen, which
/// then loads scene Game, where iGameOver names the frame to open, or in a tournament (tourId &gt;= 0,
/// the link up) scene Tournament, as OfflineBrimeZaRangoaiControl does.
/// </summary>
public class LoadingControl : MonoBehaviour
{
	public static bool vaoscene, vaosceneluon;
	private bool isleaving;

	void OnEnable()
	{
		isleaving = false;
	}

	void Update()
	{
		if (!vaoscene && !isleaving)
		{
			isleaving = true;
			if (ShareNetWork.player.tourId < 0 || ShareNetWork.disconnectudp)
			{
				AutoFade.LoadLevel("Game", 0.5f, 0.2f, Color.clear);
			}
			else
			{
				ShareNetWork.steptournament = 1;
				AutoFade.LoadLevel("Tournament", 0.5f, 0.2f, Color.clear);
			}
		}
	}
}
