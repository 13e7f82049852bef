/*
 * Static geometry helpers: an aim point and unit direction on a circle set through shared static
 * fields, and conversions between core coordinates in myVec and scene coordinates. It also holds
 * bound and clearance checks, table-driven sine and cosine, approximate arctangents and 3D vector
 * algebra on myVec. initPointInCircle, or setDirCue for the angle alone, must run before
 * pointInCirle and dirShot. initlookup_cossin_table must run before fastcos and fastsin, because
 * until then the table holds zeros.
 */
using myVec = OfflineHelpAssemblyCSharp.myVec;
using UnityEngine;
using System;

namespace OfflineAssemblyCSharp
{
	public class vmath
	{

		public static readonly double M_PI = 3.14159265358979;
		public static readonly double M_PI_4 = 0.78539816339744;
		
		/// <summary>
		/// 512 steps make a full turn, so angle n maps to index n·256/π. Since 512 is a power of
		/// two, masking with 511 wraps any index into range.
		/// </summary>
		private const int MAX_CIRCLE_ANGLE = 512;
		private const int HALF_MAX_CIRCLE_ANGLE = 256;
		private const int QUARTER_MAX_CIRCLE_ANGLE = 128;
		private const int MASK_MAX_CIRCLE_ANGLE = 511;
		static public float[] fast_cossin_table = new float[MAX_CIRCLE_ANGLE];

		public static int n;
		public static float x0;
		public static float y0;
		public static float alpha;
		public static float r;
		
		public const float CAMERA_DISTANCE = 19.8f;
		/// <summary>
		/// These are in core units. Scene coordinates are ten times larger and shifted by 1.25 on
		/// x.
		/// </summary>
		public const float TABLE_W	= 0.53340f;
		public const float TABLE_H	= 1.06680f;
		public const float D_OVER_2 = 0.03429f;
		
		public static Vector3 outVec = new Vector3();
		public static Vector3 dirVec = new Vector3();
		
		public static void setDirCue(float alphain)
		{
			alpha = alphain; 
		}
		
		public static void initPointInCircle(int nin, float rin, float x0in, float y0in, float alphain)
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
		/// Gives the point at distance r from (x0, y0) along (−sin α, cos α). α = 0 gives (x0, y0 +
		/// r), and α = π/2 gives (x0 − r, y0). dirShot returns that same unit direction.
		/// </summary>
		public static Vector3 pointInCirle()
		{	
			double a = alpha;
			outVec.x = x0 - (float) (r * Math.Sin(a));
			outVec.y = y0 + (float) (r * Math.Cos(a));
			
			return outVec;
			
		}
		
		public static Vector3 dirShot()
		{
			double a = alpha;
			dirVec.x = - (float) (1* Math.Sin(a));
			dirVec.y = (float) (1*Math.Cos(a));
			return dirVec;
		}
		
		
		/// <summary>
		/// Returns the sign of the 2D cross product: 1 when p3 is counterclockwise of p1→p2, −1
		/// when clockwise, and 0 on the line. For example p1 = (0,0), p2 = (1,0) and p3 = (0,1)
		/// give 1.
		/// </summary>
		public static int checkapointwithaline(Vector3 p1, Vector3 p2, Vector3 p3)
		{
			int side = Math.Sign((p2.x - p1.x) * (p3.y - p1.y) - (p2.y - p1.y) * (p3.x - p1.x));
			return side;
		}
		
		public static float magnitude(Vector3 v1, Vector3 v2)
		{
			return  (float)Math.Sqrt((v1.x - v2.x) *(v1.x - v2.x) + 
				                    (v1.y - v2.y) *(v1.y - v2.y) +
				                    (v1.z - v2.z)*(v1.z - v2.z)); 
		}
		
