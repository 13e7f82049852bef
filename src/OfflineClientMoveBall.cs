/*
 * Drives an offline pool table by keeping 16 ball objects and their shadows in step with the
 * physics core in myProgram, and also runs the in-game menu, sound toggle and a paged list of the
 * player's owned cue sticks. Start fills the static Ball and BallShadow arrays and reStart lays
 * the balls out from the core's positions. Each Update first restores a potted cue ball, then
 * consumes one stick-list flag, applies a manual cue placement, and starts a shot when
 * OfflineStick.stickshot is raised. While balls move it steps the core once per frame, copies
 * positions to the scene, and hands the shot results to OfflineEightBallClientGamePlay. Other
 * classes talk to it through its public static fields.
 */
using System;
using System.Collections;
using OfflineAssemblyCSharp;
using myProgram = OfflineLowAIAssemblyCSharp.myProgram;
using UnityEngine;
using UnityPluginForWindowsPhone;

public class OfflineClientMoveBall : MonoBehaviour
{
    /// <summary>
    /// Passed as the first argument to vmath.initPointInCircle every time the cue ball is placed,
    /// whether by respawn or by manual placement.
    /// </summary>
    private const int MAX_ANGLE_DIVIDE = 1800;

    public GameObject sMenu;
    public GameObject sFrameMenu;
    public GameObject pivotmenuon;
    public GameObject pivotmenuoff;
    public GameObject CameraNgui;
    public GameObject sDialog;
    public GameObject FrameStick;
    public GameObject ButtonMusic;

    private bool ismuathanhcong;
    private bool ismualoi;
    private bool issudungthanhcong;
    private string messmuathanhcong;
    private string messmualoi;

    /// <summary>
    /// Set by callbuystick: numstick is the chosen list index and the three flags record the
    /// outcome. Update reads and clears them on a later frame.
    /// </summary>
    public static int numstick;
    public static bool isdasudung;
    public static bool issudung;
    public static bool ismua;

    /// <summary>
    /// Shared by the Escape-key branch of Update and by CallMenu/CallCloseMenu, so both paths agree
    /// on whether sFrameMenu is slid in.
    /// </summary>
    private bool ismenu;
    /// <summary>
    /// Holds the shop item clones made by initbuystick so ClearStickItems can destroy them. It is
    /// recreated in reStart, which Start calls before any UI handler can run.
    /// </summary>
    private ArrayList arrItemStick;

    public GameObject itemstick1;
    public GameObject itemstick2;
    public GameObject StickGrid;
    public GameObject maincamera;
    public GameObject nguicamera;

    /// <summary>
    /// 1 while the last proceed_dt call reported motion and 0 once the core has settled.
    /// </summary>
    private int balls_moving;
    /// <summary>
    /// count is the number of physics steps that still reported motion, drawcount is the number of
    /// frames copied to the scene, and a shot's display ends when drawcount catches up with count.
    /// </summary>
    private int count;
    private int drawcount;
    private int draw;

    /// <summary>
    /// shoted stays true from the start of a shot until rendering finishes, which blocks a second
    /// shot from starting. shotdeal is set at shot start and cleared only by resetstaticvar.
    /// </summary>
    public static bool shoted;
    public static bool shotdeal;

    private int drawcycle;
    /// <summary>
    /// phase2 is true while the core is being stepped. phase1 becomes true once the balls stop,
    /// which halts copying positions to the scene.
    /// </summary>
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

    /// <summary>
    /// Set when a shot's rendering completes and cleared again by reStart.
    /// </summary>
    private bool end;
    /// <summary>
    /// True while the stick list is open, so CallSelectStick acts as a toggle.
    /// </summary>
    private bool isshowstick;

    /// <summary>
    /// init becomes true at the end of reStart. setposforcueball and getballfromhole are requests
    /// from other classes that Update handles once and clears.
    /// </summary>
    public static bool init;
    public static bool setposforcueball;
    public static bool getballfromhole;
    public static bool isrestart;

    /// <summary>
    /// Records Time.time at the moment a shot starts.
    /// </summary>
    private float kiemtravelau;

    /// <summary>
    /// Shot inputs written by other classes and read only when a shot starts. dx..hity go straight
    /// into myProgram.PlayShot, and cuex/cuey give the cue ball position in table coordinates.
    /// </summary>
    public static float dx;
    public static float dy;
    public static float dz;
    public static float pw;
    public static float hitx;
    public static float hity;
    public static float cuex;
    public static float cuey;

    public GameObject sFrameMessage;
    public GameObject stvMessage;
    public GameObject sPivotOnMessage;
    public GameObject sPivotOffMessage;
    public GameObject sStreem;
    public GameObject sVolume;
    public GameObject spivotvolumeon;
    public GameObject spivotvolumeoff;

