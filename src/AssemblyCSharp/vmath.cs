/*
 * Provides static math helpers for the table: conversion between core coordinates and scene
 * coordinates, camera screen-to-world mapping, table bounds and ball overlap checks, a 512-entry
 * sine lookup table behind fastsin and fastcos, quick atan approximations, and double-precision
 * vector algebra on myVec. pointInCirle reads the static center, radius and angle that
 * initPointInCircle and setDirCue store, so one of them must run first. fast_cossin_table holds
 * zeros until initlookup_cossin_table runs, so fastsin and fastcos return 0 before then. rot_ax
 * builds an orthonormal basis from the vector helpers and rotates an array in place.
 */
using System;
using UnityEngine;

namespace AssemblyCSharp
{
    /*****Three dimensional mathematical vector") library *****/

    public class vmath
    {
        /// <summary>
        /// One full turn maps to 512 table entries; because 512 is a power of two, AND with 511
        /// wraps any non-negative index into range, 256 corresponds to pi and 128 to a quarter
        /// turn.
        /// </summary>
        private const int MAX_CIRCLE_ANGLE = 512;
        private const int HALF_MAX_CIRCLE_ANGLE = 256;
        private const int QUARTER_MAX_CIRCLE_ANGLE = 128;
        private const int MASK_MAX_CIRCLE_ANGLE = 511;
        public const float CAMERA_DISTANCE = 19.8f;
        public const float TABLE_W = 0.5334f;	// ширина поля
        public const float TABLE_H = 1.0668f;	// длина поля
        public const float D_OVER_2 = 0.03429f;  // расстояние до линии удара
        public static readonly double M_PI = 3.14159265358979;
        public static readonly double M_PI_4 = 0.78539816339744;
        public static float[] fast_cossin_table = new float[MAX_CIRCLE_ANGLE];
        /// <summary>
        /// Shared by every call to pointInCirle; Vector3 is a struct, so callers receive a copy of
        /// its current value.
        /// </summary>
        public static Vector3 outVec = new Vector3();
        public static Vector3 dirVec = new Vector3();
        public static int n;
        public static float x0, y0, alpha, r; /*n - количество точек, генерируемых методом initPointInCircle */

#region Definition function

        /// <summary>
        /// Changes only the angle, so the next pointInCirle call moves around the same center and
        /// radius.
        /// </summary>
        public static void setDirCue(float alphain)
        {
            alpha = (float)alphain;
        }

        public static void initPointInCircle(int nin, float rin, float x0in, float y0in, float alphain) /*занесения параметров окружности в глобальные переменные определяющие положение начала координат и алгоритм вычисления координат точек на ней.*/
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
        /// Alpha 0 gives (x0, y0 + r) and alpha pi/2 gives (x0 - r, y0), so the point moves
        /// counterclockwise from straight up; z stays 0 from initPointInCircle.
        /// </summary>
        public static Vector3 pointInCirle() /*вычисление координат точки на окружности*/
        {
            float alf = alpha;
            outVec.x = x0 - (float)(r * Math.Sin(alf));
            outVec.y = y0 + (float)(r * Math.Cos(alf));
            return outVec;
        }

        /// <summary>
        /// Returns the sign of the 2D cross product of p2 - p1 and p3 - p1: 1 when p3 lies left of
        /// the directed line p1 to p2, -1 when right, 0 when collinear; p1 (0,0), p2 (1,0), p3
        /// (0,1) gives 1.
        /// </summary>
        public static int checkapointwithaline(Vector3 p1, Vector3 p2, Vector3 p3)
        {
            int kt = Math.Sign((p2.x - p1.x) * (p3.y - p1.y) - (p2.y - p1.y) * (p3.x - p1.x));
            return kt;
        }

        /// <summary>
        /// Distance between two points, not the length of one vector.
        /// </summary>
        public static float magnitude(Vector3 v1, Vector3 v2)
        {
            return (float)Math.Sqrt((v1.x - v2.x) * (v1.x - v2.x) + (v1.y - v2.y) * (v1.y - v2.y) + (v1.z - v2.z) * (v1.z - v2.z));
        }

