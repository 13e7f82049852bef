/*
 * Math helpers for the game: a mutable 3D vector class (myVec) with static vector algebra,
 * conversions between physics "core" coordinates and Unity table coordinates, table-bounds and
 * ball-overlap checks, and sine, cosine and arctangent approximations. Cue placement uses shared
 * static state. initPointInCircle or setDirCue stores the center, radius and angle, and
 * pointInCirle and dirShot read them afterwards. fastcos and fastsin read fast_cossin_table, so
 * initlookup_cossin_table must run first; until then every lookup returns 0. Most vec_ functions
 * return a new myVec, but rot_ax rewrites its input vectors in place.
 */
using System;
using UnityEngine;

namespace OfflineHelpAssemblyCSharp {
  public class myVec {
    public float x;
    public float y;
    public float z;

    public myVec ()
    {
    }
    
    public myVec(float x, float y, float z)
    {
      this.x=x;
      this.y=y;
      this.z=z;
    }
  }
  
  public class vmath
  {
    /// <summary>
    /// A full turn is split into 512 table steps. Because 512 is a power of two, masking with 511
    /// wraps any index into 0..511.
    /// </summary>
    private const int MAX_CIRCLE_ANGLE=512;
    private const int HALF_MAX_CIRCLE_ANGLE=256;
    private const int QUARTER_MAX_CIRCLE_ANGLE=128;
    private const int MASK_MAX_CIRCLE_ANGLE=511;
    
    public static readonly double M_PI = 3.14159265358979;
    public static readonly double M_PI_4 = 0.78539816339744;
    
    public const Single CAMERA_DISTANCE=19.8f;
    public const Single TABLE_W=0.5334f;
    public const Single TABLE_H=1.0668f;
    public const Single D_OVER_2=0.03429f;
    
    /// <summary>
    /// Entry i holds sin(i·2π/512). Cosine reuses the same table by shifting the index a quarter
    /// turn, which is 128 entries.
    /// </summary>
    public static float[] fast_cossin_table=new float[MAX_CIRCLE_ANGLE];    
    public static int n;
    public static float x0;
    public static float y0;
    public static float alpha;
    public static float r;
    /// <summary>
    /// Vector3 is a struct, so callers get copies of these shared vectors. initPointInCircle sets
    /// their z to 0.
    /// </summary>
    public static Vector3 outVec = new Vector3 ();
    public static Vector3 dirVec = new Vector3 ();
    
    
    public vmath()
    {
    }
    
    public static void setDirCue(float alphain)
    {
       alpha=alphain;
    }
    
    public static void initPointInCircle(int nin, float rin, float x0in, float y0in, float alphain)
    {
      n=nin;
      r=rin;
      alpha=alphain;
      x0=x0in;
      y0=y0in;
      outVec.z=0.0f;
      dirVec.z=0.0f;
    }
    
    /// <summary>
    /// Gives the point at distance r from (x0, y0) in direction alpha, measured from +y toward -x.
    /// For example, alpha=0 gives (x0, y0+r) and alpha=π/2 gives (x0-r, y0).
    /// </summary>
    public static Vector3 pointInCirle()
    {
      float a=alpha;
      outVec.x=x0-(float)(r*System.Math.Sin(a));
      outVec.y=y0+(float)(r*System.Math.Cos(a));
      return outVec;
    }
    
    /// <summary>
    /// Unit vector for the same angle as pointInCirle, with no radius or offset; alpha=0 gives
    /// (0,1,0).
    /// </summary>
    public static Vector3 dirShot()
    {
      float a=alpha;
      dirVec.x= -(float)(1.0*System.Math.Sin(a));
      dirVec.y= (float)(1.0*System.Math.Cos(a));
      return dirVec;
    }
    
    /// <summary>
    /// Sign of the 2D cross product of p1→p2 and p1→p3. It is 1 when p3 lies to the left
    /// (counterclockwise), -1 to the right and 0 on the line; z is ignored.
    /// </summary>
    public static int checkapointwithaline(Vector3 p1, Vector3 p2, Vector3 p3)
    {
      int big=(int)System.Math.Sign((p2.x-p1.x)*(p3.y-p1.y)-(p2.y-p1.y)*(p3.x-p1.x));

      return big;
    }
    
