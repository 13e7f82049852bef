using System;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Game.Tests")]

namespace AssemblyCSharp
{
	/// <summary>
	/// The physics engine: the rack, a shot, the balls' motion, collisions and pockets, and the
	/// facts of the last shot that the table's rules read.
	/// Core units are metres and seconds. The cloth is x in ±TABLE_W, y in ±TABLE_H (the cushion
	/// noses), the kitchen is at -y and the rack at +y. v is in m/s and w, the spin, in rad/s about
	/// the core axes (callers turn the ball models by w).
	/// Pockets, numbered as in_hole and holeball8in give them:
	///   1 (-W,+H) corner   3 (+W,+H) corner
	///   2 (-W, 0) side     6 (+W, 0) side
	///   5 (-W,-H) corner   4 (+W,-H) corner
	/// The pocket-call buttons number the same pockets mirrored head to foot, hence the 1-5 and 3-4
	/// swap of EightBallClientGamePlay.hamchuyendoilo.
	/// </summary>
	class myProgram
	{
		/// <summary>
		/// Cue ball speed in m/s for power 1; the stick gives power up to 1.2.
		/// </summary>
		const double SPEED = 6;
		const double G = 9.81;
		const double MU_SLIDE = 0.2;
		const double MU_ROLL = 0.03;
		/// <summary>
		/// How fast the cloth takes the spin about the vertical, in rad/s².
		/// </summary>
		const double SPIN_DECEL = 70;
		const double E_BALL = 0.95;
		const double E_CUSHION = 0.8;
		const double MU_CUSHION = 0.2;
		/// <summary>
		/// The cushion nose meets the ball 0.27 radius above its centre (sin and cos of that angle).
		/// </summary>
		const double CUSHION_SIN = 0.27;
		const double CUSHION_COS = 0.963;
		/// <summary>
		/// The cushions stop CORNER_CUT from a corner and SIDE_HALF from the middle of a long side.
		/// </summary>
		const double CORNER_CUT = 0.1;
		const double SIDE_HALF = 0.07;
		/// <summary>
		/// Rack slots are one diameter plus RACK_GAP apart, so a jitter within ±0.0001 never makes
		/// two balls overlap.
		/// </summary>
		const double RACK_GAP = 0.0004;
		static bool[] inwall = new bool[16];

		public static BallsType balls;
		public static BordersType walls;

		/// <summary>
		/// The facts of the shot since resetballinformation:
		/// ballfirsttouch, the first ball the cue ball hit (0 none); newballinhole, ball0inhole and
		/// ball8inhole, an object ball, the cue ball, the 8 fell; bih, the balls that fell in the
		/// order they fell (cue ball included, -1 after the last) and numberballinhole their count;
		/// numberballinwall, how many balls (cue ball included) hit a cushion after the cue ball's
		/// first contact, and smallballinwall and bigballinwall whether a solid or a stripe was one
		/// of them; holeball8in, the pocket of the 8 (-1 if it did not fall); numberballouttable
		/// and bot, the balls that left the table, which no ball does here (the cushions and jaws
		/// keep every ball on the cloth); holeselectedhasballin, holeselectedhasbigball and
		/// holeselectedhassmallball, an object ball, a stripe, a solid fell in pocket selectedhole.
		/// </summary>
		public static int ballfirsttouch;
		public static bool newballinhole, ball0inhole, ball8inhole, bigballinwall, smallballinwall;
		public static int holeball8in, numberballinhole, numberballinwall, numberballouttable;
		public static int[] bih = new int[16];
		public static int[] bot = new int[16];
		public static bool holeselectedhasballin, holeselectedhasbigball, holeselectedhassmallball;
		/// <summary>
		/// The called pocket (numbered as in_hole), set by the caller before PlayShot.
		/// </summary>
		public static int selectedhole;

		/// <summary>
		/// A table laid out again: with restore, ball i at (posx[i], posy[i]) and in play if
		/// ingame[i] is not 0; else the break racked from newpos and newarc (see rack).
		/// </summary>
		public static void Init(int[] newpos, double[] newarc, bool restore, double[] posx, double[] posy, int[] ingame)
		{
			newtable();
			if (!restore)
			{
				rack(newpos, newarc);
				return;
			}
			for (int i = 0; i < 16; i++)
			{
				balls.ball[i].r = vmath.vec_xyz(posx[i], posy[i], 0);
				balls.ball[i].in_game = ingame[i];
			}
		}