        /// <summary>
        /// Codes the relative quadrant: 1 when v1 is below v2 in both x and y, 2 when only x is
        /// below, 3 when only y is below, 4 otherwise; equal coordinates count as not below.
        /// </summary>
        public static int getVecDir(Vector3 v1, Vector3 v2)
        {
            if (v1.x - v2.x < 0)
            {
                if (v1.y - v2.y < 0)
                {
                    return 1;
                }
                else
                {
                    return 2;
                }
            }
            else
            {
                if (v1.y - v2.y < 0)
                    return 3;
                else
                    return 4;
            }
        }

        public static Vector3 getPointDirDes(Vector3 v1, Vector3 v2)
        {
            // Equals v1 + 3 (v2 - v1); v1 (0,0,0) and v2 (1,0,0) give (3,0,0).
            Vector3 v = new Vector3(v2.x + ((v2.x - v1.x) * 2), v2.y + ((v2.y - v1.y) * 2), v2.z + ((v2.z - v1.z) * 2));
            return v;
        }

        public static Vector3 get3Dposfrom2D(Vector2 vecin)
        {
            // ScreenToWorldPoint reads z as the distance in front of the camera; Camera.main must
            // exist or the call fails.
            Vector3 new3Dpos = new Vector3(vecin.x, vecin.y, CAMERA_DISTANCE);
            new3Dpos = Camera.main.ScreenToWorldPoint(new3Dpos);
            return new3Dpos;
        }

        public static Vector3 getTableCorFromCore(myVec vecin)
        {
            // Inverse of getCoreCorFromGame; core (0.1, -0.5, 0) gives scene (2.25, -5, 0).
            Vector3 tabeVec = new Vector3(10f * (float)vecin.x + 1.25f,
                                          10f * (float)vecin.y,
                                          10f * (float)vecin.z);// convert ve tu fpgds

            return tabeVec;
        }

        public static myVec getCoreCorFromGame(double vecinx, double veciny, double vecinz)
        {
            myVec gameVec = new myVec();
            // Scene (2.25, -5, 0) maps back to core (0.1, -0.5, 0).
            gameVec.x = (vecinx - 1.25f) / 10.0f;
            gameVec.y = (veciny) / 10.0f;
            gameVec.z = (vecinz) / 10.0f;
            return gameVec;
        }

        public static bool checkintable(myVec vecin)
        {
            // Accepts x strictly within plus or minus 0.49911 and y strictly between -1.03251 and
            // -0.5334, so points exactly on an edge fail.
            if (vecin.x < (TABLE_W - D_OVER_2) && vecin.x > (-(TABLE_W - D_OVER_2)) && vecin.y < (-TABLE_W) && vecin.y > (-(TABLE_H - D_OVER_2)))
            {
                return true;
            }

            return false;
        }

        public static bool checkintablelancuoi(myVec vecin)
        {
            // The test is identical to checkintable.
            if (vecin.x < (TABLE_W - D_OVER_2) && vecin.x > (-(TABLE_W - D_OVER_2)) && vecin.y < (-TABLE_W) && vecin.y > (-(TABLE_H - D_OVER_2)))
            {
                return true;
            }

            return false;
        }

        public static bool checkingametable(Vector3 ourball, GameObject[] big)
        {
            bool success = true;

            // The bounds are the core limits plus or minus 0.49911 and plus or minus 1.03251
            // scaled by 10 with x shifted by 1.25, for example 10 times 0.49911 plus 1.25 gives
            // 6.2411.
            if (ourball.x < 6.2411003f && ourball.x > -3.7411003f && ourball.y < 10.3251f && ourball.y > -10.3251f)
            {
                // Starts at 1, so big[0] is never tested, and big needs at least sixteen entries;
                // only x and y are compared, and 0.685801 is just above 10 times 2 times D_OVER_2,
                // which is 0.6858.
                for (int ch = 1; ch < 16; ch++)
                {
                    if (Math.Sqrt(((ourball.x - big[ch].transform.position.x) * (ourball.x - big[ch].transform.position.x)) + ((ourball.y - big[ch].transform.position.y) * (ourball.y - big[ch].transform.position.y))) < 0.685801f)
                    {
                        success = false;
                        break;
                    }

                }

                return success;
            }

            return false;
        }

#endregion

        /*we create the lookup table with the predefined number of entries*/
        public static void initlookup_cossin_table()
        {
            for (long i = 0; i < MAX_CIRCLE_ANGLE; i++)
            {
                // Entry i holds sin(i pi / 256), so index 128 holds 1, 256 holds 0 and 384 holds
                // -1.
                fast_cossin_table[i] = (float)(Math.Sin((i * M_PI) / HALF_MAX_CIRCLE_ANGLE));
            }
        }

