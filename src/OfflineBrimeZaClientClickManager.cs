using System;
using UnityEngine;
using OfflineBrimeZaAssemblyCSharp;

/// <summary>
/// Aiming at the virtual opponent's table, the cue's move before the hit, and the virtual player's
/// turn. alpha is the cue's angle, as at the online table: the cue stands at vmath.pointInCirle
/// (CUR_MAGNITUDE from the cue ball) and the shot runs the opposite way, (sin alpha, -cos alpha).
/// On player1's turn a press on the table (but on the stick, on the right, and near the cue ball
/// while it is in hand, which drags it) turns the cue towards the pressed point.
/// A shot (OfflineBrimeZaStick.mastershootball) asks for the cue's move, ismovebeforehit 100: the
/// cue is drawn back to posforcuestickmovebeforehit and the stick is told (OfflineBrimeZaStick.isrecv,
/// 0); the stick calls MoveBeforeHit (1), the cue runs forward to the ball, and 2 lets the stick
/// play the shot.
/// The virtual player (player2) takes a moment (AIwillshoot), picks its shot and shows its aim
/// (dachonxongAI), then hits (chodanh until then); a shot of its that was under way when the game
/// was left (AIwillshoot and chodanh set by the resume) is played again from its save. Its shot is
/// the easiest pot by the ghost-ball rule: for a ball of its own and a pocket with clear paths, the
/// cue ball is sent to the spot two radii behind the ball on the pocket's line, the straighter and
/// shorter the better, just hard enough; with the ball in hand anywhere it first puts the cue ball
/// straight behind that spot. With no pot in sight it plays the nearest ball of its own full (at
/// the break, at full power).
/// </summary>
public class OfflineBrimeZaClientClickManager : MonoBehaviour
{
	public const int MAX_ANGLE_DIVIDE = 1800;
	public static float CUR_MAGNITUDE = 7.2f, alpha, alphaforcuestick, posforcuestickmovebeforehit;
	public static int ismovebeforehit;
	public static bool useraovuasangturn, AIwillshoot, chodanh, dachonxongAI, batmesbatgl, firstendshot;
	public static Vector3 corcueball3d, fixpointforcuestick;
	public static GameObject cuestick;
	static float aitime, aipower;
	/// <summary>
	/// The pockets (the engine's numbers, 1 to 6) and the pocket-call button of each.
	/// </summary>
	static readonly myVec[] POCKET = { new myVec(), new myVec(-vmath.TABLE_W, vmath.TABLE_H, 0), new myVec(-vmath.TABLE_W - .02f, 0, 0), new myVec(vmath.TABLE_W, vmath.TABLE_H, 0),
		new myVec(vmath.TABLE_W, -vmath.TABLE_H, 0), new myVec(-vmath.TABLE_W, -vmath.TABLE_H, 0), new myVec(vmath.TABLE_W + .02f, 0, 0) };
	static readonly int[] BUTTON = { 0, 5, 2, 4, 3, 1, 6 };

	void OnEnable()
	{
		resetstaticvar();
		cuestick = GameObject.Find("/Total/PelroDexObjectsForPlay/cuestick");
		setInvisibleAll();
	}

	void Update()
	{
		if (ismovebeforehit == 100)
		{
			placecue(posforcuestickmovebeforehit);
			ismovebeforehit = 0;
			OfflineBrimeZaStick.isrecv = true;
			return;
		}
		if (ismovebeforehit == 1)
		{
			posforcuestickmovebeforehit -= .3f;
			placecue(posforcuestickmovebeforehit);
			if (posforcuestickmovebeforehit <= CUR_MAGNITUDE - .3f)
			{
				setInvisibleAll();
				ismovebeforehit = 2;
			}
			return;
		}
		if (!OfflineBrimeZaEightBallClientGamePlay.initflag || !OfflineBrimeZaEightBallClientGamePlay.isnewshot || OfflineBrimeZaEightBallClientGamePlay.isfinished)
			return;
		corcueball3d = OfflineBrimeZaClientMoveBall.Ball[0].transform.position;
		if (OfflineBrimeZaEightBallClientGamePlay.player2)
		{
			virtualturn();
			return;
		}
		int firstmove = OfflineBrimeZaEightBallMoveCueBall.firstmove;
		if (!OfflineBrimeZaEightBallClientGamePlay.batmes || OfflineBrimeZaEightBallClientGamePlay.isselecthole || OfflineBrimeZaStick.flag || OfflineBrimeZaHitPoint.sethitpoint != 0 || firstmove == 2 || firstmove == 6)
			return;
		if (Input.GetMouseButton(0))
		{
			Vector3 p = vmath.get3Dposfrom2D(Input.mousePosition);
			float x = p.x - corcueball3d.x, y = p.y - corcueball3d.y;
			if (p.x < 6.3f && (firstmove == 0 || Math.Sqrt(x * x + y * y) > 1.3716))
				aim(x, y);
		}
		placecue(CUR_MAGNITUDE);
	}

