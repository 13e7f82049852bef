/*
 * Keeps sixteen ball objects and their shadows in step with a ball simulation held in
 * OfflineBrimeZaAssemblyCSharp.myProgram and a frame log in OfflineBrimeZaPhysicCore. On the first
 * Update after OfflineBrimeZaControl.initcontrol is set, reStart loads the layout, either from
 * saved preferences or from a default Init, and places the visible balls. When
 * OfflineBrimeZaStick.stickshot appears, Update passes the shot values in the static fields to
 * PlayShot and starts the physics core. Later frames copy the newest logged frame onto the balls
 * until the core stops, and then the shot results go to the gameplay class. Static fields let
 * other scripts request a restart, a cue ball move or a cue ball reset.
 */
using UnityEngine;

public class OfflineBrimeZaClientMoveBall : MonoBehaviour
{
	public GameObject gameplayscript;

	/// <summary>
	/// Shared by index with the core's balls.ball array, where index 0 is the cue ball. OnEnable
	/// fills it from fixed scene paths.
	/// </summary>
	public static GameObject[] Ball = new GameObject[16];

	public static GameObject[] BallShadow = new GameObject[16];

	/// <summary>
	/// True for a ball that is hidden and skipped when drawing. reStart sets it for balls out of
	/// game (never ball 0), Update sets it when the log reports a ball out of game, and resetball0
	/// clears it for ball 0.
	/// </summary>
	public static bool[] flag = new bool[16];

	private Vector3[] startpos = new Vector3[16];

	private int anglecueballguide = 651;

	private float diameter = 0.6858f;

	private float magnitudemax = 200f;

	private string lines = string.Empty;

	private int balls_moving;

	private int count;

	/// <summary>
	/// Tracks how far into the physics log has been drawn. Each frame it is compared with
	/// OfflineBrimeZaPhysicCore.count to decide whether a new frame must be shown or the shot has
	/// finished.
	/// </summary>
	private int drawcount;

	private int draw;

	public static bool shoted;

	public static bool shotdeal;

	private int drawcycle;

	private bool phase1;

	private bool phase2;

	private Vector3 intersec1;

	private Vector3 intersec2;

	public static Vector3 pointnotfound;

	public static Vector3 pointfound;

	public static Vector3 pointdirdes;

	public static Vector3 pointdirref;

	public static Vector3 ballfound;

	public static Vector3 pointsource;

	private bool end;

	public static bool init;

	/// <summary>
	/// Request from other scripts to move the cue ball to
	/// OfflineBrimeZaEightBallClientGamePlay.cueballpos. Update honours it only while no shot is
	/// running.
	/// </summary>
	public static bool setposforcueball;

	public static bool getballfromhole;

	public static bool isrestart;

	private float kiemtravelau;

	public static float dx;

	public static float dy;

	public static float dz;

	public static float pw;

	public static float hitx;

	public static float hity;

	public static float cuex;

	public static float cuey;

	private const int MAX_ANGLE_DIVIDE = 1800;

	private void OnEnable()
	{
		// Static flags survive disabling, so they are cleared here. With init false, the next
		// Update waits for the control script and then runs reStart.
		resetstaticvar();
		init = false;
		for (int i = 0; i < 16; i++)
		{
			// GameObject.Find returns null when a path is missing, and later loops index these
			// arrays without checks, so the scene must hold all sixteen balls and all sixteen
			// shadows.
			Ball[i] = GameObject.Find("/Total/PelroDexObjectsForPlay/Balls/Ball" + i);
		}
		for (int j = 0; j < 16; j++)
		{
			BallShadow[j] = GameObject.Find("/Total/PelroDexObjectsForPlay/RootBg/Camera/ballshadow/ballshadow" + j);
		}
	}

	public static void setrestart()
	{
		isrestart = true;
	}

