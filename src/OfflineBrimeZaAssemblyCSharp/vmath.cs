using System;
using UnityEngine;

namespace OfflineBrimeZaAssemblyCSharp
{
public class vmath
	{
	public vmath()
		{}


	public static readonly double M_PI = 3.14159265358979323846; // matches value in gcc v2 math.h
	public static readonly double M_PI_4 = 0.785398163397448309616; // 1/4 of 3.14159265358979323846

	/// <summary>
	/// The table holds 512 entries for one full turn. 128 entries are a quarter turn, and the 511
	/// mask wraps any index because 512 is a power of two.
	/// </summary>
	const int	MAX_CIRCLE_ANGLE  = 512;
	const int	HALF_MAX_CIRCLE_ANGLE = 256;
	const int	QUARTER_MAX_CIRCLE_ANGLE = 128;
	const int	MASK_MAX_CIRCLE_ANGLE = 511;
	/// <summary>
	/// This table stays all zeros until initlookup_cossin_table runs, so fastsin and fastcos return
	/// 0 before that.
	/// </summary>
	public static float[] fast_cossin_table = new float[MAX_CIRCLE_ANGLE];


	public static void setDirCue(float alphain)
		{
		alpha = alphain;
		}


	public static Vector3 outVec = new Vector3();
	public static Vector3 dirVec = new Vector3();
	public static int n;
	public static float x0;
	public static float y0;
	public static float alpha;
	public static float r;
	/// <summary>
	/// Stores the circle parameters in shared statics that pointInCirle reads, so call this first.
	/// </summary>
	public static void initPointInCircle(int nin,float rin,float x0in, float y0in,float alphain)
		{
		n = nin;
		r = rin;
		alpha = alphain;
		x0 = x0in;
		y0 = y0in;
		outVec.z = 0;
		dirVec.z = 0;
		}


	/// <summary>
	/// Angle 0 gives (x0, y0 + r) and pi/2 gives (x0 - r, y0), so the point turns counterclockwise
	/// from +y. Vector3 is a struct, so the caller gets a copy of outVec.
	/// </summary>
	public static Vector3 pointInCirle(float alphain)
		{
		float alpha;
		alpha = alphain;
		outVec.x = x0 - (float)(r * Math.Sin(alpha));
		outVec.y = y0 + (float)(r * Math.Cos(alpha));
		outVec.z = 0;
		return outVec;
		}
	/// <summary>
	/// Dirs the shot.
	/// like pointInCirle but different .... it will return vec only not  x0  y0 related
	/// </summary>
	/// <returns>The shot.</returns>
	/// <param name="alphain">Angle.</param>
	public static Vector3 dirShot(float alphain)
		{
		float alpha;
		alpha = alphain;
		// This is the same unit direction pointInCirle offsets by r: 0 gives (0,1) and pi/2 gives
		// (-1,0).
		dirVec.x = -1.0f *(float)(1.0f*Math.Sin(alpha)); // new verion of design  will lock dof of rotation so we have to uf 2 number which is x and y
		dirVec.y = (float)(1.0f*Math.Cos(alpha));
		dirVec.z = 0;
		return dirVec;
		}


	
	//0 is equal to z dimenstion
	public static int checkapointwithaline(Vector3 p1,Vector3 p2,Vector3 p3 ) 
	{

		if (float.IsNaN(p1.x) == true)
			{
			UnityPluginForWindowsPhone.myDebug.mDebug(1, " p1 Nan " + alpha);
			}
		if (float.IsNaN(p2.x) == true)
			{
			UnityPluginForWindowsPhone.myDebug.mDebug(1, " p2 Nan " + alpha);
			}

		if (float.IsNaN(p3.x) == true)
			{
			UnityPluginForWindowsPhone.myDebug.mDebug(1, " p3 Nan " + alpha);
			}




			// The sign of the 2D cross product of p2-p1 and p3-p1 is 1 when p3 is left of the line
			// p1->p2, -1 when right and 0 when on it; z is ignored. Math.Sign throws
			// ArithmeticException on NaN; the checks above only log.
			int	h = Math.Sign((p2.x-p1.x)*(p3.y-p1.y)-(p2.y-p1.y)*(p3.x-p1.x));
		return h;
	}

	// return magnitude 
	// see if slower than Unit is
	public static float magnitude(Vector3 v1,Vector3 v2)
		{
		return (float)Math.Sqrt( (v1.x-v2.x)*(v1.x-v2.x) + (v1.y-v2.y)*(v1.y-v2.y) + (v1.z-v2.z)*(v1.z-v2.z));
		}

