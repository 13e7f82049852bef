/*
 * Lets the shooting player drag the cue ball to a new spot and mirrors that drag on the opponent's
 * screen. On the shooting side, Update drives the static firstmove state (1→2→3→4 for a normal
 * placement, 5→6→7→8 under penalty) as the mouse goes down near the ball, drags and is released.
 * Drag positions are queued in listprocess by Pot at most once per half second, plus one on
 * release, and synMoveBall sends them one per frame. On the other side, doneMoveBall receives
 * positions through the move-ball listener and fills listmoveball with interpolated steps, which
 * Update replays one per frame. OnEnable has to run before Update, because it finds the scene
 * objects, creates both queues and registers the listener.
 */
using System;
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using AssemblyCSharp;
using UnityPluginForWindowsPhone;
public class EightBallShotType {
	public static readonly int FIRST_SHOT = 0;
	public static readonly int SHOT_BALL_NOT_SPEC = 1;
	public static readonly int SHOT_BALL_HAS_SPEC = 2;
}
public class EightBallMoveCueBall : MonoBehaviour, UnityPluginForWindowsPhone.moveballListner {
	/// <summary>
	/// The grab radius used in Update, 1.3716, equals twice this value.
	/// </summary>
	public const float DBALL = 0.6858f;
	public static GameObject cueball;
	public static GameObject cueballshadow;
	public static GameObject hand;
	public static GameObject rectangle;
	/// <summary>
	/// Outgoing positions waiting to be sent; Update consumes one per frame while this client may
	/// shoot.
	/// </summary>
	public static ArrayList listprocess;
	/// <summary>
	/// Incoming positions to replay; Update consumes one per frame while this client may not shoot.
	/// resetstaticvar sets it to null and OnEnable recreates it.
	/// </summary>
	public static ArrayList listmoveball;
	private Point2D pointmove;
	private Point2D pointmoveball;
	/// <summary>
	/// Last position received by doneMoveBall and the start of the next interpolation; null until
	/// the first one arrives.
	/// </summary>
	private Point2D oldpoint;
	public int x;
	public int y;
	public Vector3 hidepos = new Vector3 (10, 10, 10);
	public static bool isrecv = false;
	/// <summary>
	/// Latest cursor or cue ball position in table coordinates, copied into listprocess by Pot and
	/// mousedownup.
	/// </summary>
	Vector2 pointtosend = new Vector2 ();
	/// <summary>
	/// False while a Pot coroutine is waiting, so a drag queues at most one point per half second.
	/// </summary>
	bool isSaveMove = true;
	/// <summary>
	/// Placement state: 1 waiting to grab, 2 dragging, 3 just released, 4 placed and grabbable
	/// again; 5 to 8 are the same steps under penalty, and 0 means no placement.
	/// </summary>
	public static int firstmove=0;
	/// <summary>
	/// Called on mouse down within grab range. States 1 and 4 go to dragging (2), and under penalty
	/// 5 and 8 go to 6. It does nothing when this client can't shoot or Stick.flag is set.
	/// </summary>
	public  void mousedownaction(){
		if(!EightBallClientGamePlay.isshootable || Stick.flag) return;
		if (EightBallMoveCueBall.firstmove == 1)
			EightBallMoveCueBall.firstmove = 2;
		else if (EightBallMoveCueBall.firstmove == 4)
			EightBallMoveCueBall.firstmove = 2;
		if (EightBallClientGamePlay.penalty) {
			if (EightBallMoveCueBall.firstmove == 5)
				EightBallMoveCueBall.firstmove = 6;
			else if (EightBallMoveCueBall.firstmove == 8)
				EightBallMoveCueBall.firstmove = 6;
		}
	}
	