	/// <summary>
	/// Loads the ball layout into the core, hides balls that are out of game and places the rest
	/// with their shadows. It then clears the per-shot state and enables the gameplay object.
	/// Update calls it while init is false.
	/// </summary>
	private void reStart()
	{
		// The saved layout is used only for a virtual user when loadvirdata is 1 and
		// loadvirdatafirsttime is 0. Each key holds sixteen space-separated values. float.Parse or
		// int.Parse throws if a token is missing or malformed; for example, a string with fifteen
		// values throws IndexOutOfRangeException at index 15.
		if (UnityPluginForWindowsPhone.ShareNetWork.virtualuser && PlayerPrefs.GetInt("loadvirdata", 0) == 1 && PlayerPrefs.GetInt("loadvirdatafirsttime", 0) == 0)
		{
			string @string = PlayerPrefs.GetString("ballpositionx");
			string[] array = @string.Split(' ');
			float[] array2 = new float[16];
			float[] array3 = new float[16];
			int[] array4 = new int[16];
			for (int i = 0; i < 16; i++)
			{
				array2[i] = float.Parse(array[i].Trim());
			}
			string string2 = PlayerPrefs.GetString("ballpositiony");
			string[] array5 = string2.Split(' ');
			for (int j = 0; j < 16; j++)
			{
				array3[j] = float.Parse(array5[j].Trim());
			}
			string string3 = PlayerPrefs.GetString("ballingame");
			string[] array6 = string3.Split(' ');
			for (int k = 0; k < 16; k++)
			{
				array4[k] = int.Parse(array6[k].Trim());
			}
			if (array2 == null || array3 == null || array4 == null)
			{
				UnityPluginForWindowsPhone.ShareNetWork.session.setnullUDP();
			}
			OfflineBrimeZaAssemblyCSharp.myProgram.Init(null, null, true, array2, array3, array4);
		}
		else
		{
			OfflineBrimeZaAssemblyCSharp.myProgram.Init();
		}
		OfflineBrimeZaAssemblyCSharp.myProgram.resetballinformation();
		balls_moving = 0;
		for (int l = 0; l < 16; l++)
		{
			flag[l] = false;
		}
		// Starts at 1, so the cue ball is shown even when its in_game is 0.
		for (int m = 1; m < 16; m++)
		{
			if (OfflineBrimeZaAssemblyCSharp.myProgram.balls.ball[m].in_game == 0)
			{
				flag[m] = true;
			}
		}
		for (int n = 0; n < 16; n++)
		{
			startpos[n] = OfflineBrimeZaAssemblyCSharp.vmath.getTableCorFromCore(OfflineBrimeZaAssemblyCSharp.myProgram.balls.ball[n].r);
			if (!flag[n])
			{
				Ball[n].GetComponent<Renderer>().enabled = true;
				BallShadow[n].SetActive(true);
				Ball[n].transform.position = startpos[n];
				setShadowInitPos(n);
			}
			else
			{
				Ball[n].GetComponent<Renderer>().enabled = false;
				setInvisibleBallShadow(n);
			}
		}
		setposforcueball = false;
		drawcycle = 0;
		end = false;
		shoted = false;
		shotdeal = false;
		count = 0;
		drawcount = 0;
		isrestart = false;
		gameplayscript.SetActive(true);
		init = true;
	}

	public static void resetstaticvar()
	{
		shoted = (shotdeal = false);
		init = (setposforcueball = (isrestart = (getballfromhole = false)));
	}

