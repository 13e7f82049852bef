/*
 * Static math helpers for a pool table: a circle-shot aiming point and direction, point-side and
 * quadrant tests, mapping between screen, game-world and a core frame, table-bound and
 * ball-overlap checks, lookup-table sine and cosine, approximate arctangents, and 3D vector
 * algebra on myVec. The circle-shot helpers share static state: initPointInCircle (or setDirCue
 * for the angle alone) must run before pointInCirle and dirShot read it. initlookup_cossin_table
 * must fill fast_cossin_table before fastsin or fastcos are called, or they read the array's
 * default zeros.
 */
using myVec = OfflineHelpAssemblyCSharp.myVec;
using System;
using UnityEngine;
namespace OfflineLowAIAssemblyCSharp
{
public class vmath
{
	private const int MAX_CIRCLE_ANGLE = 512;
		// 512 entries per circle in the look up table
	private const int HALF_MAX_CIRCLE_ANGLE = 256;
	private const int QUARTER_MAX_CIRCLE_ANGLE = 128;
	private const int MASK_MAX_CIRCLE_ANGLE = 511;
	public static readonly double M_PI = 3.14159265358979;
	public static readonly double M_PI_4 = 0.78539816339744;
	/// <summary>
	/// Entry i holds sin(i*2π/512), so each step is π/256 radians.
	/// </summary>
	public static float[]  fast_cossin_table = new float[MAX_CIRCLE_ANGLE];
	
//for parallel points in a circle shot

	public const float CAMERA_DISTANCE = 19.8f;
	public const float TABLE_W = 0.5334f;
	public const float TABLE_H = 1.0668f;
	public const float D_OVER_2 = 0.03429f;
	
	/// <summary>
	/// State shared by the circle-shot helpers: n is stored but not read here, (x0, y0) is the
	/// centre, r the radius and alpha the angle in radians.
	/// </summary>
	public static int n;
	public static float x0;
	public static float y0;
	public static float alpha;
	public static float r;
	public static Vector3 outVec = new Vector3();
	public static Vector3 dirVec = new Vector3();
	
	//set the cue is ready to shot
	public static void setDirCue(float alphain)
	{
		alpha = alphain;
	}
	public static void initPointInCircle(int nin, float rin,float x0in, float y0in, float alphain)
	{
		n = nin;
		r = rin;
		alpha = alphain;
		x0 = x0in;
		y0 = y0in;
		outVec.z = 0;
		dirVec.z = 0;
	}
	public static Vector3 pointInCirle()
	{
		float alphat = alpha;
		// The angle is measured from +y toward -x, so alpha = 0 gives (x0, y0 + r).
		outVec.x = x0 - (float)(r*Math.Sin(alphat));
		outVec.y = y0 + (float)(r*Math.Cos(alphat));
		return outVec;
	}
	
	public static Vector3 dirShot()
	{
		float alphat = alpha;
		// This is the same unit vector that offsets pointInCirle from the centre, so it points
		// from (x0, y0) toward that point.
		dirVec.x = (float) -(1.0*Math.Sin(alphat));
		dirVec.y = (float) (1.0*Math.Cos(alphat));
		return dirVec;
	}
	
	public static int checkapointwithaline(Vector3 p1, Vector3 p2, Vector3 p3)
	{
		int sign;
		// Sign of the 2D cross product of p1→p2 and p1→p3: 1 when p3 lies counterclockwise (left)
		// of the line, -1 when clockwise, 0 when collinear; z is ignored.
		sign = Math.Sign((p2.x-p1.x)*(p3.y-p1.y)-(p2.y-p1.y)*(p3.x-p1.x));
		return sign;
	}
	
	public static float magnitude(Vector3 v1, Vector3 v2)
	{
		return (float)Math.Sqrt((v1.x-v2.x)*(v1.x-v2.x)+(v1.y-v2.y)*(v1.y-v2.y)
			+(v1.z-v2.z)*(v1.z-v2.z));
	}
	
