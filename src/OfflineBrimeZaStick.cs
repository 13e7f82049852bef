/*
 * Runs the on-screen power stick that the player drags downward to shoot, and also fires shots
 * whose parameters are stored in PlayerPrefs. A press inside a fixed band of table space starts a
 * drag; the drag moves the stick sprite and pulls the cue stick back. On release, the pull length
 * becomes a power capped by the equipped stick's strength, and Shoot stores the shot in static
 * fields and starts the cue stick's before-hit movement. Update also slides the stick sprites off
 * to the right and back, and while isrecv is set it copies the stored shot into
 * OfflineBrimeZaClientMoveBall. Nearly all state is static and shared with other classes through
 * resetstick, movedownstick, moveupstick and mastershootball.
 */
using UnityEngine;
using System;
using OfflineBrimeZaAssemblyCSharp;
using UnityPluginForWindowsPhone;

public class OfflineBrimeZaStick : MonoBehaviour {
	
	public static GameObject bgcamera;
	public static GameObject stickcamera;
	public static GameObject StickMove;
	public static GameObject StickBg;
	public static GameObject StickBgShadow;
	public static float  initstickx;
	public static float  initsticky;
	public static float  initstickz;
    public GameObject maincamera;
    public GameObject cuestickcamera;
	/// <summary>
	/// Power caps chosen by loadMaxPower from a stick's strength level: 0.8 plus 0.05 per level, up
	/// to 1.2.
	/// </summary>
	private const float MAX_POWER_1 = .8f;
	private const float MAX_POWER_2 = .85f;
	private const float MAX_POWER_3 = .9f;
	private const float MAX_POWER_4 = .95f;
	private const float MAX_POWER_5 = 1f;
	private const float MAX_POWER_6 = 1.05f;
	private const float MAX_POWER_7 = 1.1f;
	private const float MAX_POWER_8 = 1.15f;
	private const float MAX_POWER_9 = 1.2f;
	/// <summary>
	/// The last computed shot power. Applying a stored shot also overwrites it with shootpower.
	/// </summary>
	public static float  power = .7f;
	/// <summary>
	/// The press band in table space is y from MAX_LEFT_Y to MAX_RIGHT_Y and x from MAX_UP_X to
	/// MAX_DOWN_X. If x leaves that range during a drag, the drag is cancelled.
	/// </summary>
	private const float MAX_LEFT_Y = -10f;
	private const float MAX_RIGHT_Y = -1f;
	private const float MAX_UP_X = 6.3f;
	private const float MAX_DOWN_X = 8.3f;
	/// <summary>
	/// The longest usable downward pull in world units. After the 0.7 dead zone this leaves 5.3,
	/// which is the divisor in the power formula.
	/// </summary>
	private const float FIX_SIZE = 6f;
	/// <summary>
	/// Pointer y at the last accepted drag sample; firstychange holds the y where the press began.
	/// </summary>
	public static float  ychange;
	public static float  firstychange;
	public static float  newsticky;
	public static float  initstickbgx;
	public static float  initstickbgy;
	public static float  initstickbgz;
	public static float  initstickshadowbgx;
	public static float  initstickshadowbgy;
	public static float  initstickshadowbgz;
	/// <summary>
	/// True while a drag is in progress.
	/// </summary>
	public static bool  flag;
	public static bool  stickshot;
	public static bool  isrestart;
	public static float  shootx;
	public static float  shooty;
	public static float  shootz;
	public static float  shoothitx;
	public static float  shoothity;
	public static float  shootpower;
	public static float  cuex;
	public static float  cuey;
	public static float  alphareceived;
	public static bool  isrecv;
	public static bool  sticksend;
	public static bool  ismovedown;
	public static bool  ismoveup;
	public static bool  isindown;
	public static bool  isinup;
	public static bool  isinit;
	public static float  movestickx;
	public static float  movestickbgx;
	public static float  movestickbgshadowx;
	/// <summary>
	/// Fixed world points in the background camera's space, converted through the cameras in
	/// OnEnable.
	/// </summary>
	private Vector3 fixpos;
	private Vector3 fixstickpos;
	/// <summary>
	/// Frame counter for the delay before a stored shot fires; 1 means idle.
	/// </summary>
	public static int  cnt;
	private bool stickactive;


