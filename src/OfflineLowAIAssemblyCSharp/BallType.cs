/*
 * Plain data holders for ball state and for the set of balls. The only thing created up front is
 * the three-slot array b, and its entries stay null until assigned.
 */
using myVec = OfflineHelpAssemblyCSharp.myVec;
namespace OfflineLowAIAssemblyCSharp {
  public class BallType
  {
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
    public int soundplayed;
    public myVec[] b=new myVec[3];
    public myVec path;
    public int pathsize;
    public int pathcnt;
    public BallType()
    {}
  }

  internal class BallsType
  {
	public int nr;
        public gameType gametype;
	public BallType[] ball;
  public BallsType()
  {}
  }
}