	static void aim(float x, float y)
	{
		alpha = (float)Math.Atan2(x, -y);
		if (alpha < 0)
			alpha += (float)(2 * Math.PI);
	}

	/// <summary>
	/// The cue r from the cue ball, behind it; the stick's pull moves it on from fixpointforcuestick
	/// by alphaforcuestick, the opposite of the aim.
	/// </summary>
	static void placecue(float r)
	{
		vmath.initPointInCircle(MAX_ANGLE_DIVIDE, r, corcueball3d.x, corcueball3d.y, alpha);
		cuestick.transform.position = vmath.pointInCirle(alpha);
		fixpointforcuestick = corcueball3d;
		alphaforcuestick = alpha - (float)Math.PI;
		cuestick.GetComponent<SpriteRenderer>().enabled = true;
	}

	public static void MoveBeforeHit(float alphain)
	{
		alpha = alphain;
		ismovebeforehit = 1;
	}

	public static void setInvisibleAll()
	{
		cuestick.GetComponent<SpriteRenderer>().enabled = false;
	}

	public static void resetposforguideline()
	{
		alpha = (float)Math.PI;
		setInvisibleAll();
	}

	public static void resetstaticvar()
	{
		alpha = (float)Math.PI;
		ismovebeforehit = 0;
		useraovuasangturn = AIwillshoot = chodanh = dachonxongAI = batmesbatgl = firstendshot = false;
	}

	static void virtualturn()
	{
		// On the 8 its pocket is called first (OfflineBrimeZaCallHoleAI).
		if (OfflineBrimeZaEightBallClientGamePlay.isselecthole)
			return;
		if (!AIwillshoot)
		{
			AIwillshoot = true;
			aitime = Time.time;
		}
		else if (chodanh && !dachonxongAI)
		{
			chodanh = false;
			dachonxongAI = true;
			float dx = float.Parse(PlayerPrefs.GetString("virdxx")), dy = float.Parse(PlayerPrefs.GetString("virdyy"));
			aim(dx, dy);
			shoot(float.Parse(PlayerPrefs.GetString("virpww")), float.Parse(PlayerPrefs.GetString("virhitxx")), float.Parse(PlayerPrefs.GetString("virhityy")),
				float.Parse(PlayerPrefs.GetString("vircuexx")), float.Parse(PlayerPrefs.GetString("vircueyy")));
		}
		else if (!dachonxongAI)
		{
			if (Time.time - aitime < 1.5f)
				return;
			chooseshot();
			dachonxongAI = chodanh = true;
			aitime = Time.time;
		}
		else if (chodanh)
		{
			placecue(CUR_MAGNITUDE);
			if (Time.time - aitime < 1f)
				return;
			chodanh = false;
			shoot(aipower, 0, 0, myProgram.balls.ball[0].r.x, myProgram.balls.ball[0].r.y);
		}
	}

	// As OfflineBrimeZaStick.Shoot does for player1; the shot is saved for a resume.
	static void shoot(float power, float hitx, float hity, float cuex, float cuey)
	{
		float dx = (float)Math.Sin(alpha), dy = -(float)Math.Cos(alpha);
		OfflineBrimeZaEightBallClientGamePlay.savevirshootinfo(dx, dy, 0, power, hitx, hity, cuex, cuey);
		OfflineBrimeZaStick.sticksend = true;
		OfflineBrimeZaEightBallClientGamePlay.setparabeforeshot();
		OfflineBrimeZaStick.mastershootball(dx, dy, 0, hitx, hity, power, cuex, cuey, alpha);
	}

	static void chooseshot()
	{
		int target, pocket;
		myVec cue;
		bool inhand = OfflineBrimeZaEightBallMoveCueBall.firstmove == 5;
		if (easiest(inhand, out target, out pocket, out cue, out aipower) == float.MaxValue)
		{
			cue = myProgram.balls.ball[0].r;
			float nearest = float.MaxValue;
			for (int i = 1; i < 16; i++)
				if (mine(i) && vmath.vec_abs(vmath.vec_diff(myProgram.balls.ball[i].r, cue)) < nearest)
				{
					nearest = vmath.vec_abs(vmath.vec_diff(myProgram.balls.ball[i].r, cue));
					target = i;
				}
			aipower = OfflineBrimeZaEightBallClientGamePlay.gamerule.getshottype() == EightBallShotType.FIRST_SHOT ? 1f : .5f;
			myVec d = vmath.vec_diff(myProgram.balls.ball[target].r, cue);
			aim(d.x, d.y);
			return;
		}
		if (inhand)
			OfflineBrimeZaEightBallMoveCueBall.setcueballpos(vmath.getTableCorFromCore(cue));
		myVec ghost = ghostball(target, pocket);
		aim(ghost.x - cue.x, ghost.y - cue.y);
	}