	/// <summary>
	/// Puts the cue ball back on the table. It tries six table positions in order and takes the
	/// first one with no other in-game ball within 0.6858, the diameter field value. Each candidate
	/// sets the core position and the scene position as a pair.
	/// </summary>
	public static void resetball0()
	{
		Ball[0].GetComponent<Renderer>().enabled = true;
		OfflineBrimeZaAssemblyCSharp.myProgram.balls.ball[0].in_game = 1;
		OfflineBrimeZaAssemblyCSharp.myProgram.balls.ball[0].in_hole = 0;
		// Parks the core position before the tests. checkfreepos never looks at ball 0, so this
		// value does not affect them. If all six candidates are taken, the core keeps (10, 10, 0)
		// while the scene object keeps its old position.
		OfflineBrimeZaAssemblyCSharp.myProgram.balls.ball[0].r = OfflineBrimeZaAssemblyCSharp.vmath.vec_xyz(10f, 10f, 0f);
		if (checkfreepos(new Vector3(1.25f, 0f, 0f)))
		{
			OfflineBrimeZaAssemblyCSharp.myProgram.balls.ball[0].r = OfflineBrimeZaAssemblyCSharp.vmath.vec_xyz(0f, 0f, 0f);
			Ball[0].transform.position = new Vector3(1.25f, 0f, 0f);
		}
		else if (checkfreepos(new Vector3(-1.417f, 0f, 0f)))
		{
			OfflineBrimeZaAssemblyCSharp.myProgram.balls.ball[0].r = OfflineBrimeZaAssemblyCSharp.vmath.vec_xyz(-0.2667f, 0f, 0f);
			Ball[0].transform.position = new Vector3(-1.417f, 0f, 0f);
		}
		else if (checkfreepos(new Vector3(-0.528f, 0f, 0f)))
		{
			OfflineBrimeZaAssemblyCSharp.myProgram.balls.ball[0].r = OfflineBrimeZaAssemblyCSharp.vmath.vec_xyz(-0.1778f, 0f, 0f);
			Ball[0].transform.position = new Vector3(-0.528f, 0f, 0f);
		}
		else if (checkfreepos(new Vector3(1.25f, -2.667f, 0f)))
		{
			OfflineBrimeZaAssemblyCSharp.myProgram.balls.ball[0].r = OfflineBrimeZaAssemblyCSharp.vmath.vec_xyz(0f, -0.2667f, 0f);
			Ball[0].transform.position = new Vector3(1.25f, -2.667f, 0f);
		}
		else if (checkfreepos(new Vector3(1.25f, -3.556f, 0f)))
		{
			OfflineBrimeZaAssemblyCSharp.myProgram.balls.ball[0].r = OfflineBrimeZaAssemblyCSharp.vmath.vec_xyz(0f, -0.3556f, 0f);
			Ball[0].transform.position = new Vector3(1.25f, -3.556f, 0f);
		}
		else if (checkfreepos(new Vector3(1.25f, -5.334f, 0f)))
		{
			OfflineBrimeZaAssemblyCSharp.myProgram.balls.ball[0].r = OfflineBrimeZaAssemblyCSharp.vmath.vec_xyz(0f, -0.5334f, 0f);
			Ball[0].transform.position = new Vector3(1.25f, -5.334f, 0f);
		}
		// Clears motion so the placed cue ball starts at rest. It then syncs the shadow, gameplay
		// and click-manager copies of the cue ball position and rebuilds the aiming points around
		// it.
		OfflineBrimeZaAssemblyCSharp.myProgram.balls.ball[0].v = OfflineBrimeZaAssemblyCSharp.vmath.vec_xyz(0f, 0f, 0f);
		OfflineBrimeZaAssemblyCSharp.myProgram.balls.ball[0].w = OfflineBrimeZaAssemblyCSharp.vmath.vec_xyz(0f, 0f, 0f);
		BallShadow[0].SetActive(true);
		BallShadow[0].transform.position = changeZpos(Ball[0].transform.position);
		flag[0] = false;
		OfflineBrimeZaEightBallClientGamePlay.cueballpos = Ball[0].transform.position;
		OfflineBrimeZaClientClickManager.corcueball3d = OfflineBrimeZaEightBallClientGamePlay.cueballpos;
		OfflineBrimeZaAssemblyCSharp.vmath.initPointInCircle(MAX_ANGLE_DIVIDE, OfflineBrimeZaClientClickManager.CUR_MAGNITUDE, Ball[0].transform.position.x, Ball[0].transform.position.y, OfflineBrimeZaClientClickManager.alpha);
		getballfromhole = false;
		OfflineBrimeZaClientClickManager.firstendshot = true;
	}