		/// <summary>
		/// Quadrant of v2 around v1: 1 is right and above, 2 is right and not above, 3 is not right
		/// and above, and 4 is otherwise. Equal coordinates count as not right or not above.
		/// </summary>
		public static int getVecDir(Vector3 v1, Vector3 v2)
		{
			if((v1.x - v2.x) < 0)
			{
				if((v1.y - v2.y) < 0)
				{
					return 1;
				}
				else
				{
					return 2;
				}
			}
			
			if((v1.y - v2.y) < 0)
			{
				return 3;
			}
			else
			{
				return 4;
			}
		}
		
		/// <summary>
		/// Extends v1→v2 past v2 by twice its length, so (0,0,0) and (1,0,0) give (3,0,0).
		/// </summary>
		public static Vector3 getPointDirDes(Vector3 v1, Vector3 v2)
		{
			Vector3 result = new Vector3((v2.x + 2 * (v2.x - v1.x)), (v2.y + 2 * (v2.y - v1.y)), (v2.z + 2 * (v2.z - v1.z)));
			return result;
		}
		
		public static Vector3 get3Dposfrom2D(Vector2 vecin)
		{
			Vector3 result = new Vector3(vecin.x, vecin.y, CAMERA_DISTANCE);
			result = Camera.main.ScreenToWorldPoint(result);
			return result;
		}
		
		/// <summary>
		/// Inverse of getCoreCorFromGame: core x = 0.1 becomes scene x = 2.25.
		/// </summary>
		public static Vector3 getTableCorFromCore(myVec vecin)
		{
			return new Vector3(10*vecin.x + 1.25f, 10*vecin.y, 10*vecin.z);
		}

		
		public static myVec getCoreCorFromGame(Vector3 vecin)
		{
			return new myVec((vecin.x - 1.25f)/10, vecin.y/10, vecin.z/10);
		}
		
		public static bool checkintable(myVec vecin)
		{
			// x must lie within ±0.49911 and y between −1.03251 and −0.5334, so only negative y
			// values pass.
			if(vecin.x <= TABLE_W - D_OVER_2 && vecin.x >= -(TABLE_W - D_OVER_2) &&
				vecin.y <=  - TABLE_H/2 && vecin.y >= -(TABLE_H - D_OVER_2))
			{
				return true;
			}
			
			return false;
		}
		
		public static bool checkingametable(Vector3 ourball, GameObject[] big)
		{
			bool result = true;
			// Scene bounds are x in 1.25 ± 4.9911 and y in ±10.3251. Inside them, the spot fails
			// if any of big[1] to big[15] lies closer than 0.6858 in x and y. big therefore needs
			// 16 entries, and big[0] is never checked.
			if(ourball.x <= 1.25f + 10*(TABLE_W - D_OVER_2) && ourball.x >= 1.25f - 10*(TABLE_W - D_OVER_2) &&
				ourball.y <= 10*(TABLE_H - D_OVER_2) && ourball.y >= -10*(TABLE_H - D_OVER_2))
			{
				
				for(int i = 1;i < 16;i++)
				{
					double khoangcach = Math.Sqrt((ourball.x - big[i].transform.position.x)*(ourball.x - big[i].transform.position.x)
					                  +(ourball.y - big[i].transform.position.y)*(ourball.y - big[i].transform.position.y));
					
					if(khoangcach < D_OVER_2 * 2 *10)
					{
						result =  false; //doi thu ngan can
						break;
					}
					
				}
				
				return result;
				
			}
			
			return false;
		}
		
		public static void initlookup_cossin_table()
		{
			for(long i = 0;i < MAX_CIRCLE_ANGLE;i++)
			{
				fast_cossin_table[i] = (float)Math.Sin(i*M_PI/HALF_MAX_CIRCLE_ANGLE);
			}
		}
		
