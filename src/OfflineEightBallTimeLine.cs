using UnityEngine;

/// <summary>
/// The shot clock of the two-player table: MAX_DRAW ticks a second, 30 s a shot, shown on the bar
/// of the player whose turn it is. It runs only while a shot may be played; when it runs out the
/// turn passes with the cue ball in hand.
/// </summary>
public class OfflineEightBallTimeLine : MonoBehaviour
{
	public const float BEGIN_TIME = 1;
	public const float MAX_TIME = 30.0f;
	public const float MAX_DRAW = 5.0f;
	public GameObject timelineplayer1, timelineplayer2;
	public static bool resettimeline;
	public static float timeRemaining;

	void Start()
	{
		timeRemaining = MAX_DRAW * MAX_TIME;
		InvokeRepeating("decreaseTimeRemaining", BEGIN_TIME, BEGIN_TIME / MAX_DRAW);
	}

	void Update()
	{
		if (resettimeline)
		{
			resettimeline = false;
			timeRemaining = MAX_DRAW * MAX_TIME;
		}
		bool running = OfflineEightBallClientGamePlay.isnewshot && !OfflineEightBallClientGamePlay.isfinished;
		timelineplayer1.GetComponent<UISlider>().value = running && OfflineEightBallClientGamePlay.player1 ? timeRemaining / (MAX_DRAW * MAX_TIME) : 0;
		timelineplayer2.GetComponent<UISlider>().value = running && !OfflineEightBallClientGamePlay.player1 ? timeRemaining / (MAX_DRAW * MAX_TIME) : 0;
	}

	void decreaseTimeRemaining()
	{
		// The clock stands while the balls run, the menu or a dialog is open, or the game is over.
		if (!OfflineEightBallClientGamePlay.isnewshot || !OfflineEightBallClientGamePlay.batmes || OfflineEightBallClientGamePlay.isfinished)
			return;
		timeRemaining--;
		if (timeRemaining <= 0)
		{
			OfflineStick.flag = false;
			OfflineEightBallClientGamePlay.setparabeforeshot();
			OfflineEightBallClientGamePlay.passturn(5);
		}
	}
}
