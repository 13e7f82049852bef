/*
 * Records a snapshot for each of 16 balls: its position converted from core to table coordinates
 * (×10, x shifted by 1.25), its rotation values as given, and an in-game flag.
 */
using myVec = OfflineHelpAssemblyCSharp.myVec;
using UnityEngine;

namespace OfflineLowAIAssemblyCSharp {
  public class BallStatLog
  {
    public Vector3[] ballstatpos=new Vector3[16];
    public Vector3[] ballstatrotate=new Vector3[16];
    public int[] ingame=new int[16];

    public BallStatLog()
    {
        for(int i=0;i<16;i++)
        {
            ballstatpos[i]=new Vector3();
            ballstatrotate[i]=new Vector3();
        }
    }

    /// <summary>
    /// i must be in 0–15.
    /// </summary>
    public void registerPosLog(int i, myVec vin)
    {
        ballstatpos[i].x=10.0f*vin.x+1.25f;
        ballstatpos[i].y=10.0f*vin.y;
        ballstatpos[i].z=10.0f*vin.z;
    }

    public void registerRotateLog(int i, myVec vin)
    {
        ballstatrotate[i].x=vin.x;
        ballstatrotate[i].y=vin.y;
        ballstatrotate[i].z=vin.z;
    }

    public void registerIngame(int i, int game)
    {
      ingame[i]=game;
    }

  }
}
