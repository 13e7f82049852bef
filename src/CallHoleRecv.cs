using UnityEngine;

/// <summary>
/// Shows the pocket the opponent called (21, taken by playcontrol.donecallhole for the current
/// turn), marked red.
/// </summary>
public class CallHoleRecv : MonoBehaviour
{
	public static int holewillbecall;
	public static bool isrecv;

	void Update()
	{
		if (!isrecv)
			return;
		isrecv = false;
		CallHole.hasselectedhole = holewillbecall;
		EightBallClientGamePlay.isselecthole = false;
		EightBallClientGamePlay.hasselecthole = holewillbecall;
		GetComponent<CallHole>().showhole(holewillbecall, Color.red);
	}
}