    /// <summary>
    /// t counts the items placed on the current stick page (0 to 2). numminstick and nummaxstick
    /// are the list indices in the top and bottom slots, and numstickshop is the last index placed.
    /// </summary>
    private int t;
    private int numstickshop;
    private int nummaxstick;
    private int numminstick;
    /// <summary>
    /// First and last list indices of owned sticks the player's level allows, found by
    /// getminmaxstick. They bound the paging buttons.
    /// </summary>
    private int minstick;
    private int maxstick;

    /// <summary>
    /// Table-space start position of each ball, computed in reStart from the core coordinates.
    /// </summary>
    private Vector3[] startpos = new Vector3[16];
    /// <summary>
    /// flag[i] true means ball i is off the table and hidden. The render loop skips it until the
    /// cue-ball respawn clears flag[0].
    /// </summary>
    private bool[] flag = new bool[16];
    private int anglecueballguide = 651;
    private float diameter = 0.6858f;
    private float magnitudemax = 200f;
    private string lines = string.Empty;

    /// <summary>
    /// Index 0 is the cue ball, as the respawn code and checkfreepos (which scans 1..15) show. The
    /// arrays are static so static helpers such as setVisibleAllBallAndShadow can reach them, but
    /// they hold nothing until Start has run.
    /// </summary>
    public static GameObject[] Ball = new GameObject[16];
    public static GameObject[] BallShadow = new GameObject[16];

    private void Start()
    {
        init = false;
        numstickshop = 0;
        // Objects are looked up by full scene path. GameObject.Find returns null for a missing
        // path, and reStart would then throw on the first access.
        for (int i = 0; i < 16; i++)
        {
            Ball[i] = GameObject.Find("/Total/PelroDexObjectsForPlay/Balls/Ball" + i);
        }
        for (int i = 0; i < 16; i++)
        {
            BallShadow[i] = GameObject.Find("/Total/PelroDexObjectsForPlay/RootBg/Camera/ballshadow/ballshadow" + i);
        }
        // Must come after both lookup loops, because reStart enables renderers and moves every
        // ball and shadow.
        reStart();
        ismenu = false;
    }

    public static void setrestart()
    {
        isrestart = true;
    }