    public static float magnitude(Vector3 v1, Vector3 v2)
    {
      return (float)System.Math.Sqrt((v1.x-v2.x)*(v1.x-v2.x)+(v1.y-v2.y)*(v1.y-v2.y)+(v1.z-v2.z)*(v1.z-v2.z));
    }
    
    public static int getVecDir(Vector3 v1, Vector3 v2)
    {
      // Quadrant code of v1 relative to v2: 1 is left and below, 2 is left and not below, 3 is not
      // left and below, 4 is everything else. Equal coordinates take the "not" branches.
      if(v1.x-v2.x<0.0f)
      {
        if(v1.y-v2.y<0.0f)
          return 1;
        else
          return 2;
      }
      else
      {
        if(v1.y-v2.y<0.0f)
          return 3;
        else
          return 4;
      }
    }
    
    public static Vector3 getPointDirDes(Vector3 v1, Vector3 v2)
    {
      // Extends the line v1→v2 past v2 by twice its length; v1=(0,0,0) and v2=(1,0,0) give
      // (3,0,0).
      Vector3 destination=new Vector3(v2.x+2.0f*(v2.x-v1.x),
                                      v2.y+2.0f*(v2.y-v1.y),
                                      v2.z+2.0f*(v2.z-v1.z));
      return destination;
    }
    
    public static Vector3 get3Dposfrom2D(Vector2 vecin)
    {
      // Uses CAMERA_DISTANCE as the depth in front of Camera.main, so the screen point lands on
      // the plane that far from the camera.
      Vector3 vecfortable= new Vector3(vecin.x,vecin.y,CAMERA_DISTANCE);
      vecfortable=Camera.main.ScreenToWorldPoint(vecfortable);
      
      return vecfortable;
    }
    
    public static Vector3 getTableCorFromCore(myVec vecin)
    {
      // Scales by 10 and shifts x by 1.25, so core (0.1,-0.5,0) becomes (2.25,-5,0).
      // getCoreCorFromGame undoes this.
      return (new Vector3(10.0f*vecin.x+1.25f, 10.0f*vecin.y, 10.0f*vecin.z));
    }
    
    public static myVec getCoreCorFromGame(Vector3 vecin)
    {
      return (new myVec((float)(vecin.x-1.25)/10.0f, (float)vecin.y/10.0f, (float)vecin.z/10.0f));
    }
    
    //consideramos que la esfera es un punto
    //consideramos la mesa con un borde interno de D/2 (para la esfera)
    public static bool checkintable(myVec vecin)
    {
      // These are the TABLE_W, TABLE_H and D_OVER_2 values written out: |x| ≤ 0.49911 and -1.03251
      // ≤ y ≤ -0.5334.
      if(vecin.x<=(0.5334f-0.03429f) && vecin.x>=-(0.5334f-0.03429f) && vecin.y<=-0.5334f && vecin.y>=(-1.0668f+0.03429f))
        return true;
      else
        return false;
    }
    
    public static bool checkingametable(Vector3 ourball, GameObject[] big)
    {
      bool isgood=true;
      
      // Checks only x and y. A point outside the box is rejected without looking at any other
      // ball.
      if(ourball.x<=6.2411003f && ourball.x>=-3.7411003f && ourball.y<=10.3251f && ourball.y>=-10.3251f)
      {
        // big needs at least 16 entries. Index 0 is skipped, and any of entries 1–15 closer than
        // the threshold in the xy plane makes the spot invalid.
        for(int i=1;i<16;i++)
        {  
          if(System.Math.Sqrt((ourball.x-big[i].transform.position.x)*(ourball.x-big[i].transform.position.x)
                              +(ourball.y-big[i].transform.position.y)*(ourball.y-big[i].transform.position.y))<0.6858010292053223)
          {
            isgood=false;
            break;
          }
        }
        return isgood;
      }
      else
        return false;
    }

    public static void initlookup_cossin_table()
    {
      for (long i=0;i<MAX_CIRCLE_ANGLE;i++){
				fast_cossin_table[i]=(float)System.Math.Sin(i*M_PI/HALF_MAX_CIRCLE_ANGLE);
				Console.Write(" "+i+" "+fast_cossin_table[i]+"      ");
			}
    }


