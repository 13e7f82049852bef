/*
 * Plain data holders for table borders and pockets, grouped with their counts in BordersType. The
 * arrays and vectors stay null until a caller fills them.
 */
using myVec = OfflineHelpAssemblyCSharp.myVec;
namespace OfflineLowAIAssemblyCSharp {
  public class BorderType
  {
    public int pnr;
    public myVec r1;
    public myVec r2;
    public myVec r3;
    public myVec n;
    public float mu;
    public float loss0;
    public float loss_max;
    public float loss_wspeed;
    public BorderType(){}
  }

  public class HoleType
  {
    //la posicion relativa a la mesa
    public myVec pos;
    public myVec aim;
    public float r;
    public HoleType(){}
  }

  public class BordersType
  {
	  public int nr;
	  public BorderType[] border;
    public int holenr;
    public HoleType[] hole;
    public BordersType(){}
  }
}