    /// <summary>
    /// Resets the core with myProgram.Init and rebuilds the scene from it. Balls the core marks out
    /// of game are hidden, the rest are placed, and all shot-state counters and flags are cleared.
    /// </summary>
    private void reStart()
    {
        // getminmaxstick reads the player's level and owned-stick string, so it runs only when a
        // player exists.
        if (ShareNetWork.player != null)
        {
            getminmaxstick();
        }
        getballfromhole = false;
        isshowstick = false;
        arrItemStick = new ArrayList();
        myProgram.Init();
        balls_moving = 0;

        for (int i = 0; i < 16; i++)
        {
            flag[i] = false;
        }
        // Starts at 1, so the cue ball is never hidden here even if the core marks it out of game.
        for (int i = 1; i < 16; i++)
        {
            if (myProgram.balls.ball[i].in_game == 0)
            {
                flag[i] = true;
            }
        }
        for (int i = 0; i < 16; i++)
        {
            startpos[i] = vmath.getTableCorFromCore(myProgram.balls.ball[i].r);
            if (!flag[i])
            {
                Ball[i].GetComponent<Renderer>().enabled = true;
                BallShadow[i].SetActive(true);
                Ball[i].transform.position = startpos[i];
                setShadowInitPos(i);
            }
            else
            {
                Ball[i].GetComponent<Renderer>().enabled = false;
                setInvisibleBallShadow(i);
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
        init = true;

        // Only sets the sprites and slider to match the current ShareNetWork.isMusic. Nothing is
        // toggled or saved, unlike CallSound.
        if (!ShareNetWork.isMusic)
        {
            ButtonMusic.GetComponent<UISprite>().spriteName = "rung_run";
            sVolume.GetComponent<UISprite>().spriteName = "sound_off";
            sStreem.transform.position = spivotvolumeoff.transform.position;
        }
        else
        {
            ButtonMusic.GetComponent<UISprite>().spriteName = "rung";
            sVolume.GetComponent<UISprite>().spriteName = "sound";
            sStreem.transform.position = spivotvolumeon.transform.position;
        }
    }

    /// <summary>
    /// The 3-second wait starts as soon as the 1-second slide-in begins, so the message rests fully
    /// shown for about 2 seconds before sliding out.
    /// </summary>
    private IEnumerator CallMessage()
    {
        iTween.MoveTo(sFrameMessage, sPivotOnMessage.transform.position, 1f);
        yield return new WaitForSeconds(3f);
        iTween.MoveTo(sFrameMessage, sPivotOffMessage.transform.position, 1f);
    }

    /// <summary>
    /// Clears only the shot and placement statics. The stick-list flags and the ball arrays are
    /// left as they are.
    /// </summary>
    public static void resetstaticvar()
    {
        shoted = shotdeal = false;
        isrestart = getballfromhole = setposforcueball = init = false;
    }

    /// <summary>
    /// Order matters: cue respawn, then one stick-list flag (which ends the frame early), then
    /// manual cue placement, shot start, menu key, one physics step, rendering, and phase
    /// bookkeeping.
    /// </summary>
    private void Update()
    {
        if (getballfromhole)
        {
            Ball[0].GetComponent<Renderer>().enabled = true;
            myProgram.balls.ball[0].in_game = 1;
            myProgram.balls.ball[0].in_hole = 0;
            // The cue ball is first parked at core (10,10,0). If none of the six candidate spots
            // below is free, it stays there and its transform is not moved.
            myProgram.balls.ball[0].r = vmath.vec_xyz(10f, 10f, 0f);

            // Candidates are tried in order. Table position relates to core position as x =
            // 10*core.x + 1.25 and y = 10*core.y, so core (-0.2667,0) gives -2.667+1.25 = -1.417
            // and core (0,-0.5334) gives (1.25,-5.334).
            if (checkfreepos(new Vector3(1.25f, 0f, 0f)))
            {
                myProgram.balls.ball[0].r = vmath.vec_xyz(0f, 0f, 0f);
                Ball[0].transform.position = new Vector3(1.25f, 0f, 0f);
            }
            else if (checkfreepos(new Vector3(-1.417f, 0f, 0f)))
            {
                myProgram.balls.ball[0].r = vmath.vec_xyz(-0.2667f, 0f, 0f);
                Ball[0].transform.position = new Vector3(-1.417f, 0f, 0f);
            }
            else if (checkfreepos(new Vector3(-0.528f, 0f, 0f)))
            {
                myProgram.balls.ball[0].r = vmath.vec_xyz(-0.1778f, 0f, 0f);
                Ball[0].transform.position = new Vector3(-0.528f, 0f, 0f);
            }
            else if (checkfreepos(new Vector3(1.25f, -2.667f, 0f)))
            {
                myProgram.balls.ball[0].r = vmath.vec_xyz(0f, -0.2667f, 0f);
                Ball[0].transform.position = new Vector3(1.25f, -2.667f, 0f);
            }
            else if (checkfreepos(new Vector3(1.25f, -3.556f, 0f)))
            {
                myProgram.balls.ball[0].r = vmath.vec_xyz(0f, -0.3556f, 0f);
                Ball[0].transform.position = new Vector3(1.25f, -3.556f, 0f);
            }
            else if (checkfreepos(new Vector3(1.25f, -5.334f, 0f)))
            {
                myProgram.balls.ball[0].r = vmath.vec_xyz(0f, -0.5334f, 0f);
                Ball[0].transform.position = new Vector3(1.25f, -5.334f, 0f);
            }

            // Zeroing velocity and spin makes the respawned ball rest until the next shot.
            myProgram.balls.ball[0].v = vmath.vec_xyz(0f, 0f, 0f);
            myProgram.balls.ball[0].w = vmath.vec_xyz(0f, 0f, 0f);
            BallShadow[0].SetActive(true);
            BallShadow[0].transform.position = changeZpos(Ball[0].transform.position);
            // Clearing the flag lets the render loop draw the cue ball again.
            flag[0] = false;
            OfflineEightBallClientGamePlay.cueballpos = Ball[0].transform.position;
            OfflineClientClickManager.corcueball3d = OfflineEightBallClientGamePlay.cueballpos;
            // Rebuilds the aiming points around the new cue position, using the click manager's
            // current magnitude and angle.
            vmath.initPointInCircle(MAX_ANGLE_DIVIDE, OfflineClientClickManager.CUR_MAGNITUDE, Ball[0].transform.position.x, Ball[0].transform.position.y, OfflineClientClickManager.alpha);
            getballfromhole = false;
            OfflineClientClickManager.firstendshot = true;
        }

        // Only one of these flags is consumed per frame, in this order. If several are set
        // together, they are handled on successive frames.
        if (ismua)
        {
            ismua = false;
            return;
        }
        if (isdasudung)
        {
            isdasudung = false;
            CallCloseDialogStick();
            return;
        }
        if (issudung)
        {
            issudung = false;
            // Stores the chosen stick id in the active player's slot, and isdoistick tells the
            // gameplay class a change happened.
            if (OfflineEightBallClientGamePlay.player1)
            {
                OfflineEightBallClientGamePlay.idp1 = ShareNetWork.arrStick[numstick].id;
            }
            else
            {
                OfflineEightBallClientGamePlay.idp2 = ShareNetWork.arrStick[numstick].id;
            }
            OfflineEightBallClientGamePlay.isdoistick = true;
            CallCloseDialogStick();
            return;
        }
        if (issudungthanhcong)
        {
            issudungthanhcong = false;
            CallStickShop();
            return;
        }

        // Another class has placed the cue ball at cueballpos. The core position is converted from
        // it and the ball is brought to rest.
        if (setposforcueball)
        {
            myProgram.balls.ball[0].r = vmath.getCoreCorFromGame(OfflineEightBallClientGamePlay.cueballpos);
            myProgram.balls.ball[0].v = vmath.vec_xyz(0f, 0f, 0f);
            myProgram.balls.ball[0].w = vmath.vec_xyz(0f, 0f, 0f);
            Ball[0].transform.position = OfflineEightBallClientGamePlay.cueballpos;
            BallShadow[0].transform.position = changeZpos(Ball[0].transform.position);
            setposforcueball = false;
            vmath.initPointInCircle(MAX_ANGLE_DIVIDE, OfflineClientClickManager.CUR_MAGNITUDE, Ball[0].transform.position.x, Ball[0].transform.position.y, OfflineClientClickManager.alpha);
        }

        // Starts at most one stroke: shoted stays true until rendering ends, and stickshot is
        // cleared below.
        if (!shoted && OfflineStick.stickshot)
        {
            kiemtravelau = Time.time;
            shotdeal = true;
            shoted = true;
            OfflineEightBallClientGamePlay.setparabeforeshot();
            OfflineEightBallClientGamePlay.needinvisiblecallhole = true;
            OfflineClientClickManager.cuestick.SetActive(false);
            // Ball information is reset before the cue position is written, so PlayShot starts
            // from cuex/cuey converted to core coordinates.
            myProgram.resetballinformation();
            myProgram.balls.ball[0].r = vmath.getCoreCorFromGame(new Vector3(cuex, cuey, 0f));
            if (myProgram.balls.ball[0].in_game == 0)
            {
                myProgram.balls.ball[0].in_game = 1;
            }
            myProgram.PlayShot(dx, dy, dz, pw, hitx, hity);
            // Setting balls_moving and phase2 here lets the first physics step run in this same
            // frame, and phase1 false lets rendering begin.
            balls_moving = 1;
            draw = 0;
            count = 0;
            drawcount = 0;
            phase1 = false;
            phase2 = true;
            drawcycle = 1;
            OfflineStick.stickshot = false;
            OfflineHitPoint.needreset = true;
        }

        // Same toggle as CallMenu/CallCloseMenu, but it also switches sMenu's collider and leaves
        // batmes and the stick items untouched.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (!ismenu)
            {
                ismenu = true;
                CameraNgui.GetComponent<BoxCollider>().enabled = true;
                sMenu.GetComponent<BoxCollider>().enabled = false;
                iTween.MoveTo(sFrameMenu, pivotmenuon.transform.position, 1.2f);
            }
            else
            {
                ismenu = false;
                sMenu.GetComponent<BoxCollider>().enabled = true;
                CameraNgui.GetComponent<BoxCollider>().enabled = false;
                iTween.MoveTo(sFrameMenu, pivotmenuoff.transform.position, 0.6f);
            }
        }

        // draw % 1 is 0 for every integer, so while the shot is live exactly one 0.012 step runs
        // per frame.
        if (balls_moving == 1 && phase2 && draw % 1 == 0)
        {
            balls_moving = myProgram.proceed_dt(myProgram.balls, myProgram.walls, 0.012f);
            if (balls_moving == 1)
            {
                count++;
            }
        }

        // Because count grows only on steps that still report motion, drawcount trails it by one
        // each moving frame. On the frame the core reports a stop, the two are equal and the else
        // branch closes the shot.
        if (!phase1 && shoted && draw % 1 == 0)
        {
            if (drawcount < count)
            {
                for (int i = 0; i < 16; i++)
                {
                    if (flag[i])
                    {
                        continue;
                    }
                    if (myProgram.balls.ball[i].in_game != 0)
                    {
                        // Core to table: core (0.1,-0.2,0) becomes (2.25,-2,0), and the shadow
                        // keeps x and y on the z = -1 plane.
                        float x = 10f * myProgram.balls.ball[i].r.x + 1.25f;
                        float y = 10f * myProgram.balls.ball[i].r.y;
                        Ball[i].transform.position = new Vector3(x, y, 10f * myProgram.balls.ball[i].r.z);
                        BallShadow[i].transform.position = new Vector3(x, y, -1f);
                        // Transform.Rotate takes degrees, so the negated spin components are
                        // applied as degrees per frame.
                        Ball[i].transform.Rotate(-myProgram.balls.ball[i].w.x, -myProgram.balls.ball[i].w.y, -myProgram.balls.ball[i].w.z, Space.Self);
                    }
                    else
                    {
                        flag[i] = true;
                        Ball[i].GetComponent<Renderer>().enabled = false;
                        setInvisibleBallShadow(i);
                    }
                }
                drawcount++;
            }
            else
            {
                end = true;
                // Hands every shot outcome the core gathered to the gameplay class, then clears
                // shoted so the next stroke can start.
                OfflineEightBallClientGamePlay.setparaaftershot(myProgram.ballfirsttouch, myProgram.newballinhole, myProgram.ball0inhole, myProgram.numberballinhole, myProgram.ball8inhole, myProgram.bih, myProgram.numberballinwall, myProgram.smallballinwall, myProgram.bigballinwall, myProgram.holeball8in);
                shoted = false;
            }
        }

        // Once the core has settled, stepping stops and rendering stops for good until the next
        // shot resets both phases.
        if (balls_moving == 0 && phase2)
        {
            phase2 = false;
        }
        if (balls_moving == 0 && !phase1)
        {
            phase1 = true;
        }
        if (phase2)
        {
            draw++;
        }
    }

    /// <summary>
    /// Stops motion in the core only. Positions and the scene objects are not changed.
    /// </summary>
    private void stopcore()
    {
        for (int i = 0; i < 16; i++)
        {
            myProgram.balls.ball[i].v = vmath.vec_xyz(0f, 0f, 0f);
            myProgram.balls.ball[i].w = vmath.vec_xyz(0f, 0f, 0f);
        }
    }

    /// <summary>
    /// Values are core coordinates with z 0. Both arrays need at least 16 entries, or indexing
    /// throws after resetb has already run.
    /// </summary>
    public static void setposforallball(float[] posx, float[] posy)
    {
        myProgram.resetb();
        for (int i = 0; i < 16; i++)
        {
            myProgram.balls.ball[i].r = vmath.vec_xyz(posx[i], posy[i], 0f);
        }
    }

    /// <summary>
    /// Same as above, and also writes each ball's in_game value, so ingame needs 16 entries too.
    /// </summary>
    public static void setposforallball(float[] posx, float[] posy, int[] ingame)
    {
        myProgram.resetb();
        for (int i = 0; i < 16; i++)
        {
            myProgram.balls.ball[i].r = vmath.vec_xyz(posx[i], posy[i], 0f);
            myProgram.balls.ball[i].in_game = ingame[i];
        }
    }

    private void setShadowInitPos(int i)
    {
        BallShadow[i].transform.position = changeZpos(Ball[i].transform.position);
    }

    /// <summary>
    /// Puts a point on the shadow plane at z = -1, the same depth the render loop uses.
    /// </summary>
    public Vector3 changeZpos(Vector3 vecin)
    {
        return new Vector3(vecin.x, vecin.y, -1f);
    }

    /// <summary>
    /// Depends on Start having filled the static arrays; before that every element is null.
    /// </summary>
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
    /// A spot is free when no in-game object ball's centre lies within 0.6858 table units. For
    /// example, a ball at core (0,0) sits at table (1.25,0), so candidate (1.25,0) is at distance 0
    /// and rejected. The cue ball is not checked.
    /// </summary>
    public bool checkfreepos(Vector3 vecin)
    {
        for (int i = 1; i < 16; i++)
        {
            if (myProgram.balls.ball[i].in_game != 0
                && vmath.magnitude(vmath.getTableCorFromCore(myProgram.balls.ball[i].r), vecin) < 0.6858f)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Maps a world point seen by maincamera through screen space into nguicamera's world space, so
    /// UI can line up with a scene object.
    /// </summary>
    private Vector3 changecameracor(Vector3 vecin)
    {
        Vector3 screenPoint = maincamera.GetComponent<Camera>().WorldToScreenPoint(vecin);
        return nguicamera.GetComponent<Camera>().ScreenToWorldPoint(screenPoint);
    }

    /// <summary>
    /// Opening the menu also hides the stick list and clears batmes. A second call closes it
    /// instead.
    /// </summary>
    public void CallMenu()
    {
        if (!ismenu)
        {
            ismenu = true;
            OfflineEightBallClientGamePlay.batmes = false;
            ClearStickItems();
            FrameStick.SetActive(false);
            CameraNgui.GetComponent<BoxCollider>().enabled = true;
            iTween.MoveTo(sFrameMenu, pivotmenuon.transform.position, 1.2f);
        }
        else
        {
            CallCloseMenu();
        }
    }

    /// <summary>
    /// Does nothing when the menu is already closed, so it is safe to call from CallSelectStick in
    /// any state.
    /// </summary>
    public void CallCloseMenu()
    {
        if (ismenu)
        {
            ismenu = false;
            OfflineEightBallClientGamePlay.batmes = true;
            CameraNgui.GetComponent<BoxCollider>().enabled = false;
            iTween.MoveTo(sFrameMenu, pivotmenuoff.transform.position, 0.6f);
        }
    }

    /// <summary>
    /// Closes the menu and turns off both colliders and batmes before showing sDialog.
    /// CallCloseDiaog restores them.
    /// </summary>
    public void CallBack()
    {
        CallCloseMenu();
        sMenu.GetComponent<BoxCollider>().enabled = false;
        CameraNgui.GetComponent<BoxCollider>().enabled = false;
        OfflineEightBallClientGamePlay.batmes = false;
        sDialog.SetActive(true);
    }

    /// <summary>
    /// Flips ShareNetWork.isMusic and saves it in PlayerPrefs under "settingmusic" as "0" or "1".
    /// </summary>
    public void CallSound()
    {
        if (ShareNetWork.isMusic)
        {
            ButtonMusic.GetComponent<UISprite>().spriteName = "rung_un";
            sVolume.GetComponent<UISprite>().spriteName = "sound_off";
            sStreem.transform.position = spivotvolumeoff.transform.position;
            PlayerPrefs.SetString("settingmusic", "0");
            ShareNetWork.isMusic = false;
        }
        else
        {
            ButtonMusic.GetComponent<UISprite>().spriteName = "rung";
            sVolume.GetComponent<UISprite>().spriteName = "sound";
            sStreem.transform.position = spivotvolumeon.transform.position;
            PlayerPrefs.SetString("settingmusic", "1");
            ShareNetWork.isMusic = true;
        }
    }

    /// <summary>
    /// Ignored once the game is finished. Otherwise it closes the dialog and stamps quittime for
    /// the gameplay class.
    /// </summary>
    public void CallQuit()
    {
        if (OfflineEightBallClientGamePlay.isfinished)
        {
            return;
        }
        CallCloseDiaog();
        OfflineEightBallClientGamePlay.quittime = Time.time;
    }

    public void CallCloseDiaog()
    {
        sMenu.GetComponent<BoxCollider>().enabled = true;
        CameraNgui.GetComponent<BoxCollider>().enabled = false;
        OfflineEightBallClientGamePlay.batmes = true;
        sDialog.SetActive(false);
    }

    /// <summary>
    /// Without a player, it only shows the login message. Otherwise it toggles the stick list, and
    /// opening it closes the menu and builds the first page.
    /// </summary>
    public void CallSelectStick()
    {
        if (ShareNetWork.player == null)
        {
            stvMessage.GetComponent<UILabel>().text = VN.banphaidangnhap;
            StartCoroutine(CallMessage());
        }
        else if (isshowstick)
        {
            CallCloseDialogStick();
        }
        else
        {
            isshowstick = true;
            FrameStick.SetActive(true);
            CallCloseMenu();
            CallStickShop();
        }
    }

    /// <summary>
    /// With 0 or 1 items placed, numstickshop is the last index placed, which is the only item on a
    /// one-item page.
    /// </summary>
    public void CallBuyStickSmall()
    {
        int index = numstickshop;
        // After a page with two items (t is 2), the small slot shows the top entry, which
        // numminstick holds in either paging direction.
        if (t > 1)
        {
            index = numminstick;
        }
        callbuystick(index);
    }

    /// <summary>
    /// The bottom slot holds nummaxstick once a page has two items; otherwise it falls back to the
    /// last index placed.
    /// </summary>
    public void CallBuyStickHigh()
    {
        callbuystick(t > 1 ? nummaxstick : numstickshop);
    }

    /// <summary>
    /// Returns without setting anything when the player's level is below the stick's. Otherwise
    /// numstick is recorded and, for each owned-stick entry matching this stick's id, isdasudung or
    /// issudung is set depending on whether it is the active player's current stick.
    /// </summary>
    private void callbuystick(int i)
    {
        if (ShareNetWork.player.getLevel() < ShareNetWork.arrStick[i].level)
        {
            return;
        }

        bool found = false;
        numstick = i;
        // A null owned-stick string or a non-numeric id throws inside the scan, and the catch
        // drops it, ending the scan at that entry.
        try
        {
            string[] entries = ShareNetWork.player.shopstick.Split(':');
            for (int e = 0; e < entries.Length; e++)
            {
                if (IsEntryOfStick(entries[e], i))
                {
                    if (IsCurrentStick(i))
                    {
                        isdasudung = true;
                    }
                    else
                    {
                        issudung = true;
                    }
                }
            }
        }
        catch (Exception)
        {
        }

        if (!found)
        {
            ismua = true;
        }
    }

    /// <summary>
    /// Paging forward is allowed only while the higher of the last index placed and the bottom slot
    /// index is still below maxstick.
    /// </summary>
    public void CallNextStickShop()
    {
        if (Math.Max(numstickshop, nummaxstick) < maxstick)
        {
            callNext();
        }
    }

    /// <summary>
    /// Mirror of the forward check: paging back only while the lower index is still above minstick.
    /// </summary>
    public void CallPrevStickShop()
    {
        if (Math.Min(numstickshop, numminstick) > minstick)
        {
            callPrev();
        }
    }

    private void CallCloseDialogStick()
    {
        isshowstick = false;
        OfflineEightBallClientGamePlay.batmes = true;
        ClearStickItems();
        FrameStick.SetActive(false);
    }

    /// <summary>
    /// Destroy is deferred to the end of the frame, and the list is cleared at once so new clones
    /// can be added right away.
    /// </summary>
    private void ClearStickItems()
    {
        for (int i = 0; i < arrItemStick.Count; i++)
        {
            Destroy(arrItemStick[i] as GameObject);
        }
        arrItemStick.Clear();
    }

    /// <summary>
    /// An entry looks like id&amp;..., and only the part before the first '&amp;' is compared; for
    /// example "12&amp;3" yields 12. Convert.ToInt16 throws on a non-numeric or out-of-range id.
    /// </summary>
    private bool IsEntryOfStick(string entry, int index)
    {
        return Convert.ToInt16(entry.Split('&')[0]) == ShareNetWork.arrStick[index].id;
    }

    /// <summary>
    /// Compares against idp1 or idp2 depending on which player is active.
    /// </summary>
    private bool IsCurrentStick(int index)
    {
        if (OfflineEightBallClientGamePlay.player1)
        {
            return OfflineEightBallClientGamePlay.idp1 == ShareNetWork.arrStick[index].id;
        }
        return OfflineEightBallClientGamePlay.idp2 == ShareNetWork.arrStick[index].id;
    }

    /// <summary>
    /// Fills the page top to bottom: the first item found goes to the top slot from itemstick1 and
    /// becomes numminstick, and the second goes to the bottom from itemstick2 and becomes
    /// nummaxstick.
    /// </summary>
    private void ShowOwnedForward(int index)
    {
        bool inUse = IsCurrentStick(index);
        if (t == 0)
        {
            initbuystick(index, inUse, itemstick1, t);
            numminstick = index;
        }
        else
        {
            initbuystick(index, inUse, itemstick2, t);
            nummaxstick = index;
        }
        numstickshop = index;
        t++;
    }

    /// <summary>
    /// Scanning downward finds the higher index first. It goes to the bottom slot (nummaxstick),
    /// and the next goes to the top (numminstick), so the page still ascends from top to bottom. A
    /// lone item ends up in the bottom slot.
    /// </summary>
    private void ShowOwnedBackward(int index)
    {
        bool inUse = IsCurrentStick(index);
        if (t == 1)
        {
            initbuystick(index, inUse, itemstick1, 0);
            numminstick = index;
        }
        else
        {
            initbuystick(index, inUse, itemstick2, 1);
            nummaxstick = index;
        }
        numstickshop = index;
        t++;
    }

    /// <summary>
    /// Places the stick once for every matching owned entry, so a duplicated id in the string would
    /// place it twice and advance t twice.
    /// </summary>
    private void ShowIfOwned(int index, bool backward)
    {
        if (ShareNetWork.player.getLevel() < ShareNetWork.arrStick[index].level)
        {
            return;
        }
        try
        {
            string[] entries = ShareNetWork.player.shopstick.Split(':');
            for (int e = 0; e < entries.Length; e++)
            {
                if (!IsEntryOfStick(entries[e], index))
                {
                    continue;
                }
                if (backward)
                {
                    ShowOwnedBackward(index);
                }
                else
                {
                    ShowOwnedForward(index);
                }
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Scans upward from just past the bottom slot and stops after two items are placed or at the
    /// end of the list.
    /// </summary>
    private void callNext()
    {
        OfflineEightBallClientGamePlay.batmes = false;
        ClearStickItems();
        t = 0;
        for (int i = nummaxstick + 1; i < ShareNetWork.arrStick.Count && t < 2; i++)
        {
            ShowIfOwned(i, false);
        }
    }

    /// <summary>
    /// Scans downward from just below the top slot toward index 0, stopping after two items.
    /// </summary>
    private void callPrev()
    {
        OfflineEightBallClientGamePlay.batmes = false;
        ClearStickItems();
        t = 0;
        for (int i = numminstick - 1; i >= 0 && t < 2; i--)
        {
            ShowIfOwned(i, true);
        }
    }

    /// <summary>
    /// minstick takes the first and maxstick the last eligible owned index. If none are found, both
    /// keep their earlier values, which start at 0.
    /// </summary>
    private void getminmaxstick()
    {
        if (ShareNetWork.arrStick == null)
        {
            return;
        }
        bool minSet = false;
        for (int i = 0; i < ShareNetWork.arrStick.Count; i++)
        {
            if (ShareNetWork.player.getLevel() < ShareNetWork.arrStick[i].level)
            {
                continue;
            }
            try
            {
                string[] entries = ShareNetWork.player.shopstick.Split(':');
                for (int e = 0; e < entries.Length; e++)
                {
                    if (IsEntryOfStick(entries[e], i))
                    {
                        if (!minSet)
                        {
                            minstick = i;
                            minSet = true;
                        }
                        maxstick = i;
                    }
                }
            }
            catch (Exception)
            {
            }
        }
    }

    /// <summary>
    /// Builds the first page from index 0. numstickshop is reset so the buy handlers start fresh.
    /// </summary>
    private void CallStickShop()
    {
        OfflineEightBallClientGamePlay.batmes = false;
        ClearStickItems();
        t = 0;
        numstickshop = 0;
        for (int i = 0; i < ShareNetWork.arrStick.Count && t < 2; i++)
        {
            ShowIfOwned(i, false);
        }
    }

    /// <summary>
    /// Clones the template under StickGrid. Slot 0 sits at local y -123 and slot 1 at -215, and the
    /// parameter t here is the slot, not the field.
    /// </summary>
    private void initbuystick(int i, bool sd, GameObject itemstick, int t)
    {
        GameObject item = Instantiate<GameObject>(itemstick);
        item.transform.parent = StickGrid.transform;
        item.transform.localScale = new Vector3(1f, 1f, 1f);
        if (t == 0)
        {
            item.transform.localPosition = new Vector3(0f, -123f, 0f);
        }
        else
        {
            item.transform.localPosition = new Vector3(0f, -215f, 0f);
        }
        arrItemStick.Add(item);

        var stick = ShareNetWork.arrStick[i];
        item.transform.Find("tvname").gameObject.GetComponent<UILabel>().text = stick.name;
        // Shows the money price if it is positive, otherwise the jewel price with the chip sprite
        // swapped, otherwise hides the chip and blanks the label.
        if (stick.money > 0L)
        {
            item.transform.Find("tvmoney").gameObject.GetComponent<UILabel>().text = string.Empty + stick.money;
        }
        else if (stick.jewel > 0L)
        {
            item.transform.Find("schip").gameObject.GetComponent<UISprite>().spriteName = "kcuong";
            item.transform.Find("tvmoney").gameObject.GetComponent<UILabel>().text = string.Empty + stick.jewel;
        }
        else
        {
            item.transform.Find("schip").gameObject.SetActive(false);
            item.transform.Find("tvmoney").gameObject.GetComponent<UILabel>().text = string.Empty;
        }

        // Lights the first n stat sprites, for example 3 turns on ssucmanh1 to ssucmanh3. A
        // missing child makes Find return null and the access throw.
        for (int n = 0; n < stick.sucmanh; n++)
        {
            item.transform.Find("ssucmanh" + (n + 1)).gameObject.GetComponent<UISprite>().spriteName = "on";
        }
        for (int n = 0; n < stick.duongdan; n++)
        {
            item.transform.Find("sduongdan" + (n + 1)).gameObject.GetComponent<UISprite>().spriteName = "on";
        }
        for (int n = 0; n < stick.doxoay; n++)
        {
            item.transform.Find("sdoxoay" + (n + 1)).gameObject.GetComponent<UISprite>().spriteName = "on";
        }
        item.transform.Find("simage").gameObject.GetComponent<UISprite>().spriteName = stick.image;

        GameObject buy = item.transform.Find("sbuy").gameObject;
        // The buy button is renamed with the list index, for example buy3 for index 3, so each
        // clone's button name differs.
        buy.name = "buy" + i;
        // sd is true when this stick is the active player's current one, and it selects which
        // sprite the button shows.
        if (sd)
        {
            buy.GetComponent<UISprite>().spriteName = "dung";
        }
        else
        {
            buy.GetComponent<UISprite>().spriteName = "sd";
        }
    }
}
