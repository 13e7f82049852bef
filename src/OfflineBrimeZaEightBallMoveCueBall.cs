using UnityEngine;
using OfflineBrimeZaAssemblyCSharp;

/// <summary>
/// Ball in hand at the virtual opponent's table, as EightBallMoveCueBall without the opponent's
/// drags: on player1's turn a press within two ball widths of the cue ball picks it up and it
/// follows the mouse until the release. firstmove 1 or 4: in the kitchen (2 while dragging); 5 or
/// 8 after a foul: anywhere free on the table (6 while dragging); 0: the ball stays.
/// </summary>
public class OfflineBrimeZaEightBallMoveCueBall : MonoBehaviour
{
	public static int firstmove;
	static GameObject cueball, cueballshadow, hand, rectangle;

	void OnEnable()
	{
		resetstaticvar();
		cueball = GameObject.Find("/Total/PelroDexObjectsForPlay/Balls/Ball0");
		cueballshadow = GameObject.Find("/Total/PelroDexObjectsForPlay/RootBg/Camera/ballshadow/ballshadow0");
		hand = GameObject.Find("/Total/PelroDexObjectsForPlay/MoveBall/Hand");
		rectangle = GameObject.Find("/Total/PelroDexObjectsForPlay/MoveBall/Rectangle");
		setInvisibleAll();
	}

	public static void resetstaticvar()
	{
		firstmove = 0;
	}

	public static void setInvisibleAll()
	{
		hand.GetComponent<Renderer>().enabled = false;
		rectangle.GetComponent<Renderer>().enabled = false;
	}

	void Update()
	{
		if (!OfflineBrimeZaEightBallClientGamePlay.initflag || !OfflineBrimeZaEightBallClientGamePlay.batmes || !OfflineBrimeZaEightBallClientGamePlay.isnewshot || !OfflineBrimeZaEightBallClientGamePlay.player1)
			return;
		if (OfflineBrimeZaStick.flag || OfflineBrimeZaHitPoint.sethitpoint != 0)
			return;
		Vector3 pos = vmath.get3Dposfrom2D(Input.mousePosition);
		pos.z = 0;
		if (Input.GetMouseButtonDown(0) && vmath.magnitude(pos, new Vector3(cueball.transform.position.x, cueball.transform.position.y, 0)) <= 1.3716f)
		{
			if (firstmove == 1 || firstmove == 4)
				firstmove = 2;
			else if (OfflineBrimeZaEightBallClientGamePlay.penalty && (firstmove == 5 || firstmove == 8))
				firstmove = 6;
		}
		if (Input.GetMouseButtonUp(0))
		{
			if (firstmove == 2)
				firstmove = 4;
			else if (firstmove == 6)
				firstmove = 8;
		}
		// The ball stops following once fewer than 8 ticks are left.
		if (firstmove == 2 && OfflineBrimeZaEightBallTimeLine.timeRemaining >= 8 && vmath.checkintable(vmath.getCoreCorFromGame(pos)))
			setcueballpos(pos);
		if (firstmove == 6 && OfflineBrimeZaEightBallTimeLine.timeRemaining >= 8 && vmath.checkingametable(pos, OfflineBrimeZaClientMoveBall.Ball))
			setcueballpos(pos);
		hand.GetComponent<Renderer>().enabled = firstmove == 1 || firstmove == 2 || firstmove == 5 || firstmove == 6;
		hand.transform.position = new Vector3(cueball.transform.position.x, cueball.transform.position.y + 0.5f, -1);
		rectangle.GetComponent<Renderer>().enabled = firstmove == 1 || firstmove == 2;
		rectangle.transform.position = new Vector3(1.25f, -8f, 0);
	}

	/// <summary>
	/// The ball and its shadow go to pos; OfflineBrimeZaClientMoveBall puts it there on the table.
	/// </summary>
	public static void setcueballpos(Vector3 pos)
	{
		cueball.transform.position = pos;
		cueballshadow.transform.position = new Vector3(pos.x, pos.y, -1);
		OfflineBrimeZaEightBallClientGamePlay.cueballpos = pos;
		OfflineBrimeZaEightBallClientGamePlay.setPosforCueBall();
	}
}
