/*
 * Defines plain data holders for a ball table simulation: a double-precision vector myVec, records
 * for balls, cushions and holes grouped into collections, and BallStatLog, which keeps scene-space
 * positions, rotations and in-game flags for sixteen balls. BallStatLog converts core coordinates
 * with the same scale by 10 and x shift of 1.25 that vmath.getTableCorFromCore uses.
 */
using AssemblyCSharp;

namespace AssemblyCSharp
{
    /********************************************************************/
    public class myVec
    {
      public double x,y,z;

        public myVec()
        {

        }

        public myVec(double x, double y, double z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    };
}

namespace AssemblyCSharp
{  
#region type define
    /********************************************************************/
    public class BallStatLog
    {
        /// <summary>
        /// Each array has exactly sixteen slots indexed by ball number, and the register methods
        /// index them directly, so an index outside 0 to 15 throws IndexOutOfRangeException.
        /// </summary>
        public UnityEngine.Vector3[] ballstatpos = new UnityEngine.Vector3[16];
        public UnityEngine.Vector3[] ballstatrotate = new UnityEngine.Vector3[16];
        public int[] ingame = new int[16];

        public BallStatLog()
        {
            for (int i = 0; i < 16; i++)
            {
                ballstatpos[i] = new UnityEngine.Vector3();
                ballstatrotate[i] = new UnityEngine.Vector3();
            }
        }
        /// <summary>
        /// Vector3 is a value type, so assigning ballstatpos[i].x changes the array element in
        /// place rather than a copy.
        /// </summary>
        public void registerPosLog(int i, myVec vin)
        {
            // Core (0.1, -0.5, 0.02) becomes scene (2.25, -5, 0.2).
            ballstatpos[i].x = (float)(10.0 * vin.x) + 1.25f;
            ballstatpos[i].y = 10f * (float)vin.y;
            ballstatpos[i].z = 10f * (float)vin.z;
        }
        public void registerRotateLog(int i, myVec vin)
        {
            // Rotation components are stored as given, with no scaling or shift.
            ballstatrotate[i].x = (float)vin.x;
            ballstatrotate[i].y = (float)vin.y;
            ballstatrotate[i].z = (float)vin.z;
        }
        public void registerIngame(int i, int game) { ingame[i] = game; }
    }

    /*******************************************************************/
    public class BallType
   {
      public float m,I,d;
      public myVec r,v,w;
      /// <summary>
      /// The array has three slots, but each element stays null until a caller assigns it.
      /// </summary>
      public myVec[] b = new myVec[3];
      public int nr,in_game;
      public int in_fov;
      public int in_hole;              
   };
   
   /*******************************************************************/
   internal class BallsType
   {
      public int nr;
      public gameType gametype;
      /// <summary>
      /// Only declared here, so ball stays null until some caller assigns an array.
      /// </summary>
      public BallType[] ball;
   };
   
   /*******************************************************************/
   public class BorderType
   {
      public int pnr;
      public myVec r1,r2,r3,n;
      public float mu,loss0,loss_max,loss_wspeed;
   };
   
   /*******************************************************************/
   public class HoleType
   {
      public myVec pos,aim;
      public float r;
   };

   /*******************************************************************/
   public class BordersType
   {
      public int nr;
      public BorderType[] border;
      public int holenr;
      public HoleType[] hole;
   };

#endregion
}