	/// <summary>
	/// Quadrant of v1 relative to v2. Equal x counts as right and equal y counts as above.
	/// </summary>
	public static int getVecDir(Vector3 v1,Vector3 v2)
		{
		if(v1.x - v2.x < 0) // v1 is left of v2
			{
			if(v1.y - v2.y < 0) // v1 is below v2
				{
				return 1;
				}
			else
				{
				return 2;
				}
			}
		else // On the right side
			{
			if(v1.y - v2.y < 0) // v1 is below v2
				{
				return 3;
				}
			else
				{
				return 4;
				}
			}
		}

	/// <summary>
	/// Gets the point dir position destination.
	/// </summary>
	/// <returns>>The point dir position destination.</returns>
	/// <param name="v1">First v1.</param>
	/// <param name="v2">Second v2.</param>
	public static Vector3 getPointDirDes(Vector3 v1,Vector3 v2)
		{
		Vector3 out1 = new Vector3();
		// Extends the ray v1->v2 past v2 by twice its length: (0,0,0),(1,0,0) gives (3,0,0).
		out1 = new Vector3(v2.x + 2*(v2.x-v1.x),v2.y + 2*(v2.y-v1.y),v2.z + 2*(v2.z-v1.z));
		return out1;
		}

	public static Vector3 get3Dposfrom2D(Vector2 vecin)
		{
		// ScreenToWorldPoint reads z as the distance in front of the camera.
		Vector3 vectemp = new Vector3(vecin.x, vecin.y, vmath.CAMERA_DISTANCE);
		vectemp = Camera.main.ScreenToWorldPoint(vectemp);
		return vectemp;
		}

	public const float CAMERA_DISTANCE = 19.8f;

	#region table coordinate
	public const float TABLE_W = 0.5334f;
	// width of the table
	public const float TABLE_H = 1.0668f;
	// height of the table
	// diameter of the balls
	public const float D_OVER_2 = 0.03429f;


	// coordinator from phisic physic core//
	// out is based on 19.8
	public static Vector3 getTableCorFromCore(myVec vecin)
		{
		// Scales by 10 and shifts x by 1.25: core (0,-0.5,0) becomes (1.25,-5,0).
		// getCoreCorFromGame is the exact inverse.
		return new Vector3(10f * vecin.x + 1.25f, 10F * vecin.y, 10f * vecin.z);
		}

	public static myVec getCoreCorFromGame(Vector3 vecin)
		{
		return new myVec((vecin.x-1.25f) / 10f, vecin.y / 10f, vecin.z / 10f);
		}

	// check if in table area 
	public static bool checkintable(myVec vecin)
		{
		// The limits are table size minus D_OVER_2: 0.49911 = TABLE_W - D_OVER_2 and 1.03251 =
		// TABLE_H - D_OVER_2. y must also be at or below -TABLE_H/2.
		if (vecin.x <= 0.49911f && vecin.x >= -0.49911f && vecin.y <= -TABLE_H / 2.0f && vecin.y >= -1.03251f)
			return true;
		else
			return false;
		}

	// check if in game area
	// cue is gameobject
	public static bool checkingametable(Vector3 ourball, GameObject[] big)
		{
		// The scene-unit bounds are the core limits mapped: 6.2411 = 1.25 + 4.9911. Index 0 is
		// skipped, and big needs at least 16 entries.
		bool	f = true;
		// check if in bounder.
		if (ourball.x <= 6.2411f && ourball.x >= -3.7411f && ourball.y <= 10.3251f && ourball.y >= -10.3251f)
			{
			// start from 1 because only it is our ball only look for other except ours
			for (int i = 1; i < 16; i++)
				{
				// 0.685801 is about 20 * D_OVER_2, which is 2 * D_OVER_2 scaled by 10, so closer
				// centres mean the balls overlap.
				if (Math.Sqrt((ourball.x - big[i].transform.position.x) * (ourball.x - big[i].transform.position.x) + (ourball.y - big[i].transform.position.y) * (ourball.y - big[i].transform.position.y)) < 0.685801f)
					{
					f = false;
					break;
					}
				else
					{
					continue;
					}
				}
			return f;
			}
		else
			return false;
		}

	#endregion



	public static myVec vec_xyz(float x, float y, float z)
	{
			myVec v;
			v.x = x;
			v.y = y;
			v.z = z;

			return v;
	}

