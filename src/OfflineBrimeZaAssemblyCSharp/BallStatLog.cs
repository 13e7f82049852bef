/*
 * Keeps a 16-entry log of ball positions, rotations and int in-game values in Unity Vector3 and
 * int arrays, filled one index at a time by the register methods.
 */
using UnityEngine;

namespace OfflineBrimeZaAssemblyCSharp
{
    public class BallStatLog
    {
        public Vector3[] ballstatpos = new Vector3[16];
        public Vector3[] ballstatrotate = new Vector3[16];
        public int[] ingame = new int[16];
        public BallStatLog()
        {
            for (int i = 0; i < 16; i++)
            {
                ballstatpos[i] = new Vector3();
                ballstatrotate[i] = new Vector3();
            }
        }
        public void registerPosLog(int i, myVec vin)
        {
            // Vector3 is a struct, so assigning .x on the array element writes into the stored
            // slot itself. Positions are scaled by 10 and x is also shifted by 1.25, so a vin.x of
            // 0.1 is stored as 2.25. An index outside 0 to 15 throws.
            ballstatpos[i].x = 10f * vin.x + 1.25f;
            ballstatpos[i].y = 10f * vin.y;
            ballstatpos[i].z = 10f * vin.z;
        }
        public void registerRotateLog(int i, myVec vin)
        {
            ballstatrotate[i].x = vin.x;
            ballstatrotate[i].y = vin.y;
            ballstatrotate[i].z = vin.z;
        }
        public void registerIngame(int i, int game)
        {
            ingame[i] = game;
        }
    }
}