	/// <summary>
	/// Ends a drag by reading the cue ball's position back from the physics model and converting it
	/// to table coordinates. That position is queued as the final point only if it passes the table
	/// check for the mode: checkintablelancuoi on core coordinates normally, checkingametable under
	/// penalty.
	/// </summary>
	public  void mousedownup(){
       if(!EightBallClientGamePlay.isshootable) return;
		if (EightBallMoveCueBall.firstmove == 2) {
			EightBallMoveCueBall.firstmove = 3;
			myVec core = myProgram.balls.ball [0].r;
			UnityEngine.Vector3 corpos = vmath.getTableCorFromCore (core);
			pointtosend.x = corpos.x;
			pointtosend.y = corpos.y;
			if (vmath.checkintablelancuoi (core)) {
				listprocess.Add (new Point2D (pointtosend.x, pointtosend.y));
			}
		} else if (EightBallMoveCueBall.firstmove == 6) {
			EightBallMoveCueBall.firstmove = 7;
			UnityEngine.Vector3 corpos = vmath.getTableCorFromCore (myProgram.balls.ball [0].r);
			pointtosend.x = corpos.x;
			pointtosend.y = corpos.y;
			if (vmath.checkingametable (corpos, ClientMoveBall.Ball)) {
				listprocess.Add (new Point2D (pointtosend.x, pointtosend.y));
			}
		}
	}

	/// <summary>
	/// resetstaticvar runs first, so the listmoveball it nulls is replaced by the new list below.
	/// </summary>
	void OnEnable () {
		resetstaticvar ();
		cueball = GameObject.Find ("/Total/PelroDexObjectsForPlay/Balls/Ball0");
		cueballshadow = GameObject.Find ("/Total/PelroDexObjectsForPlay/RootBg/Camera/ballshadow/ballshadow0");
		hand = GameObject.Find ("/Total/PelroDexObjectsForPlay/MoveBall/Hand");
		rectangle = GameObject.Find ("/Total/PelroDexObjectsForPlay/MoveBall/Rectangle");
		rectangle.transform.localScale = new UnityEngine.Vector3 (2.625f, 2.625f, 0);
		rectangle.GetComponent<Renderer> ().enabled = false;
		hand.GetComponent<Renderer> ().enabled = false;
		isSaveMove = true;
		isrecv = false;
		listprocess = new ArrayList ();
		listmoveball = new ArrayList ();
		// Registers this instance so incoming move-ball messages reach doneMoveBall.
		ShareNetWork.session.itsMessenger.setMoveBallListener (this);
	}
	void reStart () {
		rectangle.GetComponent<Renderer> ().enabled = false;
		hand.GetComponent<Renderer> ().enabled = false;
		isSaveMove = true;
		isrecv = false;
	}
	/// <summary>
	/// Returns the static state to no placement. listmoveball is left null until OnEnable recreates
	/// it.
	/// </summary>
	public static void resetstaticvar(){
		if (listprocess != null)
			listprocess.Clear ();
		listmoveball = null;
		isrecv = false;
		EightBallMoveCueBall.firstmove = 0;
	}