	public static int getVecDir(Vector3 v1, Vector3 v2)
	{
		// Quadrant of v2 seen from v1; a zero difference falls to the else branch. Example: v1 =
		// (0,0), v2 = (1,1) gives -1 and -1, so 1.
		if((v1.x-v2.x)<0)
		{
			if((v1.y - v2.y)<0)
			{
				return 1;  //up right
			}
			else 
				return 2 ;  //down right
		}
		else 
		{
			if((v1.y - v2.y)<0)
			{
				return 3; //up left
			}
			else 
			{
				return 4; //down left
			}
		}
		
	}
	public static Vector3 getPointDirDes(Vector3 v1, Vector3 v2)
	{
		// Extends v1→v2 past v2 by twice its length: v1 = (0,0,0), v2 = (1,0,0) gives (3,0,0).
		Vector3 v3 = new Vector3(v2.x + 2.0f*(v2.x - v1.x),v2.y+ 2.0f*(v2.y - v1.y),v2.z + 2.0f*(v2.z - v1.z));
		return v3;
	}
	public static Vector3 get3Dposfrom2D(Vector2 vecin)
	{
		// z is the depth in front of the camera that ScreenToWorldPoint uses; Camera.main needs a
		// camera tagged MainCamera.
		Vector3 vec3in = new Vector3(vecin.x, vecin.y, CAMERA_DISTANCE);
		vec3in = Camera.main.ScreenToWorldPoint(vec3in);
		return vec3in;
	}
	public static Vector3 getTableCorFromCore(myVec vecin)
	{
		// Inverse of getCoreCorFromGame: core (0.1,0,0) maps to (2.25,0,0) and back.
		return new Vector3(10.0f*vecin.x + 1.25f, 10.0f*vecin.y, 10.0f*vecin.z);
	}
	
	public static myVec getCoreCorFromGame(Vector3 vecin )
	{
		return new myVec((vecin.x - 1.25f)/10.0f,vecin.y/10.0f, vecin.z/10.0f);
	}
	
	public static bool checkintable(myVec vecin)
	{
		// x must lie within ±(TABLE_H/2 - D_OVER_2); y must lie between -TABLE_H + D_OVER_2 and
		// -TABLE_H/2.
		if(vecin.x<= (float)(TABLE_H/2.0- D_OVER_2) && vecin.x >=  (float)(0- TABLE_H/2.0+ D_OVER_2) 
		&& vecin.y <= ((float)(-TABLE_H/2.0) ) && vecin.y >= ((float)(-(double)TABLE_H + D_OVER_2)) )
			return true;
		else 
			return false;
	}
	
	public static bool checkingametable(Vector3 ourball, GameObject[]  big)
	{
		bool found = true;
		if(ourball.x <= 6.2411003f && ourball.x >= -3.7411003f && ourball.y <= 10.3251f && ourball.y >= -10.3251f)
		{
			// Indices 1 to 15 are tested and index 0 is skipped, so big needs at least 16 entries;
			// only x and y enter the distance.
			for( int i=1; i<16; i++)
			{
				if(Math.Sqrt((ourball.x - big[i].transform.position.x)*(ourball.x - big[i].transform.position.x) + 
				(ourball.y - big[i].transform.position.y)*(ourball.y - big[i].transform.position.y)) < 0.6858010292053223)
				{
					found = false;
					break;
				}
			}
			return found;
		}
		else 
		{
			return false;
		}
	}
	