    public static float fastcos(float n)
    {
      // Converts radians to table steps, 256 per π. The cast truncates toward zero.
      float f=(float)(n * HALF_MAX_CIRCLE_ANGLE/M_PI);
      int i= (int) f;

      if (i<0) {
				// Cosine is even, so a negative index is mirrored before the quarter-turn offset
				// is added. For example, n=π/2 gives i=128, index 256, and sin(π)=0.
				return fast_cossin_table[((-i)+QUARTER_MAX_CIRCLE_ANGLE) & MASK_MAX_CIRCLE_ANGLE];
			}
      else
      {
        return fast_cossin_table[(i+QUARTER_MAX_CIRCLE_ANGLE) & MASK_MAX_CIRCLE_ANGLE];
      }
    }

    public static float fastsin(float n)
    {
      float f=(float)(n * HALF_MAX_CIRCLE_ANGLE/M_PI);
      int i= (int) f;
      Console.WriteLine(-(-i & MASK_MAX_CIRCLE_ANGLE) + MAX_CIRCLE_ANGLE);
      if (i<0) {
        // For a negative i, -i is wrapped into 0..511 and subtracted from 512, which gives the
        // matching positive index: i=-10 maps to 502.
        return fast_cossin_table[(-(-i & MASK_MAX_CIRCLE_ANGLE) + MAX_CIRCLE_ANGLE) & MASK_MAX_CIRCLE_ANGLE];
      }
			else {
        return fast_cossin_table[i & MASK_MAX_CIRCLE_ANGLE];
      }
    }
    
    public static float fastatan(float x)
    {
      // Returns 0 at x=0. At x=1 the correction term vanishes and the result is exactly M_PI_4.
      float a=(float)(M_PI_4*x-x*(System.Math.Abs(x)-1)*(0.2447+0.0663*System.Math.Abs(x)));
      return a;
    }
	
	  public static float fastatan2(float y, float x)
	  {
      float a=(float)(M_PI/4.0);
      float b=(float)(3.0*a);
      
      float abs_y=System.Math.Abs(y);
      float angle;
      // Works on |y| and puts the sign back at the end. For x>0, rphase goes from 1 at y=0 toward
      // -1, so the angle goes from 0 toward π/2; x=y=1 gives π/4.
      if (x>0.0f)
      {
        float rphase=(float)((x-abs_y)/(x+abs_y));
        angle=a-a*rphase;
      }
      else
      {
        // For x ≤ 0 the same mapping is centered on 3π/4. x=0, y=1 gives π/2, and x=-1, y=0 gives
        // π. With x=y=0 the division is 0/0 and the result is NaN.
        float rphase=(float)((x+abs_y)/(abs_y-x));
        angle=b-a*rphase;
      }
      if (y<0)
        return(-angle);
      else
        return(angle);
	  }


    public static myVec vec_xyz(float x, float y, float z)
    {
         myVec p=new myVec ();
         p.x=x;
         p.y=y;
         p.z=z;
         return p;
    }
    

    public static float vec_abs(myVec v) 
    {
       return (float)System.Math.Sqrt( v.x*v.x + v.y*v.y + v.z*v.z);
    }


    public static myVec vec_unit(myVec v) 
    {
       myVec u=new myVec ();
       float l = vec_abs(v);
       // A zero-length vector returns the zero vector instead of dividing by zero.
       if(System.Math.Abs(l) > 0.0f)
       {
          u.x= v.x/l;
          u.y= v.y/l;
          u.z= v.z/l;
        }
        else
        {
           u.x = 0;
           u.y = 0;
           u.z = 0;
        }
       return u;
    }
    
    public static myVec vec_cross(myVec v1, myVec v2) 
    {
       myVec v=new myVec ();
       v.x = v1.y*v2.z - v2.y*v1.z;
       v.y = v1.z*v2.x - v2.z*v1.x;
       v.z = v1.x*v2.y - v2.x*v1.y;
       return v;
    }
    

    public static myVec vec_ez() { return vec_xyz(0,0,1); }
    