	private void Update()
	{
		// Does nothing until OfflineBrimeZaControl.initcontrol is set, and then builds the first
		// layout.
		if (!init)
		{
			if (!OfflineBrimeZaControl.initcontrol)
			{
				return;
			}
			reStart();
			init = true;
		}
		// Skipped while a shot is pending or running, so the cue ball cannot be moved while the
		// physics core is working.
		if (setposforcueball && !shoted && !OfflineBrimeZaStick.stickshot && !OfflineBrimeZaStick.sticksend)
		{
			OfflineBrimeZaAssemblyCSharp.myProgram.balls.ball[0].r = OfflineBrimeZaAssemblyCSharp.vmath.getCoreCorFromGame(OfflineBrimeZaEightBallClientGamePlay.cueballpos);
			OfflineBrimeZaAssemblyCSharp.myProgram.balls.ball[0].v = OfflineBrimeZaAssemblyCSharp.vmath.vec_xyz(0f, 0f, 0f);
			OfflineBrimeZaAssemblyCSharp.myProgram.balls.ball[0].w = OfflineBrimeZaAssemblyCSharp.vmath.vec_xyz(0f, 0f, 0f);
			Ball[0].transform.position = OfflineBrimeZaEightBallClientGamePlay.cueballpos;
			BallShadow[0].transform.position = changeZpos(Ball[0].transform.position);
			setposforcueball = false;
			OfflineBrimeZaAssemblyCSharp.vmath.initPointInCircle(MAX_ANGLE_DIVIDE, OfflineBrimeZaClientClickManager.CUR_MAGNITUDE, Ball[0].transform.position.x, Ball[0].transform.position.y, OfflineBrimeZaClientClickManager.alpha);
		}
		// Starts a shot only once, because shoted blocks re-entry until the shot ends. The core
		// cue ball position comes from cuex and cuey, and the shot is saved before PlayShot. The
		// core is then marked as running with count 0, so drawing waits for the first logged
		// frame.
		if (!shoted && OfflineBrimeZaStick.stickshot)
		{
			kiemtravelau = Time.time;
			shotdeal = true;
			shoted = true;
			OfflineBrimeZaEightBallClientGamePlay.setparabeforeshot();
			OfflineBrimeZaEightBallClientGamePlay.needinvisiblecallhole = true;
			OfflineBrimeZaClientClickManager.setInvisibleAll();
			OfflineBrimeZaAssemblyCSharp.myProgram.resetballinformation();
			OfflineBrimeZaAssemblyCSharp.myProgram.balls.ball[0].r = new OfflineBrimeZaAssemblyCSharp.myVec(cuex, cuey, 0f);
			if (OfflineBrimeZaAssemblyCSharp.myProgram.balls.ball[0].in_game == 0)
			{
				OfflineBrimeZaAssemblyCSharp.myProgram.balls.ball[0].in_game = 1;
			}
			OfflineBrimeZaEightBallClientGamePlay.saveshootinfo(dx, dy, dz, pw, hitx, hity, cuex, cuey);
			OfflineBrimeZaAssemblyCSharp.myProgram.PlayShot(dx, dy, dz, pw, hitx, hity);
			OfflineBrimeZaPhysicCore.runflag = true;
			OfflineBrimeZaPhysicCore.balls_moving = 1;
			OfflineBrimeZaPhysicCore.count = 0;
			drawcount = 0;
			OfflineBrimeZaStick.stickshot = false;
			OfflineBrimeZaHitPoint.needreset = true;
		}
		// There is nothing to draw until the core has logged at least one frame. After a shot
		// ends, count is -1, which also returns here.
		if (!shoted || OfflineBrimeZaPhysicCore.count <= 0)
		{
			return;
		}
		// Only the newest logged frame, count - 1, is drawn. Frames the renderer fell behind on
		// are skipped, and the rotation is scaled by the number skipped so the spin keeps up.
		if (drawcount < OfflineBrimeZaPhysicCore.count)
		{
			for (int i = 0; i < 16; i++)
			{
				if (flag[i])
				{
					continue;
				}
				if (OfflineBrimeZaPhysicCore.balllog[OfflineBrimeZaPhysicCore.count - 1].ingame[i] != 0)
				{
					Ball[i].transform.position = OfflineBrimeZaPhysicCore.balllog[OfflineBrimeZaPhysicCore.count - 1].ballstatpos[i];
					BallShadow[i].transform.position = new Vector3(OfflineBrimeZaPhysicCore.balllog[OfflineBrimeZaPhysicCore.count - 1].ballstatpos[i].x, OfflineBrimeZaPhysicCore.balllog[OfflineBrimeZaPhysicCore.count - 1].ballstatpos[i].y, -1f);
					// The rotation factor is count - 1 - drawcount, with a floor of 1. For
					// example, count 5 and drawcount 0 gives 4 times the logged rotation. A repeat
					// draw of the same frame gives 0, which takes this branch and turns the ball
					// once.
					if (OfflineBrimeZaPhysicCore.count - 1 - drawcount <= 1)
					{
						Ball[i].transform.Rotate((0f - OfflineBrimeZaPhysicCore.balllog[OfflineBrimeZaPhysicCore.count - 1].ballstatrotate[i].x) * 1.25f, (0f - OfflineBrimeZaPhysicCore.balllog[OfflineBrimeZaPhysicCore.count - 1].ballstatrotate[i].y) * 1.25f, (0f - OfflineBrimeZaPhysicCore.balllog[OfflineBrimeZaPhysicCore.count - 1].ballstatrotate[i].z) * 1.25f, Space.World);
					}
					else
					{
						Ball[i].transform.Rotate((0f - OfflineBrimeZaPhysicCore.balllog[OfflineBrimeZaPhysicCore.count - 1].ballstatrotate[i].x) * (float)(OfflineBrimeZaPhysicCore.count - 1 - drawcount) * 1.25f, (0f - OfflineBrimeZaPhysicCore.balllog[OfflineBrimeZaPhysicCore.count - 1].ballstatrotate[i].y) * (float)(OfflineBrimeZaPhysicCore.count - 1 - drawcount) * 1.25f, (0f - OfflineBrimeZaPhysicCore.balllog[OfflineBrimeZaPhysicCore.count - 1].ballstatrotate[i].z) * (float)(OfflineBrimeZaPhysicCore.count - 1 - drawcount) * 1.25f, Space.World);
					}
					continue;
				}
				// The log says this ball left play, so it is hidden and skipped in later frames.
				flag[i] = true;
				Ball[i].GetComponent<Renderer>().enabled = false;
				setInvisibleBallShadow(i);
			}
			// The first draw of a frame sets drawcount to count - 1. If count has not grown by the
			// next frame, the same frame is drawn once more and drawcount reaches count. Example:
			// count 5 with drawcount 0 draws frame 4 and sets 4; the next frame, still at count 5,
			// draws frame 4 again and sets 5.
			if (drawcount == OfflineBrimeZaPhysicCore.count - 1)
			{
				drawcount = OfflineBrimeZaPhysicCore.count;
			}
			else
			{
				drawcount = OfflineBrimeZaPhysicCore.count - 1;
			}
		}
		else if (!OfflineBrimeZaPhysicCore.runflag)
		{
			// Reached once every logged frame has been drawn and the core has cleared runflag. The
			// shot ends here, count -1 stops further drawing, and the core's shot results are
			// passed to the gameplay class.
			end = true;
			setposforcueball = false;
			shoted = false;
			OfflineBrimeZaPhysicCore.count = -1;
			drawcount = 0;
			OfflineBrimeZaEightBallClientGamePlay.setparaaftershot(OfflineBrimeZaAssemblyCSharp.myProgram.ballfirsttouch, OfflineBrimeZaAssemblyCSharp.myProgram.newballinhole, OfflineBrimeZaAssemblyCSharp.myProgram.ball0inhole, OfflineBrimeZaAssemblyCSharp.myProgram.numberballinhole, OfflineBrimeZaAssemblyCSharp.myProgram.ball8inhole, OfflineBrimeZaAssemblyCSharp.myProgram.bih, OfflineBrimeZaAssemblyCSharp.myProgram.numberballinwall, OfflineBrimeZaAssemblyCSharp.myProgram.smallballinwall, OfflineBrimeZaAssemblyCSharp.myProgram.bigballinwall, OfflineBrimeZaAssemblyCSharp.myProgram.holeball8in, OfflineBrimeZaAssemblyCSharp.myProgram.numberballouttable, OfflineBrimeZaAssemblyCSharp.myProgram.bot);
		}
	}