	public static void initlookup_cossin_table()
	{
		for(long i = 0; i< MAX_CIRCLE_ANGLE; i++)
			fast_cossin_table[i] = (float)Math.Sin(i*M_PI/HALF_MAX_CIRCLE_ANGLE);		
	}
	public static float fastcos(float n)
	{
		// Converts radians to table steps (256/π per radian); the int cast truncates toward zero.
		// Cosine reads sine shifted by 128 steps (π/2), and negative steps are mirrored because
		// cosine is even. Example: n = π/2 gives index 256, sin(π) = 0.
		float f = (float)(n*HALF_MAX_CIRCLE_ANGLE/M_PI);
		int i = (int)f;
		if(i<0)
		{
			return (fast_cossin_table[(-i + QUARTER_MAX_CIRCLE_ANGLE) &MASK_MAX_CIRCLE_ANGLE]);
		}
		else 
			return (fast_cossin_table[(i + QUARTER_MAX_CIRCLE_ANGLE) &MASK_MAX_CIRCLE_ANGLE]);
	}
	public static float fastsin(float n)
	{
		float f = (float)(n*HALF_MAX_CIRCLE_ANGLE/M_PI);
		int i = (int)f;
		if(i<0)
		{
			// Sine is odd, so the index for -i wraps backward from 512. Example: i = -128 gives
			// 384, sin(3π/2) = -1.
			return (fast_cossin_table[((-(-i&MASK_MAX_CIRCLE_ANGLE)) + MAX_CIRCLE_ANGLE) &MASK_MAX_CIRCLE_ANGLE]);
		}
		else 
			return (fast_cossin_table[(i)&MASK_MAX_CIRCLE_ANGLE]);
	}
	public static float fastatan(float x)
	{
		// Polynomial fit meant for x in [-1, 1]; it is exact at 0 and ±1, e.g. x = 1 gives π/4.
		return (float)(M_PI_4*x - x*(Math.Abs(x) - 1)*(0.2447 +0.0663*Math.Abs(x)));
	}
	public static float fastatan2(float y, float x)
	{
		float th1 = (float)(M_PI/4);
		float th2 = 3*th1;
		float abs_y = Math.Abs(y);
		float angle;
		// Piecewise-linear in r: for x > 0, r = 1 on the +x axis gives 0 and r = 0 on the diagonal
		// gives π/4. In the else branch x = 0, y = 1 gives r = 1 and π/2.
		if(x >0)
		{
			float r= (x-abs_y)/(x+abs_y); //r between -1 and 1
			angle = th1 -th1*r;
		}
		else  
		{
			float r = (x+abs_y)/(abs_y-x); //r between -1 and 1
			angle = th2 -th1*r;
		}
		// The sign comes from y, so results span [-π, π].
		return (y<0)?-angle:angle ;
	}
	//vector operation
	public static myVec vec_xyz(float x,float y, float z){
		myVec v = new myVec();
		v.x = x; v.y = y; v.z = z;
		return v;
	}
	public static float vec_abs( myVec v )
	{
	return (float)Math.Sqrt( v.x*v.x + v.y*v.y + v.z*v.z );
	}
	public static myVec vec_unit( myVec v )
	{
		myVec vt = new myVec();
		float abs = vec_abs( v );
	
		// A zero vector yields the zero vector instead of dividing by zero.
		if (Math.Abs(abs) > 0.0) { vt.x = v.x/abs; vt.y = v.y/abs; vt.z = v.z/abs; } 
		else { vt.x = 0.0f; vt.y = 0.0f; vt.z = 0.0f; }
	
		return vt;
	}

	public static myVec vec_cross(myVec v1, myVec v2)
	{
		myVec vt = new myVec();
		vt.x = v1.y*v2.z - v2.y*v1.z;
		vt.y = v1.z*v2.x - v2.z*v1.x;
		vt.z = v1.x*v2.y - v2.x*v1.y;
		return vt;
	}