	void OnEnable () {
        stickactive=true;
		bgcamera = GameObject.Find("/Total/ForStick/BgCamera");
		stickcamera = GameObject.Find("/Total/OnlyStick/StickCamera");
		
		StickMove = GameObject.Find("/Total/OnlyStick/StickMove");
		StickBg = GameObject.Find("/Total/ForStick/StickBg");
		StickBgShadow = GameObject.Find("/Total/ForStick/StickBgShadow");
		
		fixpos = new Vector3(7.5f,-8.425f,-21f);
		fixstickpos = new Vector3(7.485f,-9.75f,-2.234619f);
		fixpos = bgcamera.GetComponent<Camera>().WorldToScreenPoint(fixpos);
		// The stick camera's viewport has its left edge at fixpos's screen x.
		stickcamera.GetComponent<Camera>().rect = new Rect(fixpos.x/Screen.width, 0f, 1f, 1f);
		// Projects fixstickpos through the background camera to the screen and back out through
		// the stick camera, so StickMove appears at that screen spot even though the cameras
		// differ.
		Vector3 tempvec = bgcamera.GetComponent<Camera>().WorldToScreenPoint(fixstickpos);
		Vector3 firstchangepos = stickcamera.GetComponent<Camera>().ScreenToWorldPoint(tempvec);
		StickMove.transform.position = firstchangepos;

		
		// The rest positions recorded here are what resetstick and the return slide go back to.
		initstickx = StickMove.transform.position.x;
		initsticky = StickMove.transform.position.y;
		initstickz = StickMove.transform.position.z;
 
		
		initstickbgx = StickBg.transform.position.x;
		initstickbgy = StickBg.transform.position.y;
		initstickbgz = StickBg.transform.position.z;
		
		initstickshadowbgx = StickBgShadow.transform.position.x;
		initstickshadowbgy = StickBgShadow.transform.position.y;
		initstickshadowbgz = StickBgShadow.transform.position.z;
		
		
		reStart();
		isinit=true;
	}
	public static void setrestart()
    {
        isrestart = true;
    }

	void reStart() 
	{
		resetstick();
	}