        // constant loop-up:
        public static float fastcos(float n)
        {
            // Converts radians to a table index truncated toward zero, a step of about 0.0123 rad;
            // cosine reads sine a quarter turn ahead, and because cosine is even a negative index
            // is mirrored, so n = pi/2 or -pi/2 both read index 256, giving 0.
            float f = (float)((n * HALF_MAX_CIRCLE_ANGLE) / M_PI);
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
            float f = (float)((n * HALF_MAX_CIRCLE_ANGLE) / M_PI);
            int i = (int)f;

            if (i < 0)
            {
                // Sine is odd, so a negative index reads 512 minus its magnitude: n = -pi/2 gives
                // i = -128 and index 384, value -1.
                return fast_cossin_table[(-(-i & MASK_MAX_CIRCLE_ANGLE) + MAX_CIRCLE_ANGLE) & MASK_MAX_CIRCLE_ANGLE];
            }
            else
            {
                return fast_cossin_table[i & MASK_MAX_CIRCLE_ANGLE];
            }
        }


        public static float fastatan(float x)
        {
            // Polynomial that is exact at x = 0 and x = plus or minus 1, where it gives plus or
            // minus pi/4; it is meant for x in that range.
            return (float)(M_PI_4 * x - x * (Math.Abs(x) - 1) * (0.2447 + 0.0663 * Math.Abs(x)));
        }

        public static float fastatan2(float y, float x)
        {
            float coeff_1 = (float)(M_PI / 4.0d),
                  coeff_2 = 3.0f * coeff_1,
                  abs_y = Math.Abs(y),
                  angle;

            // The ratio r runs from -1 to 1 and the result is linear in r; y = 1, x = 1 gives r =
            // 0 and pi/4, while y = -1, x = -1 gives 3pi/4 in the else branch, negated to -3pi/4.
            if (x > 0.0f)
            {
                float r = (x - abs_y) / (x + abs_y);
                angle = coeff_1 - coeff_1 * r;
            }
            else
            {
                float r = (x + abs_y) / (abs_y - x);
                angle = coeff_2 - coeff_1 * r;
            }

            return y < 0.0f ? -angle : angle;   // negate if in quad III or IV
        }

        public static myVec vec_xyz(double x, double y, double z)
        {
            return new myVec()
            {
                x = x,
                y = y,
                z = z
            };
        }

        public static double vec_abs(myVec v)
        {
            return Math.Sqrt(v.x * v.x + v.y * v.y + v.z * v.z);
        }

        public static myVec vec_unit(myVec v)
        {
            myVec r = new myVec();
            double l = vec_abs(v);
            // A vector with length at or below 1e-50 yields the zero vector instead of a division.
            if (Math.Abs(l) > 1e-50)
            {
                r.x = v.x / l;
                r.y = v.y / l;
                r.z = v.z / l;
            }
            else
            {
                r.x = 0;
                r.y = 0;
                r.z = 0;
            }
            return r;
        }
        public static myVec vec_cross(myVec v1, myVec v2)
        {
            // Right-handed, so x cross y gives z.
            return new myVec()
            {
                x = (v1.y) * (v2.z) - (v2.y) * (v1.z),
                y = (v1.z) * (v2.x) - (v2.z) * (v1.x),
                z = (v1.x) * (v2.y) - (v2.x) * (v1.y)
            };
        }
        public static myVec vec_ez()
        {
            return new myVec()
            {
                x = 0.0,
                y = 0.0,
                z = 1.0
            };
        }
        public static myVec vec_add(myVec v1, myVec v2)
        {
            return new myVec()
            {
                x = v1.x + v2.x,
                y = v1.y + v2.y,
                z = v1.z + v2.z
            };
        }
        public static myVec vec_scale(myVec v1, double scale)
        {
            return new myVec()
            {
                x = v1.x * scale,
                y = v1.y * scale,
                z = v1.z * scale
            };
        }
        public static double vec_abssq(myVec v)
        {
            return ((v.x) * (v.x) + (v.y) * (v.y) + (v.z) * (v.z));
        }
        public static myVec vec_diff(myVec v1, myVec v2)
        {
            return new myVec()
            {
                x = v1.x - v2.x,
                y = v1.y - v2.y,
                z = v1.z - v2.z
            };
        }
        public static myVec vec_proj(myVec v1, myVec v2)
        {
            double amp2 = v2.x * v2.x + v2.y * v2.y + v2.z * v2.z;
            // Returns v2 scaled by (v1 dot v2) / |v2| squared; v1 (1,1,0) on v2 (2,0,0) gives a
            // factor of 0.5 and (1,0,0), and a zero v2 returns v1 itself.
            if (amp2 > 0)
                return vec_scale(v2, vec_mul(v1, v2) / amp2);
            else return v1;
        }
        public static double vec_mul(myVec v1, myVec v2)
        {
            return v1.x * v2.x + v1.y * v2.y + v1.z * v2.z;
        }