	public static void setInvisibleAll () {
		rectangle.GetComponent<Renderer> ().enabled = false;
		hand.GetComponent<Renderer> ().enabled = false;
		if (listmoveball != null)
			listmoveball.Clear ();
		isrecv = false;
	}
	void Update () {
		// Nothing happens until the game is initialised, batmes is set, a new shot is pending, and
		// the stick and hit-point controls are idle.
		if (!EightBallClientGamePlay.initflag)
			return;
        if(!EightBallClientGamePlay.batmes) return;
		if (!EightBallClientGamePlay.isnewshot)
			return;
		if (Stick.flag || HitPoint.sethitpoint != 0)
			return;
		// Receiving side: applies one interpolated point per frame with the hand shown over the
		// ball, and hides the hand once the queue is empty.
		if (!EightBallClientGamePlay.isshootable) {
			//==========move ball
			if (listmoveball.Count > 0) {
				pointmoveball = listmoveball [0] as Point2D;
				isrecv = true;
				setcueballposrecv (pointmoveball.x, pointmoveball.y, 0);
				setVisibleHand ();
				listmoveball.RemoveAt (0);
				if (listmoveball.Count == 0) {
					setInvisibleHand ();
				}
			}
			return;
		}
		// Shooting side: sends at most one queued position per frame.
		if (listprocess.Count > 0) {
			pointmove = listprocess [0] as Point2D;
			synMoveBall (pointmove);
			listprocess.RemoveAt (0);
		}
		if (Input.GetMouseButtonDown (0)) {
			UnityEngine.Vector3 cursorpos = vmath.get3Dposfrom2D (Input.mousePosition);
			// A grab counts only when the cursor is within 1.3716 units of the cue ball centre in
			// x and y.
			double dist = Math.Sqrt ((cursorpos.x - cueball.transform.position.x) * (cursorpos.x - cueball.transform.position.x) + (cursorpos.y - cueball.transform.position.y) * (cursorpos.y - cueball.transform.position.y));
			if (dist <= 1.3716f) {
				mousedownaction ();
			}
		}
		if (Input.GetMouseButtonUp (0)) {
			mousedownup ();
		}
		if (EightBallMoveCueBall.firstmove == 1) {
			setVisibleHand ();
			setVisibleRectangle ();
		}
		// The ball follows the cursor only while at least 8 ticks of shot clock remain. The point
		// is applied and queued only if checkintable accepts it in core coordinates.
		if (EightBallMoveCueBall.firstmove == 2 && EightBallTimeLine.timeRemaining >= 8) {
			
			setVisibleHand ();
			setVisibleRectangle ();
			UnityEngine.Vector3 pos = changeZposforball (vmath.get3Dposfrom2D (Input.mousePosition));
			myVec vautru = vmath.getCoreCorFromGame(pos.x, pos.y, pos.z);
			pointtosend.x = pos.x;
			pointtosend.y = pos.y;
			if (vmath.checkintable (vautru)) {
				
			 	if (isSaveMove)
				
			  		StartCoroutine (Pot ());	
				setcueballpos (pos);
			}
		}
		// One frame after release, hides the hand and rectangle and allows a new grab (4).
		if (EightBallMoveCueBall.firstmove == 3) {
			setInvisibleHand ();
			setInvisibleRectangle ();
			EightBallMoveCueBall.firstmove = 4;
		}
		
		// Penalty placement repeats the same steps without the rectangle, and bounds the cursor
		// with checkingametable against ClientMoveBall.Ball.
		if (EightBallClientGamePlay.penalty) {
			if (EightBallMoveCueBall.firstmove == 5) {
				setVisibleHand ();
			}
			if (EightBallMoveCueBall.firstmove == 6 && EightBallTimeLine.timeRemaining >= 8) {
				setVisibleHand ();
				UnityEngine.Vector3 pos = changeZposforball (vmath.get3Dposfrom2D (Input.mousePosition));
				pointtosend.x = pos.x;
				pointtosend.y = pos.y;
				if (vmath.checkingametable (pos, ClientMoveBall.Ball)) {
			
				if (isSaveMove)
							
					StartCoroutine (Pot ());	
				setcueballpos (pos);
				}
			
			}
			if (EightBallMoveCueBall.firstmove == 7) {
				setInvisibleHand ();
				EightBallMoveCueBall.firstmove = 8;
			}
		}
	}
    public void setInvisibleHand(){
        hand.transform.position = hidepos;
        hand.GetComponent<Renderer>().enabled = false;
    }
    public void setInvisibleRectangle(){
        rectangle.transform.position = hidepos;
        rectangle.GetComponent<Renderer>().enabled = false;
    }

	/// <summary>
	/// The hand sits 0.5 above the ball's centre at z -1, while ball positions use z 0.
	/// </summary>
	public void setVisibleHand () {
		hand.GetComponent<Renderer> ().enabled = true;
		hand.transform.position = changeZposforhand (cueball.transform.position);
	}
	