		/// <summary>
		/// Every ball stopped and on the table.
		/// </summary>
		public static void resetb()
		{
			for (int i = 0; i < 16; i++)
			{
				balls.ball[i].v = vmath.vec_null();
				balls.ball[i].w = vmath.vec_null();
				balls.ball[i].in_game = 1;
				balls.ball[i].in_hole = 0;
			}
		}

		public static void resetballinformation()
		{
			ballfirsttouch = 0;
			newballinhole = ball0inhole = ball8inhole = bigballinwall = smallballinwall = false;
			holeselectedhasballin = holeselectedhasbigball = holeselectedhassmallball = false;
			holeball8in = -1;
			numberballinhole = numberballinwall = numberballouttable = 0;
			for (int i = 0; i < 16; i++)
			{
				bih[i] = -1;
				inwall[i] = false;
			}
		}

		/// <summary>
		/// Strikes the cue ball along (dx, dy) at power × SPEED m/s (dz, the cue's tilt, is not
		/// used). hitx and hity place the cue tip right of (as the shooter sees it) and above the
		/// ball's centre, 1 being half a radius: hity 0.8 sends the ball off rolling, less makes it
		/// slide (below 0 it draws back), hitx spins it about the vertical.
		/// </summary>
		public static void PlayShot(double dx, double dy, double dz, double power, double hitx, double hity)
		{
			BallType b = balls.ball[0];
			myVec d = vmath.vec_unit(vmath.vec_xyz(dx, dy, 0));
			double v0 = power * SPEED;
			b.v = vmath.vec_scale(d, v0);
			b.w = vmath.vec_add(vmath.vec_scale(vmath.vec_ez(), 1.25 * v0 * hitx / vmath.D_OVER_2), vmath.vec_scale(vmath.vec_cross(vmath.vec_ez(), d), 1.25 * v0 * hity / vmath.D_OVER_2));
		}

		/// <summary>
		/// Moves the table on by dt seconds. Returns 1 if a ball was moving at the start of the step,
		/// so the first step after a shot returns 1 and the step that brings the last ball to rest
		/// too; then 0. A full-power shot is over within about 500 steps of 0.013 s.
		/// </summary>
		public static int proceed_dt(BallsType balls, BordersType walls, float dt)
		{
			double vmax = 0;
			int moving = 0;
			for (int i = 0; i < 16; i++)
			{
				BallType b = balls.ball[i];
				if (b.in_game != 0 && (vmath.vec_abs(b.v) > 0 || vmath.vec_abs(b.w) > 0))
				{
					moving = 1;
					vmax = Math.Max(vmax, vmath.vec_abs(b.v));
				}
			}
			if (moving == 0)
				return 0;
			// Sub-steps short enough that no ball moves more than a quarter radius in one.
			int n = (int)(vmax * dt / (vmath.D_OVER_2 / 4)) + 1;
			double h = (double)dt / n;
			for (int k = 0; k < n; k++)
			{
				for (int i = 0; i < 16; i++)
				{
					if (balls.ball[i].in_game != 0)
					{
						cloth(balls.ball[i], h);
						balls.ball[i].r = vmath.vec_add(balls.ball[i].r, vmath.vec_scale(balls.ball[i].v, h));
					}
				}
				for (int i = 0; i < 16; i++)
				{
					for (int j = i + 1; j < 16; j++)
					{
						if (balls.ball[i].in_game != 0 && balls.ball[j].in_game != 0)
							collide(balls.ball[i], i, balls.ball[j], j);
					}
				}
				for (int i = 0; i < 16; i++)
				{
					for (int j = 0; j < walls.nr; j++)
					{
						if (balls.ball[i].in_game != 0)
							cushion(balls.ball[i], i, walls.border[j]);
					}
					for (int j = 0; j < walls.holenr; j++)
					{
						if (balls.ball[i].in_game != 0 && vmath.vec_abs(vmath.vec_diff(balls.ball[i].r, walls.hole[j].pos)) < walls.hole[j].r)
							pocket(balls.ball[i], i, j + 1);
					}
				}
			}
			return moving;
		}