	/// <summary>
	/// Puts all three sprites back at rest, restores the shadow alpha to 0.6 and clears every drag,
	/// shot and slide flag, which also stops any slide in progress. isinup = true marks the stick
	/// as sitting at rest.
	/// </summary>
	public static void resetstick()
    {
		StickMove.transform.position = new Vector3(initstickx, initsticky, initstickz);
		StickBg.transform.position = new Vector3(initstickbgx, initstickbgy, initstickbgz);
		StickBgShadow.transform.position = new Vector3(initstickshadowbgx, initstickshadowbgy, initstickshadowbgz);
		StickBgShadow.GetComponent<SpriteRenderer>().color = new Color(0f,0f,0f,.6f);
		
		
		newsticky = initsticky;
		
		movestickx = initstickx;
		movestickbgx = initstickbgx;
		movestickbgshadowx = initstickshadowbgx;
		
		
		cnt = 1;
		isrecv = false;
		sticksend = stickshot = false;
		isrestart = false;
		ismovedown = false;
		ismoveup = false;
		isinup = true;
		isindown = false;
		flag = false;
	}
	
	
	void Update () {
		// Runs only if isinit has been cleared after OnEnable. It waits until the gameplay class
		// reports initialized before resetting.
		if(isinit==false)
		{
			if(OfflineBrimeZaEightBallClientGamePlay.initflag!=true)
				return;
			reStart();
			isinit=true;
		}

		// Once the gameplay sets isshooting to 1, this block waits 50 frames before firing the
		// stored shot; cnt counts from 2 through 51.
		if(OfflineBrimeZaEightBallClientGamePlay.initflag==true&&isinit==true&&OfflineBrimeZaEightBallClientGamePlay.isshooting==1)
		{
			OfflineBrimeZaEightBallClientGamePlay.isnewshot=false;
			cnt++;
			if(cnt<=50)
				return;
			OfflineBrimeZaEightBallClientGamePlay.isshooting=0;
			cnt=1;
			// No shot is fired if the turn clock shows one second or less, a drag is active or the
			// game has ended; the stick just resets.
			if(OfflineBrimeZaEightBallTimeLine.timeRemaining<=1f||flag==true||OfflineBrimeZaEightBallClientGamePlay.isfinished==true)
			{
				resetstick();
				return;
			}
			sticksend=true;
			OfflineBrimeZaEightBallClientGamePlay.setparabeforeshot();
			// Starts the slide off-screen only when the stick is at rest or already sliding back.
			if(isinup==true||ismoveup==true)
			{
				ismoveup=false;
				movedownstick();
			}
            OfflineBrimeZaTotalTimer.canceltime = true;
			OfflineBrimeZaClientClickManager.ismovebeforehit=0;
			// Shot values are read as strings with defaults (power 0.5, the rest 0.0). float.Parse
			// uses the current culture and throws if a stored string is not a number.
			string temp1 = PlayerPrefs.GetString("dxx","0.0");
			string temp2 = PlayerPrefs.GetString("dyy","0.0");
			string temp3 = PlayerPrefs.GetString("dzz","0.0");
			string temp4 = PlayerPrefs.GetString("pww","0.5");
			string temp5 = PlayerPrefs.GetString("hitxx","0.0");
			string temp6 = PlayerPrefs.GetString("hityy","0.0");
			string temp7 = PlayerPrefs.GetString("cuexx","0.0");
			string temp8 = PlayerPrefs.GetString("cueyy","0.0");
			
			OfflineBrimeZaClientMoveBall.dx = float.Parse(temp1);
			OfflineBrimeZaClientMoveBall.dy = float.Parse(temp2);
			OfflineBrimeZaClientMoveBall.dz = float.Parse(temp3);
			OfflineBrimeZaClientMoveBall.pw = float.Parse(temp4);
			OfflineBrimeZaClientMoveBall.hitx = float.Parse(temp5);
			OfflineBrimeZaClientMoveBall.hity = float.Parse(temp6);
			OfflineBrimeZaClientMoveBall.cuex = float.Parse(temp7);
			OfflineBrimeZaClientMoveBall.cuey = float.Parse(temp8);
			stickshot=true;
			sticksend=false;
			isrecv=false;
		}
		if(ismovedown==true)
		{
			// Moves all three sprites 0.5 units right per frame. With an initstickx of 7, for
			// example, x goes 7.5, 8, 8.5, 9, 9.5, so it takes five frames to pass 9 and
			// deactivate them.
			movestickx+=.5f;
			movestickbgx+=.5f;
			movestickbgshadowx+=.5f;
			if(movestickx>9f)
			{
				ismovedown=false;
				isindown=true;
				// stickactive makes the deactivation happen once per slide rather than every
				// frame.
				if(stickactive==true)
                {
                    stickactive = false;
					StickBgShadow.SetActive(false);
					StickBg.SetActive(false);
					StickMove.SetActive(false);
				}
				isinup=false;
            }
			StickMove.transform.position=new Vector3(movestickx,initsticky,initstickz);
			StickBg.transform.position=new Vector3(movestickbgx,initstickbgy,initstickbgz);
			StickBgShadow.transform.position=new Vector3(movestickbgshadowx,initstickshadowbgy,initstickshadowbgz);
		}
		if(ismoveup==true)
		{
			// Moves the sprites back 0.5 units per frame. On reaching the rest x, it snaps all
			// three to their exact rest positions and returns, skipping the rest of Update for
			// that frame.
			movestickx-=.5f;
			movestickbgx-=.5f;
			movestickbgshadowx-=.5f;
			if(movestickx<=initstickx)
			{
				StickMove.transform.position=new Vector3(initstickx,initsticky,initstickz);
				StickBg.transform.position=new Vector3(initstickbgx,initstickbgy,initstickbgz);
				StickBgShadow.transform.position=new Vector3(initstickshadowbgx,initstickshadowbgy,initstickshadowbgz);
				ismoveup=false;
				isindown=false;
				isinup=true;
				return;
			}
			StickMove.transform.position=new Vector3(movestickx,initsticky,initstickz);
			StickBg.transform.position=new Vector3(movestickbgx,initstickbgy,initstickbgz);
			StickBgShadow.transform.position=new Vector3(movestickbgshadowx,initstickshadowbgy,initstickshadowbgz);
			// Reactivates the sprites on the first step of the return slide.
			if(stickactive==false)
			{
                stickactive = true;
                StickBgShadow.SetActive(true);
				StickBg.SetActive(true);
				StickMove.SetActive(true);
			}
		}
		// While a shot is in flight, nothing below runs: no stored-shot handling and no dragging.
		if(OfflineBrimeZaClientMoveBall.shoted==true)
			return;
			// With ismovebeforehit at 0, this starts the cue stick's before-hit move along
			// alphareceived. Only when it reads 2 are the stored values copied into
			// OfflineBrimeZaClientMoveBall.
			if(isrecv==true && OfflineBrimeZaClientClickManager.ismovebeforehit==0)
			{
                OfflineBrimeZaTotalTimer.canceltime = true;
				OfflineBrimeZaClientClickManager.MoveBeforeHit(alphareceived);
			}
			
			if(isrecv==true && OfflineBrimeZaClientClickManager.ismovebeforehit==2)
			{
				OfflineBrimeZaClientClickManager.ismovebeforehit=0;
				power = shootpower;
				OfflineBrimeZaClientMoveBall.dx = shootx;
				OfflineBrimeZaClientMoveBall.dy = shooty;
				OfflineBrimeZaClientMoveBall.dz = shootz;
				OfflineBrimeZaClientMoveBall.pw = power;
				OfflineBrimeZaClientMoveBall.hitx = shoothitx;
				OfflineBrimeZaClientMoveBall.hity = shoothity;
				OfflineBrimeZaClientMoveBall.cuex = cuex;
				OfflineBrimeZaClientMoveBall.cuey = cuey;
				stickshot=true;
				sticksend=false;
				isrecv=false;
			}
		// Dragging is allowed only when batmes is set, a new shot is pending, it is not player2's
		// turn, no pocket is being selected and the stick has not slid away.
		if(OfflineBrimeZaEightBallClientGamePlay.batmes==false)
			return;
		if(OfflineBrimeZaEightBallClientGamePlay.isnewshot==false)
			return;
		if(OfflineBrimeZaEightBallClientGamePlay.player2==true)
			return;
		if(OfflineBrimeZaEightBallClientGamePlay.isselecthole==true)
			return;
		if(isindown==true)
			return;
		// firstmove 2, 3, 6 and 7 block dragging; they come from
		// OfflineBrimeZaEightBallMoveCueBall.
		if(Input.GetMouseButtonDown(0)&&flag==false&&OfflineBrimeZaEightBallMoveCueBall.firstmove!=2&&OfflineBrimeZaEightBallMoveCueBall.firstmove!=3&&OfflineBrimeZaEightBallMoveCueBall.firstmove!=6&&OfflineBrimeZaEightBallMoveCueBall.firstmove!=7)
		{
			// Converts the pointer's screen position to table space; the press counts only inside
			// the band y −10 to −1, x 6.3 to 8.3.
			Vector3 pos = vmath.get3Dposfrom2D(new Vector2(Input.mousePosition.x,Input.mousePosition.y));
			ychange = pos.y;
			float tempx = pos.x;
			if(ychange>=MAX_LEFT_Y&&ychange<=MAX_RIGHT_Y)
			{
				if(tempx<=MAX_DOWN_X&&tempx>=MAX_UP_X)
				{
					firstychange = ychange;
					flag=true;
				}
			}
			
		}
		
		if(Input.GetMouseButton(0)&&flag==true)
		{
			Vector3 pos = vmath.get3Dposfrom2D(new Vector2(Input.mousePosition.x,Input.mousePosition.y));
			
			// Leaving the x band during a drag cancels the whole shot.
			if(pos.x<MAX_UP_X||pos.x>MAX_DOWN_X)
			{
				resetstick();
				return;
			}
			// A sample is used only while the pointer is below the start point and no more than
			// FIX_SIZE below it. Outside that window the stick holds its last position and ychange
			// is not updated.
			if(firstychange-pos.y<=FIX_SIZE&&pos.y<=firstychange)
			{
				newsticky = newsticky+pos.y-ychange;
				StickMove.transform.position = new Vector3(initstickx,newsticky,pos.z);
				ychange = pos.y;
				// ratio is the pull as a fraction of FIX_SIZE. A 3-unit pull gives 0.5 and a
				// shadow alpha of 0.6 − 0.5 = 0.1; once ratio passes 0.6 the alpha stops changing.
				float ratio = (float)Math.Abs((newsticky-initsticky)/FIX_SIZE);
				if((.6f-ratio)>=0f)
				  StickBgShadow.GetComponent<SpriteRenderer>().color = new Color(0f,0f,0f,(.6f-ratio));
				
				
				// Places the cue stick half_value units from fixpointforcuestick, opposite the aim
				// angle: 7.2 with no pull, 8.7 at ratio 0.5 and 10.2 at full pull. The point goes
				// through the main camera to the screen and back out through the cue-stick camera.
				float half_value = ratio*3f+7.2f;
				Vector3 fixpointforcuestick1 = new Vector3(OfflineBrimeZaClientClickManager.fixpointforcuestick.x-half_value*(float)Math.Sin(OfflineBrimeZaClientClickManager.alphaforcuestick+vmath.M_PI),OfflineBrimeZaClientClickManager.fixpointforcuestick.y+half_value*(float)Math.Cos(OfflineBrimeZaClientClickManager.alphaforcuestick+vmath.M_PI),-1f);
				
				Vector3 realfixpointforcuestick2 = maincamera.GetComponent<Camera>().WorldToScreenPoint(fixpointforcuestick1);
				Vector3 realfixpointforcuestick3 = cuestickcamera.GetComponent<Camera>().ScreenToWorldPoint(realfixpointforcuestick2);
				OfflineBrimeZaClientClickManager.cuestick.transform.position = realfixpointforcuestick3;
			}
		}
		if(Input.GetMouseButtonUp(0)&&flag==true)
		{
			// The stick sprite returns to rest on every release, whether or not a shot follows.
			StickMove.transform.position = new Vector3(initstickx,initsticky,initstickz);
			StickBgShadow.GetComponent<SpriteRenderer>().color = new Color(0f,0f,0f,.6f);
			
			newsticky = initsticky;
			
			// A pull of 0.7 units or less counts as a tap and cancels.
			if((firstychange-ychange)<=.7f)
			{
				resetstick();
				return;
			}
			float powerlimt=MAX_POWER_1;
			
			if(OfflineBrimeZaEightBallClientGamePlay.player1)
			{
				powerlimt = loadMaxPower(ShareNetWork.player.table.you.idstick);
			}
			else
			{
				powerlimt = loadMaxPower(ShareNetWork.player.table.sale.idstick);
			}
			// Scales the pull beyond the 0.7 dead zone. A 3.35-unit pull gives (3.35 − 0.7) / 5.3
			// = 0.5, and with a 0.8 cap that is 0.4. A full 6-unit pull gives exactly the cap.
			power = (Math.Abs(ychange-firstychange)-.7f)/5.3f*powerlimt;
			if(power<=.01f)
			{
				resetstick();
				return;
			}
			if(power>powerlimt)
				power = powerlimt;
			// The x and y of the shot direction are negated, and the cue ball's current x and y
			// are passed along with the aim angle.
			Vector3 shotdir = vmath.dirShot(OfflineBrimeZaClientClickManager.alpha);
            Shoot(-shotdir.x, -shotdir.y, shotdir.z, OfflineBrimeZaHitPoint.hitpoint_x, OfflineBrimeZaHitPoint.hitpoint_y, power, myProgram.balls.ball[0].r.x, myProgram.balls.ball[0].r.y, OfflineBrimeZaClientClickManager.alpha);
			flag=false;
			
		}
	}
	