        //ham quay mot mang cac vector qua trong do cac vector co dang z , y , z
        public static void rot_ax(myVec ax, myVec[] v, int nr, double phi)
        {
            myVec v1, v2, v3;
            myVec tmp, tvp;
            myVec vtmp1 = new myVec();
            myVec vtmp2 = new myVec();
            myVec vtmp3 = new myVec();
            if (phi != 0 && vec_abs(ax) > 0)
            {
                v1 = vec_unit(ax);
                // Picks the coordinate axis least aligned with v1 so the Gram-Schmidt step below
                // keeps a usable length; on ties the later test wins, so v1 = (0,0,1) selects the
                // y axis.
                if (((Math.Abs(v1.x) <= Math.Abs(v1.y)) &&
                     (Math.Abs(v1.x) <= Math.Abs(v1.z))))
                {
                    vtmp3 = vec_xyz(1.0, 0.0, 0.0);
                }
                if (((Math.Abs(v1.y) <= Math.Abs(v1.z)) &&
                     (Math.Abs(v1.y) <= Math.Abs(v1.x))))
                {
                    vtmp3 = vec_xyz(0.0, 1.0, 0.0);
                }
                if (((Math.Abs(v1.z) <= Math.Abs(v1.x)) &&
                     (Math.Abs(v1.z) <= Math.Abs(v1.y))))
                {
                    vtmp3 = vec_xyz(0.0, 0.0, 1.0);
                }
                // Removes the part of the chosen axis along v1, leaving a vector perpendicular to
                // the rotation axis.
                tmp = vec_diff(vtmp3, vec_scale(v1, vec_mul(vtmp3, v1)));
                v2 = vec_unit(tmp);
                v3 = vec_cross(v1, v2);
                var sinAngle = Math.Sin(phi);
                var cosAngle = Math.Cos(phi);
                for (int i = 0; i < nr; i++)
                {
                    // Expresses v[i] in the basis (v2, v3, v1), rotates within the v2-v3 plane and
                    // maps back; with ax (0,0,1), phi pi/2 and v (1,0,0), the basis is v2 = y and
                    // v3 = -x, and the result is (0,1,0).
                    vtmp1.x = vec_mul(v[i], v2);
                    vtmp1.y = vec_mul(v[i], v3);
                    vtmp1.z = vec_mul(v[i], v1);
                    vtmp2.x = vtmp1.x * cosAngle - vtmp1.y * sinAngle;
                    vtmp2.y = vtmp1.y * cosAngle + vtmp1.x * sinAngle;
                    vtmp2.z = vtmp1.z;
                    v[i].x = vtmp2.x * v2.x + vtmp2.y * v3.x + vtmp2.z * v1.x;
                    v[i].y = vtmp2.x * v2.y + vtmp2.y * v3.y + vtmp2.z * v1.y;
                    v[i].z = vtmp2.x * v2.z + vtmp2.y * v3.z + vtmp2.z * v1.z;
                }
            }
        }
        public static myVec vec_ncomp(myVec v1, myVec v2)
        {
            // The part of v1 perpendicular to v2.
            return vec_diff(v1, vec_proj(v1, v2));
        }
        public static double vec_ndist(myVec v, myVec v1, myVec v2)
        {
            // Distance from point v to the infinite line through v1 and v2; v (0,1,0), v1 at the
            // origin and v2 (1,0,0) give 1, and equal v1 and v2 give 0.
            return vec_abs(vec_ncomp(vec_diff(v, v1), vec_diff(v2, v1)));
        }
        public static myVec vec_null()
        {
            return vec_xyz(0, 0, 0);
        }
    }
}