		public static float fastcos(float n)
		{
			// Truncation toward zero gives a resolution of π/256. The quarter-turn offset reads
			// cos x as sin(x + π/2), and negative angles use −i because cos is even. For example n
			// = π/2 gives index 256, which is sin π = 0.
			float f = (float)(n * HALF_MAX_CIRCLE_ANGLE / M_PI);
			int i = (int)f;
			if(i < 0)
			{
				
				return fast_cossin_table[(-i+QUARTER_MAX_CIRCLE_ANGLE) & MASK_MAX_CIRCLE_ANGLE];
			}
			
			return fast_cossin_table[(i+QUARTER_MAX_CIRCLE_ANGLE) & MASK_MAX_CIRCLE_ANGLE];
		}
		
		public static float fastsin(float n)
		{
			float f = (float)(n * HALF_MAX_CIRCLE_ANGLE / M_PI);
			int i = (int) f;
			if(i < 0)
			{
				// For negative angles this reads sin(2π − |x|). For example n = −π/2 gives index
				// 512 − 128 = 384, which is −1.
				return fast_cossin_table[(- (-i & MASK_MAX_CIRCLE_ANGLE) + MAX_CIRCLE_ANGLE) & MASK_MAX_CIRCLE_ANGLE];
			}
			
			return fast_cossin_table[i & MASK_MAX_CIRCLE_ANGLE];
		}	
		
		public static float fastatan(float x)
		{
			// Exact at 0 and at ±1 (π/4 at x = 1), because the second term vanishes where |x| = 1.
			return (float) (M_PI_4*x - x*((float)Math.Abs(x) - 1)*(0.2447 + 0.0663*Math.Abs(x)));
		}
		
		public static float fastatan2(float y, float x)
		{
			float M_PI_4_F = (float) (M_PI/4.0);
			float M_3PI_4_F = 3 * M_PI_4_F;
			
			float abs_y;
			
			abs_y = Math.Abs(y);
			
			
			
			float angle;
			// The result is linear in r: y = 0 with x > 0 gives 0, x = y gives π/4, x = 0 gives
			// π/2, and y = 0 with x < 0 gives π. x = y = 0 computes 0/0 and returns NaN.
			if( x > 0) 
			{ 
				float r = (x - abs_y) / (x + abs_y);
				angle = M_PI_4_F - M_PI_4_F * r;
			} 
			else
			{
				float r = (x + abs_y) / (abs_y - x);
				angle = M_3PI_4_F - M_PI_4_F * r;
			}
			
			return (y < 0) ? -angle:angle;
		}

		public static myVec vec_xyz(float x, float y, float z)
		{
			myVec v = new myVec { x = x, y = y, z = z};
			
			return v;
		}
		
		public static float vec_abs(myVec v)
		{
			return (float)Math.Sqrt(v.x*v.x + v.y*v.y + v.z*v.z);
		}
		
		public static myVec vec_unit(myVec v)
		{
			myVec u = new myVec(); 
			float vabs;
			
			vabs = vec_abs(v);
			
			// A zero vector yields the zero vector instead of dividing by zero.
			if(Math.Abs(vabs) > 0.0)
			{
				u.x = v.x/vabs;
				u.y = v.y/vabs;
				u.z = v.z/vabs;
			}
			else
			{
				u.x = 0.0f;
				u.y = 0.0f;
				u.z = 0.0f;
			}
			
			return u;
		}
		
		public static myVec vec_cross(myVec v1, myVec v2)
		{
			myVec vout = new myVec 
			{ 
				x = v1.y*v2.z - v2.y*v1.z,
				y = v1.z*v2.x - v2.z*v1.x,
				z = v1.x*v2.y - v2.x*v1.y
			};
			
			return vout;
		}
		
		public static myVec vec_ez()
		{
			return vec_xyz(0.0f, 0.0f, 1.0f);
		}
		
		public static myVec vec_add(myVec v1, myVec v2)
		{
			myVec vout = new myVec { x = v1.x + v2.x, y = v1.y + v2.y, z = v1.z + v2.z }; 
			return vout;
		}
		