	public static void movedownstick()
	{
		ismovedown = true;
	}
	
	public static void moveupstick()
	{
		ismoveup = true;
	}
	
	/// <summary>
	/// Rechecks the turn state just before firing. flag must still be true here, which is why
	/// Update clears it only after this call.
	/// </summary>
	private void Shoot(float dirX, float dirY, float dirZ, float hitX, float hitY, float shotPower, float cueBallX, float cueBallY, float shotAlpha)
	{
		if(OfflineBrimeZaEightBallClientGamePlay.isnewshot==false || OfflineBrimeZaEightBallTimeLine.timeRemaining <= 1f||flag==false||OfflineBrimeZaEightBallClientGamePlay.isfinished==true)
		{
			resetstick();
			return;
		}
		sticksend=true;
		OfflineBrimeZaEightBallClientGamePlay.setparabeforeshot();
		if(isinup==true||ismoveup==true)
		{
			ismoveup=false;
			movedownstick();
		}
		mastershootball(dirX,dirY,dirZ,hitX,hitY,shotPower,cueBallX,cueBallY,shotAlpha);
	}
	
	/// <summary>
	/// Stores one shot's parameters in the static fields that the stored-shot block in Update
	/// reads, then counts the turn and starts the cue stick's before-hit movement.
	/// </summary>
	public static void mastershootball(float dirX, float dirY, float dirZ, float hitX, float hitY, float shotPower, float cueBallX, float cueBallY, float shotAlpha)
	{
		shootx = dirX;
		shooty = dirY;
		shootz = dirZ;
		shoothitx = hitX;
		shoothity = hitY;
		shootpower = shotPower;
		cuex = cueBallX;
		cuey = cueBallY;
		alphareceived = shotAlpha;
		OfflineBrimeZaEightBallClientGamePlay.turnnum++;
	    dichuyengiataogay();
	}
	
