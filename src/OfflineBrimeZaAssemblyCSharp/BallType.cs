/*
 * Plain data for one ball, made of myVec vectors, float fields and int fields, with no methods.
 */
namespace OfflineBrimeZaAssemblyCSharp
{
    public class BallType
    {
        /// <summary>
        /// Only the three-slot array is allocated here, and its entries keep myVec's default value
        /// until they are filled.
        /// </summary>
        public myVec[] b = new myVec[3];

        public float m;
        public float I;
        public float d;
        public myVec r;
        public myVec v;
        public myVec w;
        public int nr;
        public int in_game;
        public int in_fov;
        public int in_hole;
        public myVec path;
        public int pathsize;
        public int pathcnt;
        public int soundplayed;
    }
}