	/// <summary>
	/// Zeroes v and w of every core ball and leaves their positions unchanged.
	/// </summary>
	private void stopcore()
	{
		for (int i = 0; i < 16; i++)
		{
			OfflineBrimeZaAssemblyCSharp.myProgram.balls.ball[i].v = OfflineBrimeZaAssemblyCSharp.vmath.vec_xyz(0f, 0f, 0f);
			OfflineBrimeZaAssemblyCSharp.myProgram.balls.ball[i].w = OfflineBrimeZaAssemblyCSharp.vmath.vec_xyz(0f, 0f, 0f);
		}
	}

	/// <summary>
	/// Calls resetb and then writes sixteen core positions, so both arrays need at least sixteen
	/// entries. Only the core is changed here.
	/// </summary>
	public static void setposforallball(float[] posx, float[] posy)
	{
		OfflineBrimeZaAssemblyCSharp.myProgram.resetb();
		for (int i = 0; i < 16; i++)
		{
			OfflineBrimeZaAssemblyCSharp.myProgram.balls.ball[i].r = OfflineBrimeZaAssemblyCSharp.vmath.vec_xyz(posx[i], posy[i], 0f);
		}
	}

	/// <summary>
	/// Also sets in_game for each ball from ingame, which likewise needs sixteen entries.
	/// </summary>
	public static void setposforallball(float[] posx, float[] posy, int[] ingame)
	{
		OfflineBrimeZaAssemblyCSharp.myProgram.resetb();
		for (int i = 0; i < 16; i++)
		{
			OfflineBrimeZaAssemblyCSharp.myProgram.balls.ball[i].r = OfflineBrimeZaAssemblyCSharp.vmath.vec_xyz(posx[i], posy[i], 0f);
			OfflineBrimeZaAssemblyCSharp.myProgram.balls.ball[i].in_game = ingame[i];
		}
	}