		static void newtable()
		{
			balls = new BallsType();
			balls.nr = 16;
			balls.gametype = gameType.GAME_8BALL;
			balls.ball = new BallType[16];
			for (int i = 0; i < 16; i++)
			{
				balls.ball[i] = new BallType();
				balls.ball[i].nr = i;
				balls.ball[i].r = vmath.vec_null();
			}
			resetb();
			double w = vmath.TABLE_W, h = vmath.TABLE_H;
			walls = new BordersType();
			walls.nr = 6;
			walls.border = new BorderType[6];
			walls.border[0] = border(-w + CORNER_CUT, h, w - CORNER_CUT, h);
			walls.border[1] = border(-w + CORNER_CUT, -h, w - CORNER_CUT, -h);
			walls.border[2] = border(-w, -h + CORNER_CUT, -w, -SIDE_HALF);
			walls.border[3] = border(-w, SIDE_HALF, -w, h - CORNER_CUT);
			walls.border[4] = border(w, -h + CORNER_CUT, w, -SIDE_HALF);
			walls.border[5] = border(w, SIDE_HALF, w, h - CORNER_CUT);
			// A ball falls once its centre is within r of pos: anything that passes a corner's
			// mouth, or a side pocket's, but not a ball running along the cushion past a side pocket.
			walls.holenr = 6;
			walls.hole = new HoleType[6];
			walls.hole[0] = hole(-w, h, 0.08f);
			walls.hole[1] = hole(-w - 0.02, 0, 0.05f);
			walls.hole[2] = hole(w, h, 0.08f);
			walls.hole[3] = hole(w, -h, 0.08f);
			walls.hole[4] = hole(-w, -h, 0.08f);
			walls.hole[5] = hole(w + 0.02, 0, 0.05f);
		}

		static BorderType border(double x1, double y1, double x2, double y2)
		{
			BorderType c = new BorderType();
			c.pnr = 2;
			c.r1 = vmath.vec_xyz(x1, y1, 0);
			c.r2 = vmath.vec_xyz(x2, y2, 0);
			return c;
		}

		static HoleType hole(double x, double y, float r)
		{
			HoleType c = new HoleType();
			c.pos = vmath.vec_xyz(x, y, 0);
			c.r = r;
			return c;
		}

		/// <summary>
		/// The cue ball on the head spot and ball newpos[k] on rack slot k (1 the apex on the foot
		/// spot, then row by row from -x to +x, the rows towards +y), moved by newarc[2k-1] in x and
		/// newarc[2k] in y.
		/// </summary>
		static void rack(int[] newpos, double[] newarc)
		{
			double s = 2 * vmath.D_OVER_2 + RACK_GAP;
			int k = 1;
			for (int row = 0; row < 5; row++)
			{
				for (int j = 0; j <= row; j++, k++)
				{
					balls.ball[newpos[k]].r = vmath.vec_xyz((j - row / 2.0) * s + newarc[2 * k - 1], vmath.TABLE_H / 2 + row * s * 0.8660254 + newarc[2 * k], 0);
				}
			}
			balls.ball[0].r = vmath.vec_xyz(0, -vmath.TABLE_H / 2, 0);
		}

		/// <summary>
		/// The cloth's pull: a sliding ball (its contact point moving) is slowed and spun until it
		/// rolls, a rolling ball slows down, and the spin about the vertical dies away.
		/// </summary>
		static void cloth(BallType b, double h)
		{
			myVec u = vmath.vec_add(b.v, vmath.vec_cross(b.w, vmath.vec_xyz(0, 0, -vmath.D_OVER_2)));
			double us = vmath.vec_abs(u);
			if (us > 0.001)
			{
				// The contact point slows 3.5 times faster than the centre; stop it exactly.
				myVec dv = vmath.vec_scale(u, -Math.Min(us / 3.5, MU_SLIDE * G * h) / us);
				b.v = vmath.vec_add(b.v, dv);
				b.w = vmath.vec_add(b.w, vmath.vec_scale(vmath.vec_cross(vmath.vec_ez(), dv), -2.5 / vmath.D_OVER_2));
			}
			else
			{
				double s = vmath.vec_abs(b.v);
				b.v = s > MU_ROLL * G * h ? vmath.vec_scale(b.v, 1 - MU_ROLL * G * h / s) : vmath.vec_null();
				myVec roll = vmath.vec_scale(vmath.vec_cross(vmath.vec_ez(), b.v), 1 / vmath.D_OVER_2);
				b.w = vmath.vec_xyz(roll.x, roll.y, b.w.z);
			}
			double wz = Math.Abs(b.w.z) > SPIN_DECEL * h ? b.w.z - Math.Sign(b.w.z) * SPIN_DECEL * h : 0;
			b.w = vmath.vec_xyz(b.w.x, b.w.y, wz);
		}

