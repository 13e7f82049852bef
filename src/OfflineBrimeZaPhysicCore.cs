/*
 * Runs the ball simulation in fixed steps while runflag is set, logging every ball's position,
 * rotation and in-game state into the static balllog after each step. The run ends once
 * myProgram.proceed_dt returns anything other than 1.
 */
using UnityEngine;
using OfflineBrimeZaAssemblyCSharp;

public class OfflineBrimeZaPhysicCore : MonoBehaviour {
    /// <summary>
    /// One entry per simulated step; steps beyond the 800 entries keep simulating but are not
    /// recorded.
    /// </summary>
    public static OfflineBrimeZaAssemblyCSharp.BallStatLog[] balllog = new OfflineBrimeZaAssemblyCSharp.BallStatLog[800];
    public static int balls_moving;
    public static bool runflag;
    public static int count;

    void OnEnable()
    {
        Time.fixedDeltaTime = 0.02f;
        runflag = false;
        count = 0;
        // Starting at 1 lets the first FixedUpdate after runflag is set perform a step.
        balls_moving = 1;
        for (int i = 0; i < balllog.Length; i++)
        {
            balllog[i] = new OfflineBrimeZaAssemblyCSharp.BallStatLog();
        }
    }
	void FixedUpdate ()
    {
      if (runflag && balls_moving==1)
      {
         // Advances the simulation by 0.013 per call, independent of the 0.02 fixedDeltaTime set
         // in OnEnable.
         balls_moving = myProgram.proceed_dt(myProgram.balls, myProgram.walls, 0.013f);
         if (balls_moving == 1)
         {
             // Covers ball indices 0 to 15 for the current step's entry.
             for (int i = 0; count < balllog.Length && i < 16; i++)
             {
                 balllog[count].registerPosLog(i, myProgram.balls.ball[i].r);
                 balllog[count].registerRotateLog(i, myProgram.balls.ball[i].w);
                 balllog[count].registerIngame(i, myProgram.balls.ball[i].in_game);
             }
             if (count < balllog.Length) count++;
         }
         else
         {
             runflag = false;
         }
      }
	}
}