	private void setShadowInitPos(int i)
	{
		BallShadow[i].transform.position = changeZpos(Ball[i].transform.position);
	}

	/// <summary>
	/// Shadows sit at z -1 with the ball's x and y, matching the shadow placement in Update.
	/// </summary>
	public static Vector3 changeZpos(Vector3 vecin)
	{
		return new Vector3(vecin.x, vecin.y, -1f);
	}

	public static void setVisibleAllBallAndShadow(bool bl)
	{
		for (int i = 0; i < 16; i++)
		{
			BallShadow[i].SetActive(bl);
			Ball[i].GetComponent<Renderer>().enabled = bl;
		}
	}

	public void setInvisibleBallShadow(int i)
	{
		BallShadow[i].SetActive(false);
	}

	/// <summary>
	/// Tests only balls 1 to 15 that are in game, comparing their table-space distance from vecin
	/// with 0.6858. The cue ball itself is never tested. Returns true when no tested ball is that
	/// close.
	/// </summary>
	public static bool checkfreepos(Vector3 vecin)
	{
		bool result = true;
		for (int i = 1; i < 16; i++)
		{
			if (OfflineBrimeZaAssemblyCSharp.myProgram.balls.ball[i].in_game != 0 && OfflineBrimeZaAssemblyCSharp.vmath.magnitude(OfflineBrimeZaAssemblyCSharp.vmath.getTableCorFromCore(OfflineBrimeZaAssemblyCSharp.myProgram.balls.ball[i].r), vecin) < 0.6858f)
			{
				result = false;
				break;
			}
		}
		return result;
	}
}