		/// <summary>
		/// Two touching balls are set apart; if they close on each other they swap the part of
		/// their velocity along the line of centres (less what the restitution takes).
		/// </summary>
		static void collide(BallType a, int ia, BallType b, int ib)
		{
			myVec d = vmath.vec_diff(a.r, b.r);
			double dist = vmath.vec_abs(d);
			if (dist >= 2 * vmath.D_OVER_2)
				return;
			myVec n = vmath.vec_unit(d);
			double vn = vmath.vec_mul(vmath.vec_diff(a.v, b.v), n);
			if (vn < 0)
			{
				myVec j = vmath.vec_scale(n, -(1 + E_BALL) / 2 * vn);
				a.v = vmath.vec_add(a.v, j);
				b.v = vmath.vec_diff(b.v, j);
				if (ballfirsttouch == 0 && ia == 0)
					ballfirsttouch = ib;
			}
			myVec push = vmath.vec_scale(n, (2 * vmath.D_OVER_2 - dist) / 2);
			a.r = vmath.vec_add(a.r, push);
			b.r = vmath.vec_diff(b.r, push);
		}

		/// <summary>
		/// A ball on a cushion (or a pocket's jaw, the end of one) is set back on the cloth; if it
		/// runs into it, it bounces. The nose meets the ball above its centre, so the bounce also
		/// takes out its roll, and the nose's friction turns side spin into a change of angle.
		/// </summary>
		static void cushion(BallType b, int i, BorderType c)
		{
			myVec e = vmath.vec_diff(c.r2, c.r1);
			double t = Math.Max(0, Math.Min(1, vmath.vec_mul(vmath.vec_diff(b.r, c.r1), e) / vmath.vec_mul(e, e)));
			myVec p = vmath.vec_add(c.r1, vmath.vec_scale(e, t));
			myVec d = vmath.vec_diff(b.r, p);
			if (vmath.vec_abs(d) >= vmath.D_OVER_2)
				return;
			myVec n = vmath.vec_unit(d);
			b.r = vmath.vec_add(p, vmath.vec_scale(n, vmath.D_OVER_2));
			double vn = vmath.vec_mul(b.v, n);
			if (vn >= 0)
				return;
			double jn = -(1 + E_CUSHION) * vn;
			double k = 2.5 / (vmath.D_OVER_2 * vmath.D_OVER_2);
			myVec rc = vmath.vec_add(vmath.vec_scale(n, -vmath.D_OVER_2 * CUSHION_COS), vmath.vec_scale(vmath.vec_ez(), vmath.D_OVER_2 * CUSHION_SIN));
			b.v = vmath.vec_add(b.v, vmath.vec_scale(n, jn));
			b.w = vmath.vec_add(b.w, vmath.vec_scale(vmath.vec_cross(rc, n), jn * k));
			myVec along = vmath.vec_cross(vmath.vec_ez(), n);
			double ut = vmath.vec_mul(vmath.vec_add(b.v, vmath.vec_cross(b.w, rc)), along);
			myVec pt = vmath.vec_scale(along, -Math.Sign(ut) * Math.Min(Math.Abs(ut) * 2 / 7.0, MU_CUSHION * jn));
			b.v = vmath.vec_add(b.v, pt);
			b.w = vmath.vec_add(b.w, vmath.vec_scale(vmath.vec_cross(rc, pt), k));
			if (ballfirsttouch != 0 && !inwall[i])
			{
				inwall[i] = true;
				numberballinwall++;
				if (i > 0 && i < 8)
					smallballinwall = true;
				if (i > 8)
					bigballinwall = true;
			}
		}

		static void pocket(BallType b, int i, int nhole)
		{
			b.in_game = 0;
			b.in_hole = nhole;
			b.v = vmath.vec_null();
			b.w = vmath.vec_null();
			bih[numberballinhole++] = i;
			if (i == 0)
				ball0inhole = true;
			else
				newballinhole = true;
			if (i == 8)
			{
				ball8inhole = true;
				holeball8in = nhole;
			}
			if (i != 0 && nhole == selectedhole)
			{
				holeselectedhasballin = true;
				if (i < 8)
					holeselectedhassmallball = true;
				if (i > 8)
					holeselectedhasbigball = true;
			}
		}
	}
}
