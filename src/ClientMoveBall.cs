/*
 * Mirrors the physics core's ball state onto 16 ball objects and their shadows. OnEnable looks the
 * objects up. Update waits for playcontrol.initcontrol and then calls reStart once, which loads
 * the core and shows or hides each ball. When Stick.stickshot turns true and no shot is running,
 * Update hides the stick and starts the shot with myProgram.PlayShot. It then copies the newest
 * frame of PhysicCore.balllog onto the objects every frame until the core stops, and hands the
 * shot results to EightBallClientGamePlay.setparaaftershot. Other classes set the static flags
 * setposforcueball and getballfromhole to ask for a cue ball placement, which runs only between
 * shots.
 */
using UnityEngine;
using AssemblyCSharp;
using UnityPluginForWindowsPhone;
public class ClientMoveBall : MonoBehaviour
{
    public GameObject gameplayscript;
    /// <summary>
    /// Index i is both the object named "Ball"+i and core ball i; index 0 is the cue ball whose
    /// position is tied to EightBallClientGamePlay.cueballpos.
    /// </summary>
    public static GameObject[] Ball = new GameObject[16];
    public static GameObject[] BallShadow = new GameObject[16];
    /// <summary>
    /// True means ball i is off the table and is no longer drawn. reStart sets it from in_game, the
    /// shot replay sets it when the log reports the ball out, and callgetballfromhole clears it for
    /// ball 0.
    /// </summary>
    public static bool[] flag = new bool[16];
    Vector3[] startpos = new Vector3[16];
    int anglecueballguide = 651;
    float diameter = 0.6858f;
    float magnitudemax = 200f;
    int balls_moving;
    int count;
    private int drawcount;
    int draw;
    string lines = string.Empty;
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
    bool end;
    public static bool setposforcueball;
    public static bool getballfromhole;
    public static bool init = false;
    private float kiemtravelau = 0;
    /// <summary>
    /// Shot inputs set by other classes; cuex and cuey become the core position of ball 0 just
    /// before PlayShot receives the rest.
    /// </summary>
    public static double dx, dy, dz, pw, hitx, hity, cuex, cuey;
    public float deltatimeforupdate;
    // Use this for initialization
    void OnEnable()
    {
        // Static flags outlive disabling, so they are cleared here; init becomes false, which
        // makes the next Update run reStart again.
        resetstaticvar();
        for(int i = 0; i < 16; i++){
            Ball[i] = GameObject.Find("/Total/PelroDexObjectsForPlay/Balls/Ball" + i);
        }
        for(int i = 0; i < 16;i++){
            BallShadow[i] = GameObject.Find("/Total/PelroDexObjectsForPlay/RootBg/Camera/ballshadow/ballshadow" + i);
        }
        deltatimeforupdate = -1F;
    }
    // Update is called once per frame
    void Update()
    {
        // One-time setup, deferred until playcontrol reports it is ready; until then Update does
        // nothing.
        if(!init)
        {
            if(!playcontrol.initcontrol)
            {
                return;
            }
            reStart();
            init = true;
        }
        if(!EightBallTimeLine.initsafetime)
        {
            return;
        }
        // Placement requests wait while a shot is pending or running; the flag stays set, so the
        // request is retried on a later frame.
        if(getballfromhole && !shoted && !Stick.stickshot){
            callgetballfromhole();
        }
        if (setposforcueball && !shoted && !Stick.stickshot) {
            // Core position, velocity and spin are set together with the transform so that physics
            // and view start from the same resting ball.
            AssemblyCSharp.myProgram.balls.ball[0].r = AssemblyCSharp.vmath.getCoreCorFromGame(EightBallClientGamePlay.cueballposxindouble, EightBallClientGamePlay.cueballposyindouble, EightBallClientGamePlay.cueballposzindouble);
            AssemblyCSharp.myProgram.balls.ball[0].v = AssemblyCSharp.vmath.vec_xyz(0, 0, 0);
            AssemblyCSharp.myProgram.balls.ball[0].w = AssemblyCSharp.vmath.vec_xyz(0, 0, 0);
            Ball[0].transform.position = EightBallClientGamePlay.cueballpos;
            BallShadow[0].transform.position = changeZpos(Ball[0].transform.position);
            setposforcueball = false;
            AssemblyCSharp.vmath.initPointInCircle(MAX_ANGLE_DIVIDE,ClientClickManager.CUR_MAGNITUDE,Ball[0].transform.position.x,Ball[0].transform.position.y,ClientClickManager.alpha);
        }
        // Reacts to the stick's shot signal only once per shot, because Stick.stickshot is cleared
        // at the end of this block and shoted stays true until the replay finishes.
        if(!shoted && Stick.stickshot)
        {
            kiemtravelau = Time.time;
            shotdeal = true;
            shoted = true;
            EightBallClientGamePlay.setparabeforeshot();
            EightBallClientGamePlay.isrecv = false;
            EightBallClientGamePlay.needinvisiblecallhole = true;
            ClientClickManager.setInVisibleAll();
            Stick.StickBg.SetActive(false);
            Stick.StickBgShadow.SetActive(false);
            Stick.StickMove.SetActive(false);
            AssemblyCSharp.myProgram.resetballinformation();
            AssemblyCSharp.myProgram.balls.ball[0].r = AssemblyCSharp.vmath.vec_xyz(cuex,cuey,0);
            // A cue ball marked out of play is put back in play so that PlayShot can move it.
            if (AssemblyCSharp.myProgram.balls.ball[0].in_game == 0) AssemblyCSharp.myProgram.balls.ball[0].in_game = 1;
            if((EightBallClientGamePlay.tourid > 3 && EightBallClientGamePlay.tourid != 8 && ShareNetWork.player.tourId < 0) || ShareNetWork.player.tourId > 3)
            AssemblyCSharp.myProgram.selectedhole = EightBallClientGamePlay.hamchuyendoilo(CallHole.hasselectedhole);
            AssemblyCSharp.myProgram.PlayShot(dx, dy, dz, pw, hitx, hity);
            // Setting count to 0 keeps the replay branch below idle until the core has logged at
            // least one frame.
            PhysicCore.runflag = true;
            PhysicCore.balls_moving = 1;
            PhysicCore.count = 0;
            setposforcueball = false;
            getballfromhole = false;
            drawcount = 0;
            Stick.stickshot = false;
            HitPoint.needreset = true;
        }
        if(shoted && PhysicCore.count > 0)
        {
            // Only the newest logged frame (count-1) is drawn, so frames logged between two
            // Updates are skipped. Rotation is scaled by the number skipped. Example: count 10 and
            // drawcount 6 give a gap of 3, so each axis turns by 3 × 1.25 times the logged
            // rotation. A gap of 0 or 1 turns by 1.25 times.
            if(drawcount < PhysicCore.count)
            {
                for(int i = 0; i < 16;i++)
                {
                    if(!flag[i])
                    {
                        // A ball the latest frame reports as out of the game is hidden with its
                        // shadow and flagged, so it is skipped for the rest of the shot.
                        if (PhysicCore.balllog[PhysicCore.count - 1].ingame[i] != 0)
                        {
                            Ball[i].transform.position = PhysicCore.balllog[PhysicCore.count-1].ballstatpos[i];
                            BallShadow[i].transform.position = new Vector3(PhysicCore.balllog[PhysicCore.count-1].ballstatpos[i].x, PhysicCore.balllog[PhysicCore.count-1].ballstatpos[i].y, -1);
                            if(PhysicCore.count-1-drawcount <= 1){
                                Ball[i].transform.Rotate(-PhysicCore.balllog[PhysicCore.count-1].ballstatrotate[i].x * 1.25F , -PhysicCore.balllog[PhysicCore.count-1].ballstatrotate[i].y * 1.25F , -PhysicCore.balllog[PhysicCore.count-1].ballstatrotate[i].z * 1.25F , Space.World);
                            }else{
                                Ball[i].transform.Rotate(-PhysicCore.balllog[PhysicCore.count-1].ballstatrotate[i].x * (PhysicCore.count-1-drawcount) * 1.25F , -PhysicCore.balllog[PhysicCore.count-1].ballstatrotate[i].y * (PhysicCore.count-1-drawcount) * 1.25F , -PhysicCore.balllog[PhysicCore.count-1].ballstatrotate[i].z * (PhysicCore.count-1-drawcount) * 1.25F , Space.World);
                            }
                        }else{
                            flag[i] = true;
                            Ball[i].GetComponent<Renderer>().enabled = false;
                            setInvisibleBallShadow(i);
                        }
                    }
                }
                // Example with count fixed at 5 and drawcount 0: this pass sets drawcount to 4.
                // The next Update draws frame 4 again with a single rotation step and sets
                // drawcount to 5. Updates then wait for new frames.
                if(drawcount == PhysicCore.count-1)
                {
                    drawcount = PhysicCore.count;
                }else
                drawcount = PhysicCore.count - 1;
            }else if(!PhysicCore.runflag)
            {
                end = true;
                setposforcueball = false;
                shoted = false;
                PhysicCore.count = -1;
                drawcount = 0;
                EightBallClientGamePlay.setparaaftershot(AssemblyCSharp.myProgram.ballfirsttouch, AssemblyCSharp.myProgram.newballinhole, AssemblyCSharp.myProgram.ball0inhole, AssemblyCSharp.myProgram.numberballinhole, AssemblyCSharp.myProgram.ball8inhole, AssemblyCSharp.myProgram.bih, AssemblyCSharp.myProgram.numberballinwall,AssemblyCSharp.myProgram.smallballinwall, AssemblyCSharp.myProgram.bigballinwall, AssemblyCSharp.myProgram.holeball8in, AssemblyCSharp.myProgram.holeselectedhasballin, AssemblyCSharp.myProgram.holeselectedhasbigball, AssemblyCSharp.myProgram.holeselectedhassmallball, AssemblyCSharp.myProgram.numberballouttable, AssemblyCSharp.myProgram.bot);
            }
        }
    }
    /// <summary>
    /// Loads the core in one of three ways. A normal start or the first activation after a
    /// reconnect uses newpos and newarc. Any later reconnect also passes myposx, myposy and
    /// myingame with the flag true. If the data a branch needs is null, or anything throws, the UDP
    /// session is nulled and the rest of setup is skipped.
    /// </summary>
    void reStart()
    {
        try {
        getballfromhole = false;
        if (!playcontrol.reconnectoutside) {
            if (playcontrol.newarc == null || playcontrol.newpos == null) {
                ShareNetWork.session.setnullUDP();
            }else {
                AssemblyCSharp.myProgram.Init(playcontrol.newpos, playcontrol.newarc, false, null, null, null);
            }
        }else {
            if (playcontrol.isfirsttimeactive) {
                playcontrol.isfirsttimeactive = false;
                if (playcontrol.newarc == null || playcontrol.newpos == null) {
                    ShareNetWork.session.setnullUDP();
                }else {
                    AssemblyCSharp.myProgram.Init(playcontrol.newpos, playcontrol.newarc, false, null, null, null);
                }
            }else {
                if(playcontrol.myposx == null || playcontrol.myposy == null) {
                    ShareNetWork.session.setnullUDP();
                }else {
                    AssemblyCSharp.myProgram.Init(playcontrol.newpos, playcontrol.newarc, true, playcontrol.myposx, playcontrol.myposy, playcontrol.myingame);
                }
            }
            // Cleared after both reconnect branches, so the next reStart takes the normal path
            // unless it is set again.
            playcontrol.reconnectoutside = false;
        }
        AssemblyCSharp.myProgram.resetballinformation();
        ShareNetWork.laydulieubandau = false;
        balls_moving = 0;
        for (int i = 0; i < 16; i++) {
            flag[i] = false;
        }
        // Starts at 1, so the cue ball is shown on restart whatever its in_game value.
        for (int i = 1; i < 16; i++) {
            if (AssemblyCSharp.myProgram.balls.ball[i].in_game == 0) {
                flag[i] = true;
            }
        }
        for (int i = 0; i < 16; i++) {
            startpos[i] = AssemblyCSharp.vmath.getTableCorFromCore(AssemblyCSharp.myProgram.balls.ball[i].r);
            if (!flag[i]){
                Ball[i].GetComponent<Renderer>().enabled = true;
                BallShadow[i].SetActive(true);
                Ball[i].transform.position = startpos[i];
                setShadowInitPos(i);
            }else {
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
        // Runs only when every step above succeeded; an exception skips it.
        gameplayscript.SetActive(true);
        }catch (System.Exception) { ShareNetWork.session.setnullUDP(); }
    }

    public static void resetstaticvar() {
        shoted = shotdeal = init = false;
        getballfromhole = false;
        setposforcueball = false;
    }

    /// <summary>
    /// Puts the cue ball back on the table at the first of six fixed spots where checkfreepos finds
    /// no object ball. The core position and the transform are set together for each spot. If no
    /// spot is free, the core position keeps the (10,10,0) set below and the transform keeps its
    /// previous position.
    /// </summary>
    public static void callgetballfromhole()
    {
        Ball[0].GetComponent<Renderer>().enabled = true;
        AssemblyCSharp.myProgram.balls.ball[0].in_game = 1;
        AssemblyCSharp.myProgram.balls.ball[0].in_hole = 0;
        AssemblyCSharp.myProgram.balls.ball[0].r = AssemblyCSharp.vmath.vec_xyz(10,10,0);
        if (checkfreepos(new Vector3(1.25f, 0f, 0f)))
        {
            AssemblyCSharp.myProgram.balls.ball[0].r = AssemblyCSharp.vmath.vec_xyz(0, 0, 0);
            Ball[0].transform.position = new Vector3(1.25f, 0f, 0f);
        }else if (checkfreepos(new Vector3(-1.417f, 0f, 0f)))
        {
            AssemblyCSharp.myProgram.balls.ball[0].r = AssemblyCSharp.vmath.vec_xyz(-0.2667, 0, 0);
            Ball[0].transform.position = new Vector3(-1.417f, 0f, 0f);
        }else if (checkfreepos(new Vector3(-0.528f, 0f, 0f)))
        {
            AssemblyCSharp.myProgram.balls.ball[0].r = AssemblyCSharp.vmath.vec_xyz(-0.1778, 0, 0);
            Ball[0].transform.position = new Vector3(-0.528f, 0f, 0f);
        }else if (checkfreepos(new Vector3(1.25f, -2.667f, 0f)))
        {
            AssemblyCSharp.myProgram.balls.ball[0].r = AssemblyCSharp.vmath.vec_xyz(0, -0.2667, 0);
            Ball[0].transform.position = new Vector3(1.25f, -2.667f, 0f);
        }else if (checkfreepos(new Vector3(1.25f, -3.556f, 0f)))
        {
            AssemblyCSharp.myProgram.balls.ball[0].r = AssemblyCSharp.vmath.vec_xyz(0, -0.3556, 0);
            Ball[0].transform.position = new Vector3(1.25f, -3.556f, 0f);
        } else if (checkfreepos(new Vector3(1.25f, -5.334f, 0f)))
        {
            AssemblyCSharp.myProgram.balls.ball[0].r = AssemblyCSharp.vmath.vec_xyz(0, -0.5334, 0);
            Ball[0].transform.position = new Vector3(1.25f, -5.334f, 0f);
        }
        AssemblyCSharp.myProgram.balls.ball[0].v = AssemblyCSharp.vmath.vec_xyz(0, 0, 0);
        AssemblyCSharp.myProgram.balls.ball[0].w = AssemblyCSharp.vmath.vec_xyz(0, 0, 0);
        BallShadow[0].SetActive(true);
        BallShadow[0].transform.position = changeZpos(Ball[0].transform.position);
        flag[0] = false;
        // Publishes the new position to the gameplay and click-handling classes, which read these
        // statics.
        EightBallClientGamePlay.cueballpos = Ball[0].transform.position;
        ClientClickManager.corcueball3d = EightBallClientGamePlay.cueballpos;
        AssemblyCSharp.vmath.initPointInCircle(MAX_ANGLE_DIVIDE, ClientClickManager.CUR_MAGNITUDE, Ball[0].transform.position.x, Ball[0].transform.position.y, ClientClickManager.alpha);
        // Clears the request so that Update does not place the ball again.
        getballfromhole = false;
    }

    void setShadowInitPos(int i)
    {
        BallShadow[i].transform.position = changeZpos(Ball[i].transform.position);
    }

    /// <summary>
    /// Shadows keep the ball's x and y but are always drawn at z = -1.
    /// </summary>
    public static Vector3 changeZpos(Vector3 vecin)
    {
        return new Vector3(vecin.x, vecin.y, -1);
    }

    public static void setVisibleAllBallAndShadow(bool bl)
    {
        for(int i = 0; i < 16; i++)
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
    /// Returns true when no in-game ball 1–15 has its centre closer than 0.6858 (the diameter
    /// value) to vecin, in table coordinates. Ball 0 is never tested, a distance of exactly 0.6858
    /// counts as free, and with no balls in game the result is true.
    /// </summary>
    public static bool checkfreepos(Vector3 vecin)
    {
        bool rt = true;
        for(int i = 1; i < 16; i++)
        {
            if(AssemblyCSharp.myProgram.balls.ball[i].in_game != 0 && vmath.magnitude(vmath.getTableCorFromCore(AssemblyCSharp.myProgram.balls.ball[i].r), vecin)<0.6858f)
            {
                rt = false;
                break;
            }
        }
        return rt;
    }

    /// <summary>
    /// Passed to vmath.initPointInCircle by both cue-ball placement paths.
    /// </summary>
    private const int MAX_ANGLE_DIVIDE = 1800;
}
