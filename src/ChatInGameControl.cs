using System.Collections;
using UnityEngine;

/// <summary>
/// The chat at the virtual opponent's table: now and then the virtual player says a line
/// (isrndchat 1 to 8, set by OfflineBrimeZaEightBallClientGamePlay: 1 to 3 when player1 keeps the
/// turn), shown in its bubble for four seconds. The lines are the first of the chat's phrases.
/// </summary>
public class ChatInGameControl : MonoBehaviour
{
	public static int isrndchat;
	public GameObject MessOther, tvMessOther;
	static readonly string[] lines = { "Perfect!", "Nice shot!", "Well played!", "Good luck!", "Thanks a lot!", "So lucky!", "Out of luck!", "You're a pro!" };

	void OnEnable()
	{
		isrndchat = 0;
	}

	void Update()
	{
		if (isrndchat == 0)
			return;
		tvMessOther.GetComponent<UILabel>().text = lines[isrndchat - 1];
		isrndchat = 0;
		StopCoroutine("CallMessageOther");
		StartCoroutine("CallMessageOther");
	}

	IEnumerator CallMessageOther()
	{
		MessOther.SetActive(true);
		yield return new WaitForSeconds(4.0f);
		MessOther.SetActive(false);
	}
}