		public static myVec vec_scale(myVec v1, float scale)
		{
			myVec vout = new myVec { x = v1.x*scale, y = v1.y*scale, z = v1.z*scale };
			return vout;
		}
		
		public static float vec_abssq(myVec v)
		{
			return v.x*v.x + v.y*v.y + v.z*v.z;
		}
		
		public static myVec vec_diff(myVec v1, myVec v2)
		{
			myVec v = new myVec { x = v1.x - v2.x, y = v1.y - v2.y, z = v1.z - v2.z };
			return v;
		}
		
		public static myVec vec_proj(myVec v1, myVec v2)
		{
			float absfrom2sq = v2.x * v2.x + v2.y * v2.y + v2.z * v2.z;
			// A zero v2 returns v1 unchanged.
			if(absfrom2sq > 0)
			{			
				return vec_scale(v2, vec_mul(v1,v2)/absfrom2sq); 
			}
			
			return v1;
		}
		
		public static float vec_mul(myVec v1, myVec v2)
		{
			return v1.x*v2.x + v1.y*v2.y + v1.z*v2.z;
		}
		
		public static void rot_ax(myVec ax, myVec[]  v, int nr,float phi)
		{
			
			myVec u, w, t;
			myVec r = new myVec();
			myVec vt = new myVec();
			myVec a = new myVec();
			
			float sphi, cphi;
			
			// Rotates the first nr entries of v in place by phi radians about ax, right-handed. A
			// zero angle or zero axis leaves them untouched.
			if(phi != 0.0 && vec_abs(ax) > 0.0)
			{
				w = vec_unit(ax);
				
				// Picks the unit axis where w is smallest, with later checks winning ties.
				// Removing its w part gives u perpendicular to w, and t = w × u completes the
				// basis.
				if(Math.Abs(w.x) <= Math.Abs(w.y) && Math.Abs(w.x) <= Math.Abs(w.z))
				{
					a = vec_xyz(1.0f, 0.0f, 0.0f);
				}
					
				if(Math.Abs(w.y) <= Math.Abs(w.z) && Math.Abs(w.y) <= Math.Abs(w.x))
				{
					a = vec_xyz(0.0f, 1.0f, 0.0f);
				}
				
				if(Math.Abs(w.z) <= Math.Abs(w.x) && Math.Abs(w.z) <= Math.Abs(w.y))
				{
					a = vec_xyz(0.0f, 0.0f, 1.0f);
				}
			
				u = vec_unit(vec_diff(a, vec_scale(w, vec_mul(a, w))));
			
				t = vec_cross(w, u);
				
				sphi = (float)Math.Sin(phi);
				
				cphi = (float)Math.Cos(phi);
			
				for(int i = 0; i < nr; i++)
				{
					r.x = vec_mul(v[i], u);
					r.y = vec_mul(v[i], t);
					r.z = vec_mul(v[i], w);
					
					vt.x = r.x*cphi - r.y*sphi;
					vt.y = r.y*cphi + r.x*sphi;
					vt.z = r.z;
					
					v[i].x = vt.x*u.x + vt.y*t.x + vt.z*w.x;
					v[i].y = vt.x*u.y + vt.y*t.y + vt.z*w.y;
					v[i].z = vt.x*u.z + vt.y*t.z + vt.z*w.z;
				}
			}
			
			
		}
		
		public static myVec vec_ncomp(myVec v1, myVec v2)
		{
			return vec_diff(v1, vec_proj(v1, v2));
		}
		
		/// <summary>
		/// Distance from v to the line through v1 and v2. If v1 equals v2 this is simply |v − v1|.
		/// </summary>
		public static float vec_ndist(myVec v, myVec v1, myVec v2)
		{
			return vec_abs(vec_ncomp(vec_diff(v, v1), vec_diff(v2, v1)));
		}
		
		public static myVec vec_null()
		{
			return vec_xyz(0.0f, 0.0f, 0.0f);
		}
	}
}