	public static myVec vec_ez()
	{
		return vec_xyz( 0.0f,0.0f,1.0f );
	}
	public static myVec vec_add(myVec v1, myVec v2)
	{
		myVec vt = new myVec();
		vt.x = v1.x + v2.x;
		vt.y = v1.y + v2.y;
		vt.z = v1.z + v2.z;
		return vt;
	}
	public static myVec vec_scale(myVec v1, float scale)
	{
		myVec vt = new myVec();
		vt.x = v1.x*scale;
		vt.y = v1.y*scale;
		vt.z = v1.z*scale;
		return vt;
	}
	public static float vec_abssq(myVec v)
	{
		return v.x*v.x + v.y*v.y + v.z*v.z;
	}
	public static myVec vec_diff(myVec v1, myVec v2) 
	{
		myVec vt = new myVec();
		vt.x = v1.x - v2.x;
		vt.y = v1.y - v2.y;
		vt.z = v1.z - v2.z;
		return vt;
	}
	public static myVec vec_proj(myVec v1, myVec v2) 
	{
		float abs2 = v2.x*v2.x + v2.y*v2.y + v2.z*v2.z ;
		// With a zero v2 there is no direction, so v1 is returned unchanged.
		if(  abs2 > 0.0)
		return vec_scale( v2, vec_mul( v1,v2 )/(abs2));
		else
			return v1;
	}
	public static float vec_mul(myVec v1,myVec v2)
	{
		return v1.x*v2.x + v1.y*v2.y + v1.z*v2.z ;
	}
	public static void rot_ax(myVec ax, myVec[] v, int nr, float phi  )
	{
		myVec u = new myVec();
		myVec u1,u2 ;
		myVec c = new myVec();
	
		// A zero angle or zero axis leaves v untouched; otherwise the first nr entries are rotated
		// in place.
		if( phi != 0.0 && vec_abs(ax) > 0.0 )
		{
	
		// Make unit vector pointing along the axis
		
			c = vec_unit( ax );
		
		// Construct orthonormal base
		
			if( System.Math.Abs(c.x) <= System.Math.Abs(c.y) && System.Math.Abs(c.x) <= System.Math.Abs(c.z) ) u = vec_xyz( 1.0f, 0.0f, 0.0f);
			// Picks the axis where c has its smallest component (later tests win ties), so u is
			// far from parallel to c; subtracting its part along c and normalising gives u1 ⊥ c,
			// and u2 = c × u1 completes a right-handed base.
			if( System.Math.Abs(c.y) <= System.Math.Abs(c.z) && System.Math.Abs(c.y) <= System.Math.Abs(c.x) ) u = vec_xyz( 0.0f, 1.0f, 0.0f);
			if( System.Math.Abs(c.z) <= System.Math.Abs(c.x) && System.Math.Abs(c.z) <= System.Math.Abs(c.y) ) u = vec_xyz( 0.0f, 0.0f, 1.0f);
		
			u1 = vec_unit( vec_diff( u, vec_scale( c, vec_mul( u, c )) )) ;
			u2 = vec_cross( c, u1 );
		
		// Perform rotation by angle phi about axis c
		
			float sp = (float) Math.Sin( phi );
			float cp = (float) Math.Cos( phi );
		
			for(int i = 0; i < nr; i++ ) 
			{
		// Project i-th vector into the base
				u.x = vec_mul( v[i], u1 );
				u.y = vec_mul( v[i], u2 );
				u.z = vec_mul( v[i], c );
		
				// A fresh w keeps u.x intact while w.y is still computed from it.
				myVec w = new myVec();
				w.x = u.x*cp - u.y*sp;
				w.y = u.y*cp + u.x*sp;
				w.z = u.z;
	
		// Store rotated vector in u
				u.x = w.x;
				u.y = w.y;
				u.z = w.z;
		
		// Re-construct vector
				v[i].x = u.x*u1.x + u.y*u2.x + u.z*c.x;
				v[i].y = u.x*u1.y + u.y*u2.y + u.z*c.y;
				v[i].z = u.x*u1.z + u.y*u2.z + u.z*c.z;
			}
		}
	}
	public static myVec vec_ncomp(myVec v1,myVec v2)
	{
		return vec_diff( v1, vec_proj( v1,v2 ) );
	}
	
	public static float vec_ndist(myVec v,myVec v1, myVec v2)
	{
		// Distance from point v to the infinite line through v1 and v2; if v1 equals v2, vec_proj
		// returns its input, so the result is 0.
		return vec_abs( vec_ncomp( vec_diff( v,v1 ), vec_diff(v2,v1) ) );
	}
	public static myVec vec_null()
	{
		return vec_xyz(0.0F,0.0F,0.0F);
	}
}
}