	public static float vec_abs(myVec v)
	{
			myVec t1 ;
			t1.x = v.x;
			t1.y = v.y;
			t1.z = v.z;

			float t = (t1.x * t1.x + t1.y * t1.y + t1.z * t1.z);
			float out1 = (float)System.Math.Sqrt(t);

			return((float)out1);
	}

	// return new vec desired
	public static myVec vec_unit(myVec v)
	{

			myVec v2 = new myVec(); 
			myVec absv = new myVec();
			absv.x = vec_abs(v);
			absv.y = vec_abs(v);
			absv.z= vec_abs(v);

			// A zero vector returns zero instead of dividing by zero.
			if (System.Math.Abs(absv.x) > 0)
			{
					v2.x = v.x / vec_abs(v);
					v2.y = v.y / vec_abs(v);
					v2.z  = v.z / vec_abs(v);
			}
			else
			{
					v2.x = 0;
					v2.y = 0;
					v2.z = 0;
			}
			return (v2);
	}

	public static myVec vec_cross(myVec v1, myVec v2)
	{
			myVec v = new myVec();
			
			v.x =  v1.y * v2.z - v2.y * v1.z;
			v.y =  v1.z * v2.x - v2.z * v1.x;
			v.z =  v1.x * v2.y - v2.x * v1.y;

			return (v);

	}

	public static myVec vec_ez()
	{
			myVec v3;
			v3 = vec_xyz(0, 0, 1);

			return (v3);
	}

	public static myVec vec_add(myVec v1, myVec v2)
	{
			myVec	v = new myVec();
			
			v.x = v1.x + v2.x;
			v.y = v1.y + v2.y;
			v.z = v1.z + v2.z;

			return(v);
	}

	// v1 * s 
	public static myVec vec_scale(myVec v1, float scale)
	{
			myVec v;
			v.x = v1.x * scale;
			v.y = v1.y * scale;
			v.z = v1.z * scale;
			return (v);
	}

	// abs square of vector
	public static float vec_abssq(myVec v)
	{
			return (v.x * v.x + v.y * v.y + v.z * v.z);
	}


	public static myVec vec_diff(myVec v1, myVec v2)
	{
			myVec	v;
			v.x = v1.x - v2.x;
			v.y = v1.y - v2.y;
			v.z = v1.z - v2.z;
			return (v);
	}

	// project of one vector to another vector 
	public static myVec vec_proj(myVec v1, myVec v2)
	{
			float s ;
			s = (v2.x) * (v2.x) + (v2.y) * (v2.y) + (v2.z) * (v2.z);
			// When v2 is zero, v1 is returned unchanged, so vec_ncomp then yields zero.
			return((s > 0) ? vec_scale(v2, vec_mul(v1, v2) / s) : v1); 

	}

	public static float  vec_mul(myVec v1, myVec v2)
	{
			return (v1.x * v2.x + v1.y * v2.y + v1.z * v2.z);
	}

	// angular rotation
	public static void rot_ax(myVec ax, myVec[] v, int nr, float phi)
		{
		// Rotates the first nr entries of v in place by phi radians about ax. nr must not exceed
		// v.Length. A zero phi or a zero axis leaves v unchanged.
		myVec	a, b, c;
		myVec d = new myVec();
		myVec e = new myVec();
		myVec f= new myVec();
		if (phi != 0 && vec_abs(ax)>0)
			{
			c = vec_unit(ax);
			// Picks the basis vector least parallel to c, so a never collapses to zero. On ties,
			// the later branch wins.
			if (Math.Abs(c.x) <= Math.Abs(c.y) && Math.Abs(c.x) <= Math.Abs(c.z))
				{
				f = vec_xyz(1, 0, 0);
				}
			if (Math.Abs(c.y) <= Math.Abs(c.z) && Math.Abs(c.y) <= Math.Abs(c.x))
				{
				f = vec_xyz(0, 1, 0);
				}
			if (Math.Abs(c.z) <= Math.Abs(c.x) && Math.Abs(c.z) <= Math.Abs(c.y))
				{
				f = vec_xyz(0, 0, 1);
				}
			
			a = vec_unit(vec_diff(f,vec_scale(c,vec_mul(f, c))));  // unit(v1 - c * (v1 * c))
			b= vec_cross(c, a);
			float s = (float)Math.Sin(phi);
			float co = (float)Math.Cos(phi);
			for (int i = 0; i < nr; i++)
				{
				// Takes the coordinates in the orthonormal frame (a, b, c), rotates them in the
				// a-b plane while keeping the c part, then maps them back.
				d.x = vec_mul(v[i],a);
				d.y = vec_mul(v[i], b);
				d.z = vec_mul(v[i], c);
				e.x = d.x * co - d.y * s;
				e.y = d.y*co + d.x * s;
				e.z = d.z;
				v[i].x = (e.x * a.x + e.y * b.x + e.z * c.x);
				v[i].y = (e.x * a.y + e.y * b.y + e.z * c.y);
				v[i].z = (e.x * a.z + e.y * b.z + e.z * c.z);
				}
			}
		}

