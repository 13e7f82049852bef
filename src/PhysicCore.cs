/*
 * While runflag is set, advances myProgram's balls by 0.013 each fixed step and records all 16
 * balls' position, spin and in-game flag in balllog[count], stopping once proceed_dt returns
 * anything but 1.
 */
using AssemblyCSharp;
using UnityEngine;

/// <summary>
/// Steps the online table's physics in FixedUpdate and logs each step for ClientMoveBall to draw.
/// </summary>
public class PhysicCore : MonoBehaviour
{
	public static BallStatLog[] balllog = new BallStatLog[800];
	public static int count, balls_moving;
	public static bool runflag;

	void OnEnable()
	{
		Time.fixedDeltaTime = 0.02f;
		runflag = false;
		count = 0;
		// Starting at 1 lets the first FixedUpdate after runflag is raised step the table.
		balls_moving = 1;
		for (int i = 0; i < balllog.Length; i++)
		{
			balllog[i] = new BallStatLog();
		}
	}

	void FixedUpdate()
	{
		if (runflag && balls_moving == 1)
		{
			balls_moving = myProgram.proceed_dt(myProgram.balls, myProgram.walls, 0.013f);
			if (balls_moving == 1)
			{
				for (int i = 0; i < 16; i++)
				{
					balllog[count].registerPosLog(i, myProgram.balls.ball[i].r);
					balllog[count].registerRotateLog(i, myProgram.balls.ball[i].w);
					balllog[count].registerIngame(i, myProgram.balls.ball[i].in_game);
				}
				count++;
			}
			else
			{
				runflag = false;
			}
		}
	}
}