    public static myVec vec_add(myVec v1, myVec v2) 
    {
       myVec v=new myVec ();
       v.x = v1.x + v2.x;
       v.y = v1.y + v2.y;
       v.z = v1.z + v2.z;
       return v;
    }
    
    public static myVec vec_scale(myVec v1, float scale)
    {
       myVec v=new myVec ();
       v.x = v1.x*scale;
       v.y = v1.y*scale;
       v.z = v1.z*scale;
       return v;
    }
    
    
    public static float vec_abssq(myVec v) 
    {return v.x*v.x + v.y*v.y + v.z*v.z;}
    
    
    public static myVec vec_diff(myVec v1, myVec v2) 
    {
       myVec v=new myVec ();
       v.x = v1.x - v2.x;
       v.y = v1.y - v2.y;
       v.z = v1.z - v2.z;
       return v;
    }
    
    
    public static myVec vec_proj(myVec v1, myVec v2) 
    {
       // Projects v1 onto v2 using dot(v1,v2)/|v2|². If v2 is zero, it returns v1 itself, the same
       // object.
       float m = v2.x*v2.x + v2.y*v2.y + v2.z*v2.z;
       if (m > 0)
          return vec_scale(v2, vec_mul(v1,v2)/m);    
       else
          return v1;
    }
    
    
    public static float vec_mul(myVec v1, myVec v2) 
    {return v1.x*v2.x + v1.y*v2.y + v1.z*v2.z;}
    
    
    public static void rot_ax(myVec ax, myVec[] v, int nr, float phi) 
    {
       myVec u, w, c;
       myVec r= new myVec();
       myVec q=new myVec ();
       myVec p=new myVec ();
       
       // Rotates the first nr vectors of v about ax by phi radians, in place. A zero angle or a
       // zero-length axis leaves them unchanged.
       if(phi != 0 && vec_abs(ax) > 0)
       {
          
          c = vec_unit(ax);
          // Chooses p as the coordinate axis on which c is smallest, so p is far from parallel to
          // c. On a tie the later test wins.
          if (System.Math.Abs(c.x) <= System.Math.Abs(c.y) && 
              System.Math.Abs(c.x) <= System.Math.Abs(c.z))
             p = vec_xyz(1, 0, 0);
          if (System.Math.Abs(c.y) <= System.Math.Abs(c.z) && 
              System.Math.Abs(c.y) <= System.Math.Abs(c.x))
             p = vec_xyz(0, 1, 0);
          if (System.Math.Abs(c.z) <= System.Math.Abs(c.x) && 
              System.Math.Abs(c.z) <= System.Math.Abs(c.y))
             p = vec_xyz(0, 0, 1);
          // u is p with its part along c removed, then normalized. Together with w = c×u this
          // gives the orthonormal basis (u, w, c).
          u = vec_unit(vec_diff(p, vec_scale(c, vec_mul(p,c))));
          w = vec_cross(c, u);
          
          float sp = (float)System.Math.Sin(phi); 
          float cp = (float)System.Math.Cos(phi);

          for(int k=0; k<nr; k++) 
          {
             // Each vector is written in (u,w,c), turned by phi in the u–w plane with its c part
             // kept, and mapped back to world axes.
             r.x = vec_mul(v[k], u);
             r.y = vec_mul(v[k], w);
             r.z = vec_mul(v[k], c);

             q.x = r.x*cp - r.y*sp;
             q.y = r.y*cp + r.x*sp;
             q.z = r.z;

             v[k].x = q.x*u.x + q.y*w.x + q.z*c.x;
             v[k].y = q.x*u.y + q.y*w.y + q.z*c.y;
             v[k].z = q.x*u.z + q.y*w.z + q.z*c.z;
           }    
        }    
    }
    
    
    public static myVec vec_ncomp(myVec v1, myVec v2)
    {return vec_diff(v1, vec_proj(v1, v2));}
    
    /// <summary>
    /// Distance from point v to the line through v1 and v2.
    /// </summary>
    public static float vec_ndist(myVec v, myVec v1, myVec v2) 
    {return vec_abs(vec_ncomp(vec_diff(v, v1), vec_diff(v2,v1)));}
    
    public static myVec vec_null() { return vec_xyz(0, 0, 0); }
    
     
  }


}