	// normal component of v1 with respect to v2
	public static myVec vec_ncomp(myVec v1,myVec v2)
	{
			myVec	v;

			v=vec_diff(v1,vec_proj(v1,v2));

			return (v);
	}

	// distance of v from the line(1,2) in direction perpendicular to it
	public static float vec_ndist(myVec v,myVec v1,myVec v2)
	{
			float	s;

			// If v1 equals v2, the projection returns the vector itself, so the distance is 0.
			s=vec_abs(vec_ncomp(vec_diff(v,v1),vec_diff(v2,v1)));

			return (s);
	}

	// like zero
	public static myVec vec_null() 
	{
			myVec	v;

			v=vec_xyz(0,0,0);

			return(v);
	}


	// Improve speed cal for newtonian phy
	// in case sin cos
	// see article http://www.dreamincode.net/forums/topic/93829-fast-2d-vector-graphics-game-engine-in-c/page__p__725442#entry725442 
	//bit operation faster
	public  static void initlookup_cossin_table()
		{
		long i;
		for(i =0 ;i < MAX_CIRCLE_ANGLE ;i++ )
			{
			// Entry i is sin(i*pi/256): entry 128 is 1 and entry 256 is 0.
			fast_cossin_table[i] = (float)Math.Sin(i * M_PI / HALF_MAX_CIRCLE_ANGLE);
			}
		}
	public static float fastcos(float n) 
		{
		// Truncation toward zero gives a step of pi/256. cos is even, so a negative i uses -i.
		// Adding 128 turns sin into cos: n = pi gives index 384, which is -1.
		float f = (float)(n * HALF_MAX_CIRCLE_ANGLE / M_PI);
		int i = (int)f;
		if (i < 0)
			{
			return fast_cossin_table[(-i + QUARTER_MAX_CIRCLE_ANGLE) & MASK_MAX_CIRCLE_ANGLE];
			}
		else
			{
			return fast_cossin_table[(i + QUARTER_MAX_CIRCLE_ANGLE) & MASK_MAX_CIRCLE_ANGLE];
			}
		}

	public static float fastsin(float n) 
		{
		float f = (float)(n * HALF_MAX_CIRCLE_ANGLE / M_PI);
		int i = (int)f;
		if (i < 0)
			{
			// sin is odd, so a negative i maps to 512 - (|i| mod 512): n = -pi/2 gives index 384,
			// which is -1.
			return fast_cossin_table[(-(-i & MASK_MAX_CIRCLE_ANGLE) + MAX_CIRCLE_ANGLE) & MASK_MAX_CIRCLE_ANGLE];
			}
		else
			{
			return fast_cossin_table[i & MASK_MAX_CIRCLE_ANGLE];
			}
		}

	public static float fastatan(float x)
		{
		// Fits only for x in [-1, 1]. x = 1 gives pi/4 exactly.
		return (float)((M_PI_4 * x) - x * (Math.Abs(x) - 1) * (0.2447 + 0.0663 * Math.Abs(x)));
		}

	// see http://www.dreamincode.net/forums/topic/93829-fast-2d-vector-graphics-game-engine-in-c/page__p__725442#entry725442 
	public static float fastatan2(float y, float x)
		{
		// Returns radians in [-pi, pi]: (y=1, x=1) gives r = 0, so pi/4. When both are zero, the
		// else branch computes 0/0, which is NaN.
		float coeff_1 = (float)(M_PI / 4d);
		float coeff_2 = 3f * coeff_1;
		float abs_y  = Math.Abs(y);
		float angle;
		if (x > 0)
			{
			float r = (x - abs_y) / (x + abs_y);
			angle = coeff_1 - coeff_1 * r;
			}
		else
			{
			float r = (x + abs_y) / (abs_y - x);
			angle = coeff_2 - coeff_1 * r;
			}
		return y < 0 ? -angle : angle;
		}
	}

	public struct myVec
	{
			public float x;
			public float y;
			public float z;

			public myVec(float x, float y, float z)
			{
					this.x = x;
					this.y = y;
					this.z = z;
			}
	}
}