	/// <summary>
	/// Sets the before-hit state to 100 and the cue stick's travel offset to 9.
	/// </summary>
	public static void dichuyengiataogay()
	{
		OfflineBrimeZaClientClickManager.ismovebeforehit=100;
		OfflineBrimeZaClientClickManager.posforcuestickmovebeforehit=9f;
	}
	
	/// <summary>
	/// Finds the stick by id and maps sucmanh 0 to 7 onto 0.8 to 1.15 in steps of 0.05; any other
	/// value, negative ones included, gives 1.2. An unknown id or a null list gives the lowest cap,
	/// 0.8.
	/// </summary>
	private float loadMaxPower(int idstick)
	{
		if(ShareNetWork.arrStick!=null)
		{
			for(int i=0;i<ShareNetWork.arrStick.Count;i++)
			{
				if(ShareNetWork.arrStick[i].id==idstick)
				{
					OStick st = ShareNetWork.arrStick[i];
					if(st.sucmanh==0)
						return MAX_POWER_1;
					else if(st.sucmanh==1)
						return MAX_POWER_2;
					else if(st.sucmanh==2)
						return MAX_POWER_3;
					else if(st.sucmanh==3)
						return MAX_POWER_4;
					else if(st.sucmanh==4)
						return 1f;
					else if(st.sucmanh==5)
						return MAX_POWER_6;
					else if(st.sucmanh==6)
						return MAX_POWER_7;
					else if(st.sucmanh==7)
						return MAX_POWER_8;
					else
						return MAX_POWER_9;
				}
            }
        }
		return MAX_POWER_1;
	}
	
	
}