	public void setVisibleRectangle () {
		rectangle.GetComponent<Renderer> ().enabled = true;
		rectangle.transform.position = new UnityEngine.Vector3 (1.25f, -8f, 0);
	}
	public UnityEngine.Vector3 changeZposforhand (UnityEngine.Vector3 vecin) {
		return new UnityEngine.Vector3 (vecin.x, vecin.y + 0.5f, -1);
	}
	public UnityEngine.Vector3 changeZposforball (UnityEngine.Vector3 vecin) {
		return new UnityEngine.Vector3 (vecin.x, vecin.y, 0);
	}

	/// <summary>
	/// Moves the ball and its shadow together and copies the position into EightBallClientGamePlay
	/// before calling setPosforCueBall.
	/// </summary>
	public void setcueballpos (UnityEngine.Vector3 vecin) {
		cueball.transform.position = vecin;
		cueballshadow.transform.position = vecin;
		EightBallClientGamePlay.cueballpos = vecin;
		EightBallClientGamePlay.cueballposxindouble = vecin.x;
		EightBallClientGamePlay.cueballposyindouble = vecin.y;
		EightBallClientGamePlay.cueballposzindouble = vecin.z;
		EightBallClientGamePlay.setPosforCueBall ();
     
	}

	/// <summary>
	/// Same as setcueballpos, for positions received as doubles.
	/// </summary>
	public void setcueballposrecv (double cueballposxindouble, double cueballposyindouble, double cueballposzindouble) {
		cueball.transform.position = new UnityEngine.Vector3 ((float)cueballposxindouble, (float)cueballposyindouble, (float)cueballposzindouble);
		cueballshadow.transform.position = new UnityEngine.Vector3 ((float)cueballposxindouble, (float)cueballposyindouble, (float)cueballposzindouble);
		EightBallClientGamePlay.cueballpos = new UnityEngine.Vector3 ((float)cueballposxindouble, (float)cueballposyindouble, (float)cueballposzindouble);
		EightBallClientGamePlay.cueballposxindouble = cueballposxindouble;
		EightBallClientGamePlay.cueballposyindouble = cueballposyindouble;
		EightBallClientGamePlay.cueballposzindouble = cueballposzindouble;
		EightBallClientGamePlay.setPosforCueBall ();
	}
	/// <summary>
	/// Sends message type 4 over UDP holding the user id, x, y, then (x - 1.25) / 10 and (y - 1.25)
	/// / 10; for x = 3.25 the third value is 0.2. The send happens while locksend is held.
	/// </summary>
	private void synMoveBall (Point2D point) {	
		  lock (EightBallClientGamePlay.locksend) {
         
			Message msg = new Message (4);
			myIO.writeInt (ShareNetWork.player.userid, msg);
			myIO.writeDouble (point.x, msg);
			myIO.writeDouble (point.y, msg);
			myIO.writeDouble ((point.x - 1.25) / 10, msg);
			myIO.writeDouble ((point.y - 1.25) / 10, msg);
			
			ShareNetWork.session.sendMessageUDP (msg,0);
		} 
	
	}

	/// <summary>
	/// Queues the current pointtosend and blocks further queuing for 0.5 s by clearing isSaveMove.
	/// Update checks that flag before starting another Pot.
	/// </summary>
	private IEnumerator Pot () {

		isSaveMove = false;
		listprocess.Add (new Point2D (pointtosend.x, pointtosend.y));
		yield return new WaitForSeconds (0.5f);
		
		isSaveMove = true;
	}

	/// <summary>
	/// Splits the jump from the previous received point into 20 equal steps that end exactly at the
	/// new point; from (0,0) to (2,0) it queues x = 0.1, 0.2 … 2.0. The first point received is
	/// queued as it is.
	/// </summary>
	public virtual void doneMoveBall (Point2D point) {
		if (oldpoint != null) {
			for (int i = 1; i <= 20; i++) {
				Point2D pointmo = new Point2D (oldpoint.x + i * (point.x - oldpoint.x) / 20, oldpoint.y + i * (point.y - oldpoint.y) / 20);
				listmoveball.Add (pointmo);
			}
		} else {
			listmoveball.Add (point);
		}
		oldpoint = point;
	}
	
}
