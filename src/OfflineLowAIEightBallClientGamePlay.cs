using UnityEngine;

/// <summary>
/// A game against the computer: turns, the rules, ball in hand, messages and the end of the game.
/// </summary>
public class OfflineLowAIEightBallClientGamePlay : MonoBehaviour
{
	public static bool batmes, isdoistick, isfinished, needinvisiblecallhole;
	public static Vector3 cueballpos;
	public static float quittime;

	public static void setparabeforeshot() { }
	public static void setparaaftershot(int ballfirsttouch, bool newballinhole, bool ball0inhole, int numberballinhole, bool ball8inhole, int[] bih, int numberballinwall, bool smallballinwall, bool bigballinwall, int holeball8in) { }
}