	/// <summary>
	/// The button of the pocket the virtual player will play the 8 into (the nearest to the 8 if
	/// none is open).
	/// </summary>
	public static int bestpocketfor8()
	{
		int target, pocket;
		myVec cue;
		float power;
		if (easiest(OfflineBrimeZaEightBallMoveCueBall.firstmove == 5, out target, out pocket, out cue, out power) == float.MaxValue)
			for (int p = 1; p <= 6; p++)
				if (pocket == 0 || vmath.vec_abs(vmath.vec_diff(POCKET[p], myProgram.balls.ball[8].r)) < vmath.vec_abs(vmath.vec_diff(POCKET[pocket], myProgram.balls.ball[8].r)))
					pocket = p;
		return BUTTON[pocket];
	}

	// A ball the virtual player may play: the 8 once on it, else not the 8 and of its group once
	// the groups are set.
	static bool mine(int i)
	{
		if (myProgram.balls.ball[i].in_game == 0)
			return false;
		if (OfflineBrimeZaEightBallClientGamePlay.endgameplayer2)
			return i == 8;
		if (i == 8)
			return false;
		return OfflineBrimeZaEightBallClientGamePlay.gamerule.getshottype() != EightBallShotType.SHOT_BALL_HAS_SPEC || OfflineBrimeZaEightBallClientGamePlay.selectballforsecondplayer == i < 8;
	}

	static myVec ghostball(int target, int pocket)
	{
		myVec t = myProgram.balls.ball[target].r;
		return vmath.vec_diff(t, vmath.vec_scale(vmath.vec_unit(vmath.vec_diff(POCKET[pocket], t)), 2 * vmath.D_OVER_2));
	}

	/// <summary>
	/// The easiest pot (its cost, MaxValue if none): the ball, the pocket (the called one if any),
	/// where the cue ball plays from and the power.
	/// </summary>
	static float easiest(bool inhand, out int target, out int pocket, out myVec cue, out float power)
	{
		float best = float.MaxValue;
		target = pocket = 0;
		cue = myProgram.balls.ball[0].r;
		power = 0;
		int called = OfflineBrimeZaCallHole.hasselectedhole == -1 ? 0 : BUTTON[OfflineBrimeZaCallHole.hasselectedhole];
		for (int i = 1; i < 16; i++)
		{
			if (!mine(i))
				continue;
			for (int p = 1; p <= 6; p++)
			{
				if (called != 0 && p != called)
					continue;
				myVec t = myProgram.balls.ball[i].r;
				myVec u = vmath.vec_unit(vmath.vec_diff(POCKET[p], t));
				myVec ghost = ghostball(i, p);
				float l2 = vmath.vec_abs(vmath.vec_diff(POCKET[p], t));
				// A side pocket takes a ball only from across the table.
				if ((p == 2 || p == 6) && Math.Abs(u.x) < .5f || !clear(t, POCKET[p], i))
					continue;
				myVec from = myProgram.balls.ball[0].r;
				if (inhand)
				{
					from = vmath.vec_diff(ghost, vmath.vec_scale(u, .25f));
					if (!vmath.checkingametable(vmath.getTableCorFromCore(from), OfflineBrimeZaClientMoveBall.Ball))
						continue;
				}
				myVec d = vmath.vec_diff(ghost, from);
				float l1 = vmath.vec_abs(d);
				float cos = vmath.vec_mul(d, u) / l1;
				if (cos < .35f || !clear(from, ghost, i))
					continue;
				float cost = (l1 + l2) / (cos * cos);
				if (cost < best)
				{
					best = cost;
					target = i;
					pocket = p;
					cue = from;
					// The object ball leaves at about the cue ball's speed times the cut's cosine; each
					// needs about 1.4 times the speed that rolls it its way.
					float v1 = 1.4f * (float)Math.Sqrt(.6f * (l2 + .2f)) / (.975f * cos);
					power = Math.Min(1f, 1.4f * (float)Math.Sqrt(v1 * v1 + .6f * l1) / 6f);
				}
			}
		}
		return best;
	}

	// No ball but the cue ball and the one played comes within a ball's width of the path a-b.
	static bool clear(myVec a, myVec b, int skip)
	{
		myVec e = vmath.vec_diff(b, a);
		for (int i = 1; i < 16; i++)
		{
			if (i == skip || myProgram.balls.ball[i].in_game == 0)
				continue;
			myVec r = myProgram.balls.ball[i].r;
			float s = Math.Max(0, Math.Min(1, vmath.vec_mul(vmath.vec_diff(r, a), e) / vmath.vec_mul(e, e)));
			if (vmath.vec_abs(vmath.vec_diff(r, vmath.vec_add(a, vmath.vec_scale(e, s)))) < 2 * vmath.D_OVER_2)
				return false;
		}
		return true;
	}
}
