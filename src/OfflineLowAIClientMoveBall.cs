/*
 * Drives the 16 ball objects and their shadows in the offline game from the physics core in
 * myProgram. It also runs the simulation after a shot, hands the results back to the gameplay
 * class, and handles the menu, the sound toggle and a two-item stick shop. Other classes talk to
 * it mostly through public static flags and fields, such as shoted, setposforcueball,
 * getballfromhole, dx..hity and cuex/cuey, which Update reads once per frame. Shop buttons and the
 * buy-stick listener callbacks also only raise flags. Update then sends the matching TCP message
 * (id 82) or redraws the shop, and returns early on that frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityPluginForWindowsPhone;
using OfflineLowAIAssemblyCSharp;

public class OfflineLowAIClientMoveBall : MonoBehaviour, buystickgameplayListener {
	/// <summary>
	/// Passed to vmath.initPointInCircle, together with the cue ball's x and y, CUR_MAGNITUDE and
	/// alpha, each time the cue ball is placed by Update.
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
	/// <summary>
	/// Table-space position of each ball as read from the core in reStart.
	/// </summary>
	private Vector3[] startpos=new Vector3[16];
	/// <summary>
	/// True for a ball that is out of play and hidden; Update's draw loop skips flagged balls, and
	/// a ball is flagged there as soon as the core reports in_game 0.
	/// </summary>
	private bool[] flag=new bool[16];
	private int anglecueballguide=651;
	private float diameter=0.6858f;
	private float magnitudemax=200;
	
	/// <summary>
	/// Raised by the listener callbacks below and consumed by Update, so the shop redraw runs
	/// inside Update rather than inside the callback.
	/// </summary>
	private bool ismuathanhcong=false;
	private bool ismualoi=false;
	private bool issudungthanhcong=false;
	private string messmuathanhcong=null;
	private string messmualoi=null;
	
	/// <summary>
	/// Index into ShareNetWork.arrStick of the stick picked by callbuystick; Update reads it when
	/// building the buy or use message.
	/// </summary>
	public static int numstick;
	/// <summary>
	/// The three static request flags set by callbuystick; Update checks ismua, then isdasudung,
	/// then issudung, and handles at most one per frame.
	/// </summary>
	public static bool isdasudung;
	public static bool issudung;
	public static bool ismua;
	
	private string lines = "";
	private bool ismenu=false;
	
	private ArrayList arrItemStick;
	public GameObject itemstick1;
	public GameObject itemstick2;
	public GameObject StickGrid;
	
	/// <summary>
	/// 1 while the core still reports motion; proceed_dt's return value is stored here each
	/// simulated step.
	/// </summary>
	private int balls_moving=0;
	/// <summary>
	/// count is the number of core steps that returned motion since the shot; drawcount is how many
	/// frames have been drawn; the shot ends when drawcount catches up with count.
	/// </summary>
	private int count=0,drawcount=0,draw=0;
	public static bool shoted=false,shotdeal=false,init=false,setposforcueball=false,getballfromhole=false,isrestart=false;
	private int drawcycle=0;
	private bool phase1=false,phase2=false;
	private Vector3 intersec1, intersec2;
	
	public static Vector3 pointnotfound=new Vector3(0,0,0);
	public static Vector3 pointfound=new Vector3(0,0,0);
	public static Vector3 pointdirdes=new Vector3(0,0,0);
	public static Vector3 pointdirref=new Vector3(0,0,0);
	public static Vector3 ballfound=new Vector3(0,0,0);
	public static Vector3 pointsource=new Vector3(0,0,0);
	
	private bool end=false;
	private bool isshowstick;
	
	private float kiemtravelau;
	
	/// <summary>
	/// Shot parameters and cue position written by other classes before OfflineLowAIStick.stickshot
	/// is raised; Update passes them straight to myProgram.PlayShot.
	/// </summary>
	public static float dx,dy,dz,pw,hitx,hity;
	public static float cuex,cuey;
	
	public GameObject sFrameMessage;
	public GameObject stvMessage;
	public GameObject sPivotOnMessage;
	public GameObject sPivotOffMessage;
	
	public GameObject sStreem;
	public GameObject sVolume;
	public GameObject spivotvolumeon;
	public GameObject spivotvolumeoff;
	
	/// <summary>
	/// minstick and maxstick bound the owned, level-eligible stick indexes from getminmaxstick;
	/// numminstick and nummaxstick are the lowest and highest indexes currently shown in the shop.
	/// </summary>
	private int minstick,maxstick,nummaxstick,numminstick;
	private int t;
	/// <summary>
	/// Index of the last stick placed by the most recent shop fill, used by the buy buttons and the
	/// paging checks.
	/// </summary>
	private int numstickshop;
	
	/// <summary>
	/// Shared by every instance and by the static helpers; indexes match the core's ball indexes,
	/// with 0 being the cue ball.
	/// </summary>
	public static GameObject[] Ball=new GameObject[16];
	public static GameObject[] BallShadow=new GameObject[16];
	
	/// <summary>
	/// Fills the static arrays by fixed scene paths before reStart, which indexes them for all 16
	/// balls.
	/// </summary>
	void Start () {
		init=false;
		for(int i=0; i<16;i++){
			Ball[i]=GameObject.Find("/Total/PelroDexObjectsForPlay/Balls/Ball"+i);
		}
		for(int i=0; i<16;i++){
			BallShadow[i]=GameObject.Find("/Total/PelroDexObjectsForPlay/RootBg/Camera/ballshadow/ballshadow"+i);
		}
		reStart();
		
		ismenu=false;
	}
	
	public static void setrestart(){
		isrestart=true;
	}
	
	/// <summary>
	/// Resets the core through myProgram.Init, then shows or hides each ball and shadow according
	/// to the core's in_game and clears all shot state. When a player is logged in, it also
	/// computes the shop bounds and registers this object as the buy-stick listener.
	/// </summary>
	void  reStart (){
		getballfromhole=false;
		isshowstick=false;
		arrItemStick=new ArrayList();
		
		if(ShareNetWork.player!=null){
			getminmaxstick();
			ShareNetWork.session.itsMessenger.setBuyStickGamePlayListener(this);
		}
		myProgram.Init();
		
		balls_moving =0;
		for (int i=0;i<16;i++)
		{
			flag[i]=false;
		}
		// Starts at 1, so the cue ball is never flagged here and is always drawn after a restart.
		for(int i=1;i<16;i++)
		{
			if(myProgram.balls.ball[i].in_game==0)
			{
				flag[i]=true;
			}
		}
		for(int i=0;i<16;i++)
		{
			startpos[i]=vmath.getTableCorFromCore(myProgram.balls.ball[i].r);
	    	if (flag[i]!=true)
	    	{
	    		Ball[i].GetComponent<Renderer>().enabled=true;
				BallShadow[i].SetActive(true);
				Ball[i].transform.position=startpos[i];
				setShadowInitPos(i);
	    	}else{
	    		Ball[i].GetComponent<Renderer>().enabled=false;
	    		setInvisibleBallShadow(i);
	    	}
		}
		setposforcueball=false;
		drawcycle=0;
		end=false;
		shoted=false;
		shotdeal=false;
		count=0;
		drawcount=0;
		isrestart=false;
		init=true;
		
		// Brings the music button, volume sprite and slider into line with the stored setting.
		if(!ShareNetWork.isMusic){
			ButtonMusic.GetComponent<UISprite>().spriteName="rung_un";
			sVolume.GetComponent<UISprite>().spriteName="sound_off";
			sStreem.transform.position=spivotvolumeoff.transform.position;
		}else{
			ButtonMusic.GetComponent<UISprite>().spriteName="rung";
			sVolume.GetComponent<UISprite>().spriteName="sound";
			sStreem.transform.position=spivotvolumeon.transform.position;
		}
	}
	
	/// <summary>
	/// Slides the message frame in over 1 second, waits 3 seconds, then slides it out again; run
	/// with StartCoroutine.
	/// </summary>
	private IEnumerator CallMessage(){
		iTween.MoveTo(sFrameMessage,new Vector3(sPivotOnMessage.transform.position.x,sPivotOnMessage.transform.position.y,sPivotOnMessage.transform.position.z),1);
		yield return new WaitForSeconds(3);
		iTween.MoveTo(sFrameMessage,new Vector3(sPivotOffMessage.transform.position.x,sPivotOffMessage.transform.position.y,sPivotOffMessage.transform.position.z),1);
	}
	
	/// <summary>
	/// Clears the shared shot flags; since they are static, they otherwise keep their values into
	/// the next time this scene runs.
	/// </summary>
	public static void resetstaticvar(){
		shoted = shotdeal = false;
		init = setposforcueball = getballfromhole = isrestart = false;
	}
	
	void Update(){
		// Puts the cue ball back on the table. It tries a fixed list of spots and takes the first
		// one that checkfreepos finds clear.
		if(getballfromhole){
			Ball[0].GetComponent<Renderer>().enabled=true;
			myProgram.balls.ball[0].in_game = 1;
			myProgram.balls.ball[0].in_hole = 0;
			// Default core position; if none of the candidate spots is free, r stays at (10,10,0)
			// and the transform is not moved.
			myProgram.balls.ball[0].r = vmath.vec_xyz(10,10,0);
			
			if(checkfreepos(new Vector3(1.25f,0,0))){
				myProgram.balls.ball[0].r=vmath.vec_xyz(0,0,0);
				Ball[0].transform.position=new Vector3(1.25f,0,0);
			}else if(checkfreepos(new Vector3(-1.417f,0,0))){
				// Each game position is the core position times 10, with 1.25 added to x, e.g.
				// core x -0.2667 gives 10*-0.2667+1.25 = -1.417.
				myProgram.balls.ball[0].r=vmath.vec_xyz(-0.2667f,0,0);
				Ball[0].transform.position=new Vector3(-1.417f,0,0);
			}else if(checkfreepos(new Vector3(-0.528f,0,0))){
				myProgram.balls.ball[0].r=vmath.vec_xyz(-0.1778f,0,0);
				Ball[0].transform.position=new Vector3(-0.528f,0,0);
			}else if(checkfreepos(new Vector3(1.25f,-2.667f,0))){
				myProgram.balls.ball[0].r=vmath.vec_xyz(0,-0.2667f,0);
				Ball[0].transform.position=new Vector3(1.25f,-2.667f,0);
			}else if(checkfreepos(new Vector3(1.25f,-3.556f,0))){
				myProgram.balls.ball[0].r=vmath.vec_xyz(0,-0.3556f,0);
				Ball[0].transform.position=new Vector3(1.25f,-3.556f,0);
			}else if(checkfreepos(new Vector3(1.25f,-5.334f,0))){
				myProgram.balls.ball[0].r=vmath.vec_xyz(0,-0.5334f,0);
				Ball[0].transform.position=new Vector3(1.25f,-5.334f,0);
			}
			myProgram.balls.ball[0].v = vmath.vec_xyz(0,0,0);
			myProgram.balls.ball[0].w = vmath.vec_xyz(0,0,0);
			BallShadow[0].SetActive(true);
			BallShadow[0].transform.position = changeZpos(Ball[0].transform.position);
			// Unflags the cue ball so the draw loop renders it again, then publishes the new
			// position to the gameplay and click manager classes.
			flag[0]=false; 
			OfflineLowAIEightBallClientGamePlay.cueballpos=Ball[0].transform.position;
			OfflineLowAIClientClickManager.corcueball3d=OfflineLowAIEightBallClientGamePlay.cueballpos;
			vmath.initPointInCircle(MAX_ANGLE_DIVIDE,OfflineLowAIClientClickManager.CUR_MAGNITUDE,Ball[0].transform.position.x,Ball[0].transform.position.y,OfflineLowAIClientClickManager.alpha);
			getballfromhole=false;
			OfflineLowAIClientClickManager.firstendshot=true;
		}
		
		// Set by other classes after they write OfflineLowAIEightBallClientGamePlay.cueballpos;
		// copies that spot into the core and stops the ball.
		if(setposforcueball==true){
			myProgram.balls.ball[0].r = vmath.getCoreCorFromGame(OfflineLowAIEightBallClientGamePlay.cueballpos);
			myProgram.balls.ball[0].v = vmath.vec_xyz(0,0,0);
			myProgram.balls.ball[0].w = vmath.vec_xyz(0,0,0);
			Ball[0].transform.position=OfflineLowAIEightBallClientGamePlay.cueballpos;
			BallShadow[0].transform.position = changeZpos(Ball[0].transform.position);
			setposforcueball=false;
			vmath.initPointInCircle(MAX_ANGLE_DIVIDE,OfflineLowAIClientClickManager.CUR_MAGNITUDE,Ball[0].transform.position.x,Ball[0].transform.position.y,OfflineLowAIClientClickManager.alpha);
		}
		
		// Starts a shot once per stick stroke: shoted blocks re-entry until the draw loop
		// finishes, and stickshot is cleared at the end of this block.
		if(shoted==false && OfflineLowAIStick.stickshot==true){
				kiemtravelau=Time.time;
				shotdeal=true;
			
				shoted=true;
				OfflineLowAIEightBallClientGamePlay.setparabeforeshot();
				OfflineLowAIEightBallClientGamePlay.needinvisiblecallhole=true;
				OfflineLowAIClientClickManager.cuestick.SetActive(false);
				// The cue ball's core position is reset from cuex and cuey after
				// resetballinformation, so PlayShot starts from where the cue was aimed.
				myProgram.resetballinformation();
				myProgram.balls.ball[0].r = vmath.getCoreCorFromGame(new Vector3(cuex,cuey,0));
		
				if(myProgram.balls.ball[0].in_game == 0){
					myProgram.balls.ball[0].in_game = 1;
				}
				myProgram.PlayShot(dx,dy,dz,pw,hitx,hity);
		
				// Arms the simulation in the same frame: phase2 lets proceed_dt run below, and
				// phase1 false lets the draw loop run.
				balls_moving=1;
				draw=0;
				count=0;
				drawcount=0;
				phase1=false;	
				phase2=true;
				drawcycle=1;
				OfflineLowAIStick.stickshot=false;
				OfflineLowAIHitPoint.needreset=true;
		}
		
		// Each branch returns, so on a frame that handles a shop request, the menu key, the
		// simulation step and the draw are skipped.
		if(ismua){
			ismua=false;
			Message msg = new Message(82);
			// Buy request: leading byte 1, then the stick id and its money and jewel prices.
			myIO.writeByte(1,msg);
			myIO.writeInt(ShareNetWork.arrStick[numstick].id,msg);
			myIO.writeLong(ShareNetWork.arrStick[numstick].money,msg);
			myIO.writeLong(ShareNetWork.arrStick[numstick].jewel,msg);
			ShareNetWork.session.sendMessageTCP(msg);
			return;
		}else if(isdasudung){
			isdasudung=false;
			CallCloseDialogStick();
			return;
		}else if(issudung){
			issudung=false;
		
			// Use request: leading byte 0 and the stick id only.
			Message msg = new Message(82);
			myIO.writeByte(0,msg);
			myIO.writeInt(ShareNetWork.arrStick[numstick].id,msg);
			ShareNetWork.session.sendMessageTCP(msg);
			return;
		}else if(ismualoi){
			
			// The buy error is only acknowledged; messmualoi is stored but not displayed here.
			ismualoi=false;
			return;
		}else if(ismuathanhcong){
			ismuathanhcong=false;
			CallStickShop();
			return;
		}else if(issudungthanhcong){
			issudungthanhcong=false;
			CallStickShop();
			return;
		}
		
		// The Escape key toggles the slide-in menu; the NGUI camera collider is turned on while
		// the menu is open.
		if(Input.GetKeyDown(KeyCode.Escape)){
			if(!ismenu){
				ismenu=true;
				CameraNgui.GetComponent<BoxCollider>().enabled=true;
				sMenu.GetComponent<BoxCollider>().enabled=false;
				iTween.MoveTo(sFrameMenu,pivotmenuon.transform.position,1.2f);
			}else{
				ismenu=false;
				sMenu.GetComponent<BoxCollider>().enabled=true;
				CameraNgui.GetComponent<BoxCollider>().enabled=false;
				iTween.MoveTo(sFrameMenu,pivotmenuoff.transform.position,0.6f);
			}
		}
		
		// Advances the physics core by one 0.012 step per frame while balls move. count grows only
		// on steps that still report motion.
		if(balls_moving==1 && phase2 && draw%1==0){
			balls_moving = OfflineLowAIAssemblyCSharp.myProgram.proceed_dt(myProgram.balls,myProgram.walls,0.012f);
			if(balls_moving == 1){
				count++;	
			}
		}
		
		// Copies the current core state onto the visible balls, one frame per counted step. For
		// example, if the core stops on the third step, count stays 2, and on that frame drawcount
		// is already 2, so the else branch ends the shot.
		if(phase1==false && shoted==true && draw%1==0){
			if(drawcount<count){
				for (int i=0;i<16;i++)
		    	{
		       		if (flag[i]!=true) {
		       			if(myProgram.balls.ball[i].in_game != 0){
		       				// Same core-to-game mapping as above: x*10+1.25, y*10, z*10; the
		       				// shadow keeps z at -1.
		       				Ball[i].transform.position 
								= new Vector3(10 * myProgram.balls.ball[i].r.x + 1.25f,10 * myProgram.balls.ball[i].r.y,10 * myProgram.balls.ball[i].r.z);	
		       				BallShadow[i].transform.position = new Vector3(10 * myProgram.balls.ball[i].r.x + 1.25f,10 * myProgram.balls.ball[i].r.y,-1f);	
		      				// Spins the mesh by the negated angular velocity each frame, in world
		      				// space.
		      				Ball[i].transform.Rotate(-myProgram.balls.ball[i].w.x*1f,-myProgram.balls.ball[i].w.y*1f,-myProgram.balls.ball[i].w.z*1f,Space.World);		
		       			}else{
		       				// A ball that left play during this shot is hidden and flagged, so
		       				// later frames and restarts skip it.
		       				flag[i]=true;
		       				Ball[i].GetComponent<Renderer>().enabled=false;
		       				setInvisibleBallShadow(i);
		       			}
		      		}
		 		}
		 		drawcount++;
			}else{ 
				
				// Hands the core's shot results to the gameplay class, then clears shoted so a new
				// stroke can start.
				end=true;
				OfflineLowAIEightBallClientGamePlay.setparaaftershot(myProgram.ballfirsttouch,myProgram.newballinhole,myProgram.ball0inhole,
					myProgram.numberballinhole,myProgram.ball8inhole,myProgram.bih,myProgram.numberballinwall,myProgram.smallballinwall,myProgram.bigballinwall,myProgram.holeball8in);
					shoted=false;
			}
		}
		// Once the core reports no motion, simulation stops (phase2 off) and phase1 turns on,
		// which also keeps the draw loop from running until the next shot resets it.
		if(balls_moving==0  && phase2 == true){
					phase2=false;
		}
		if(balls_moving==0  && phase1 == false){
					phase1 = true;
		}
		if(phase2==true){
			draw++;
		}
	}

	/// <summary>
	/// Zeroes the velocity and spin of all 16 balls in the core without touching their positions.
	/// </summary>
	private void  stopcore (){
		for (int i=0;i<16;i++)
    	{
				myProgram.balls.ball[i].v = vmath.vec_xyz(0,0,0);
				myProgram.balls.ball[i].w = vmath.vec_xyz(0,0,0);
		}
	}
	
	/// <summary>
	/// Both overloads reset the core with resetb, then write core positions for indexes 0 to 15, so
	/// each array must hold at least 16 entries.
	/// </summary>
	public static void setposforallball(float[] posx,float[] posy){
		myProgram.resetb();
		for(int i=0; i<16; i++){
			myProgram.balls.ball[i].r=vmath.vec_xyz(posx[i],posy[i],0);
		}
	}
	
	/// <summary>
	/// Also sets in_game from the third array, which reStart later uses to decide which balls to
	/// hide.
	/// </summary>
	public static void setposforallball(float[] posx,float[] posy,int[] ingame){
			myProgram.resetb();
			for (int i=0;i<16;i++)
	    	{
				myProgram.balls.ball[i].r=vmath.vec_xyz(posx[i],posy[i],0);
				myProgram.balls.ball[i].in_game=ingame[i];
			}
	}
	
	private void  setShadowInitPos (int i){
		BallShadow[i].transform.position = changeZpos(Ball[i].transform.position);
	}
	
	/// <summary>
	/// Keeps x and y and puts z at -1, the shadow layer used throughout this class.
	/// </summary>
	public Vector3 changeZpos(Vector3 vecin){
		return new Vector3(vecin.x,vecin.y,-1);
	}
	
	public static void setVisibleAllBallAndShadow(bool bl){
		for(int i=0; i<16; i++){
			BallShadow[i].SetActive(bl);
			Ball[i].GetComponent<Renderer>().enabled=bl;
		}
	}
	
	public void setInvisibleBallShadow(int i){
		BallShadow[i].SetActive(false);
	}
	
	/// <summary>
	/// Returns false if any in-play ball from 1 to 15 has its table position within 0.6858 of
	/// vecin; the cue ball itself is not checked.
	/// </summary>
	public bool checkfreepos(Vector3 vecin){
		var b=true;
			for(int j=1; j<16;j++){
					if(myProgram.balls.ball[j].in_game !=0 && vmath.magnitude(vmath.getTableCorFromCore(myProgram.balls.ball[j].r),vecin)<0.6858f){
						b=false;
						break;
					}
			}
		return b;
	}
	
	/// <summary>
	/// Opening the menu also removes any shop items and hides the stick frame; a second call closes
	/// the menu instead.
	/// </summary>
	public void  CallMenu (){	
		if(!ismenu){
			ismenu=true;
			
			OfflineLowAIEightBallClientGamePlay.batmes=false;
			for(int i=0; i<arrItemStick.Count;i++){
				Destroy(arrItemStick[i] as GameObject);
			}
			arrItemStick.Clear();
			FrameStick.SetActive(false);
			CameraNgui.GetComponent<BoxCollider>().enabled=true;
			iTween.MoveTo(sFrameMenu,pivotmenuon.transform.position,1.2f);
		}else{
			CallCloseMenu();
		}
	}
	
	public void  CallCloseMenu (){
		if(ismenu){
			ismenu=false;
			
			OfflineLowAIEightBallClientGamePlay.batmes=true;
			CameraNgui.GetComponent<BoxCollider>().enabled=false;
			iTween.MoveTo(sFrameMenu,pivotmenuoff.transform.position,0.6f);
		}
	}
	
	/// <summary>
	/// Closes the menu and shows sDialog, with the menu button and NGUI camera colliders off and
	/// batmes false until CallCloseDiaog undoes them.
	/// </summary>
	public void  CallBack (){
		CallCloseMenu();
		sMenu.GetComponent<BoxCollider>().enabled=false;
		CameraNgui.GetComponent<BoxCollider>().enabled=false;
		OfflineLowAIEightBallClientGamePlay.batmes=false;
		sDialog.SetActive(true);
	}
	
	/// <summary>
	/// Flips ShareNetWork.isMusic, updates the three controls, and stores the choice under
	/// "settingmusic" as "1" or "0".
	/// </summary>
	public void  CallSound (){
		if(ShareNetWork.isMusic){
			ButtonMusic.GetComponent<UISprite>().spriteName="rung_un";
			sVolume.GetComponent<UISprite>().spriteName="sound_off";
			sStreem.transform.position=spivotvolumeoff.transform.position;
			PlayerPrefs.SetString("settingmusic","0");
			ShareNetWork.isMusic=false;
		}else{
			ButtonMusic.GetComponent<UISprite>().spriteName="rung";
			sVolume.GetComponent<UISprite>().spriteName="sound";
			sStreem.transform.position=spivotvolumeon.transform.position;
			PlayerPrefs.SetString("settingmusic","1");
			ShareNetWork.isMusic=true;
		}
	}
	
	/// <summary>
	/// Ignored once the game is finished; otherwise it closes the dialog and records the quit time
	/// for the gameplay class.
	/// </summary>
	public void CallQuit (){
		if(OfflineLowAIEightBallClientGamePlay.isfinished){
			return;
		}
		CallCloseDiaog();
		OfflineLowAIEightBallClientGamePlay.quittime = Time.time;
	}
	
	public void  CallCloseDiaog (){
		sMenu.GetComponent<BoxCollider>().enabled=true;
		CameraNgui.GetComponent<BoxCollider>().enabled=false;
		OfflineLowAIEightBallClientGamePlay.batmes=true;
		sDialog.SetActive(false);
	}
	
	/// <summary>
	/// Without a logged-in player it only shows the sign-in message; otherwise it toggles the shop,
	/// closing the menu and filling the first page when opening.
	/// </summary>
	public void  CallSelectStick (){
		if(ShareNetWork.player==null){
			stvMessage.GetComponent<UILabel>().text=VN.banphaidangnhap;
			StartCoroutine(CallMessage());
			return;
		}
		if(isshowstick){
			CallCloseDialogStick();
		}else{
			isshowstick=true;
			FrameStick.SetActive(true);
			CallCloseMenu();
			CallStickShop();
		}
	}
	
	/// <summary>
	/// Destroys the shown shop items and hides the frame; also reached from Update when the picked
	/// stick needs no request.
	/// </summary>
	private void  CallCloseDialogStick (){
		isshowstick=false;
		OfflineLowAIEightBallClientGamePlay.batmes=true;
		for(int i=0; i<arrItemStick.Count;i++){
			Destroy(arrItemStick[i] as GameObject);
		}
		arrItemStick.Clear();
		FrameStick.SetActive(false);
	}
	
	/// <summary>
	/// Finds the first and last indexes of sticks the player owns and whose level is reached. A
	/// malformed shopstick entry drops that stick through the caught exception.
	/// </summary>
	private void  getminmaxstick (){
		if(ShareNetWork.arrStick==null){
			return;
		}
		bool minset=false;
		for(int i=0; i<ShareNetWork.arrStick.Count; i++){ 
			if(ShareNetWork.player.getLevel()>=ShareNetWork.arrStick[i].level){
				try{
					for(int j=0; j<ShareNetWork.player.shopstick.Split(':').Length;j++){
						if(Convert.ToInt16(ShareNetWork.player.shopstick.Split(':')[j].Split('&')[0])==ShareNetWork.arrStick[i].id){
							if(!minset){
								minset=true;
								minstick=i;
							}
							maxstick=i;
						}
					}
				}catch(Exception){}
			}
		}
	}
	
	/// <summary>
	/// Shows the next page: up to two owned, level-eligible sticks after nummaxstick, in ascending
	/// index order. shopstick entries are separated by ':', and each holds the stick id before
	/// '&amp;' and a flag after it; an entry that fails to parse drops that stick through the
	/// catch.
	/// </summary>
	private void  callNext (){
		OfflineLowAIEightBallClientGamePlay.batmes=false;
			for(int i=0; i<arrItemStick.Count;i++){
				Destroy(arrItemStick[i] as GameObject);
			}
			arrItemStick.Clear();
			t=0;
			// t counts the items placed; the loop stops once two are shown.
			for(int i=nummaxstick+1; i<ShareNetWork.arrStick.Count; i++){ 
				if(t<2){
					if(ShareNetWork.player.getLevel()>=ShareNetWork.arrStick[i].level){ 
						try{
							for(int j=0; j<ShareNetWork.player.shopstick.Split(':').Length;j++){
								if(Convert.ToInt16(ShareNetWork.player.shopstick.Split(':')[j].Split('&')[0])==ShareNetWork.arrStick[i].id){
									// A flag of 1 passes true to initbuystick, which selects the
									// "dung" button sprite; any other value selects "sd".
									if(Convert.ToInt16(ShareNetWork.player.shopstick.Split(':')[j].Split('&')[1])==1){
										if(t==0){
											numminstick=i;
											initbuystick(i,true,itemstick1,t);
										}else{
											nummaxstick=i;
											initbuystick(i,true,itemstick2,t);
										}
										// After the loop, numstickshop is the highest index shown
										// on this page.
										numstickshop=i;
										t++;
									}else{
										if(t==0){
											numminstick=i;
											initbuystick(i,false,itemstick1,t);
										}else{
											nummaxstick=i;
											initbuystick(i,false,itemstick2,t);
										}
										numstickshop=i;
										t++;
									}
								}
							}
						}catch(Exception){}
					}
				}else{
					break;
				}
			}	
	}
	
	/// <summary>
	/// With two items shown the small button's stick is the first one shown (itemstick1), and
	/// numstickshop the last: numminstick after paging forward, nummaxstick after paging back.
	/// With one it uses numstickshop.
	/// </summary>
	public void  CallBuyStickSmall (){
		var i=numstickshop;
		if(t>1){
			i=(numstickshop==nummaxstick)?numminstick:nummaxstick;
		}
		callbuystick(i);
	}
	
	/// <summary>
	/// Acts on numstickshop, the stick in the lower slot.
	/// </summary>
	public void  CallBuyStickHigh (){
		callbuystick(numstickshop);
	}
	
	/// <summary>
	/// Does nothing when the player's level is below the stick's level. Otherwise it raises one
	/// request flag for Update: isdasudung for an owned stick with flag 1, issudung for an owned
	/// stick with another flag, and ismua when no shopstick entry matches.
	/// </summary>
	private void  callbuystick(int i){
		if(ShareNetWork.player.getLevel()>=ShareNetWork.arrStick[i].level){ 
				var kt=false;
				numstick=i;
				
				try{
					for(int j=0; j<ShareNetWork.player.shopstick.Split(':').Length;j++){
						if(Convert.ToInt16(ShareNetWork.player.shopstick.Split(':')[j].Split('&')[0])==ShareNetWork.arrStick[i].id){
							if(Convert.ToInt16(ShareNetWork.player.shopstick.Split(':')[j].Split('&')[1])==1){
								isdasudung=true;
								kt=true;
							}else{
								issudung=true;
								kt=true;
							}
						}
					}
				}catch(Exception){}
				
				if(kt==false){
					ismua=true;
				}
			}
			return;
	}
	
	/// <summary>
	/// Shows the previous page by scanning down from numminstick-1. The first match (higher index)
	/// goes in the lower slot and the second in the upper one, so the page still reads in ascending
	/// order. For example, with numminstick 5 and eligible owned indexes 2 and 4: index 4 becomes
	/// nummaxstick at y -215, index 2 becomes numminstick at y -123, and numstickshop ends at 2.
	/// </summary>
	private void  callPrev (){
		OfflineLowAIEightBallClientGamePlay.batmes=false;
			for(int i=0; i<arrItemStick.Count;i++){
				Destroy(arrItemStick[i] as GameObject);
			}
			arrItemStick.Clear();
			t=0;
			for(int i=numminstick-1; i>=0; i--){ 
				if(t<2){
					if(ShareNetWork.player.getLevel()>=ShareNetWork.arrStick[i].level){
						try{
							for(int j=0; j<ShareNetWork.player.shopstick.Split(':').Length;j++){
								if(Convert.ToInt16(ShareNetWork.player.shopstick.Split(':')[j].Split('&')[0])==ShareNetWork.arrStick[i].id){
									if(Convert.ToInt16(ShareNetWork.player.shopstick.Split(':')[j].Split('&')[1])==1){
										if(t==0){
											numminstick=i;
											nummaxstick=i;
											initbuystick(i,true,itemstick1,1);
										}else{
											initbuystick(i,true,itemstick2,0);
											numminstick=i;
										}
										numstickshop=i;
										t++;
									}else{
										if(t==0){
											numminstick=i;
											nummaxstick=i;
											initbuystick(i,false,itemstick1,1);
										}else{
											initbuystick(i,false,itemstick2,0);
											numminstick=i;
										}
										numstickshop=i;
										t++;
									}
								}
							}
						}catch(Exception){}
					}
				}else{
					break;
				}
			}	
	}
	
	/// <summary>
	/// Pages forward only while the last shown index is below maxstick from getminmaxstick.
	/// </summary>
	public void  CallNextStickShop (){
		if(numstickshop<maxstick){
			callNext();
		}
	}
	
	/// <summary>
	/// Pages back only while the lowest shown index is above minstick.
	/// </summary>
	public void  CallPrevStickShop (){
		if(Math.Min(numstickshop,numminstick)>minstick){
			callPrev();
		}
	}
	
	/// <summary>
	/// Fills the first page from index 0 with the same rules as callNext, resetting numstickshop to
	/// 0 first.
	/// </summary>
	private void  CallStickShop (){
		OfflineLowAIEightBallClientGamePlay.batmes=false;
		for(int i=0; i<arrItemStick.Count;i++){
				Destroy(arrItemStick[i] as GameObject);
			}
			arrItemStick.Clear();
			t=0;
			numstickshop=0;
			for(int i=0; i<ShareNetWork.arrStick.Count; i++){ 
				if(t<2){
					if(ShareNetWork.player.getLevel()>=ShareNetWork.arrStick[i].level){
						try{
							for(int j=0; j<ShareNetWork.player.shopstick.Split(':').Length;j++){
								if(Convert.ToInt16(ShareNetWork.player.shopstick.Split(':')[j].Split('&')[0])==ShareNetWork.arrStick[i].id){
									if(Convert.ToInt16(ShareNetWork.player.shopstick.Split(':')[j].Split('&')[1])==1){
										if(t==0){
											numminstick=i;
											initbuystick(i,true,itemstick1,t);
										}else{
											nummaxstick=i;
											initbuystick(i,true,itemstick2,t);
										}
										numstickshop=i;
										t++;
									}else{
										if(t==0){
											numminstick=i;
											initbuystick(i,false,itemstick1,t);
										}else{
											nummaxstick=i;
											initbuystick(i,false,itemstick2,t);
										}
										numstickshop=i;
										t++;
									}
								}
							}
						}catch(Exception){}
					}
				}else{
					break;
				}
			}	
	}
	
	/// <summary>
	/// Builds one shop row from a prefab under StickGrid and tracks it in arrItemStick so the page
	/// fills can destroy it. t picks the slot: 0 puts the row at y -123, anything else at y -215.
	/// </summary>
	private void  initbuystick (int i,bool sd,GameObject itemstick,int t){
		GameObject obj=Instantiate(itemstick) as GameObject;
			obj.transform.parent=StickGrid.transform;
			obj.transform.localScale=new Vector3(1,1,1);
			if(t==0){
				obj.transform.localPosition=new Vector3(0,-123,0);
			}else{
				obj.transform.localPosition=new Vector3(0,-215,0);
			}
			arrItemStick.Add(obj);
			
			obj.transform.Find("tvname").gameObject.GetComponent<UILabel>().text=ShareNetWork.arrStick[i].name;
			
			// Shows the money price if it is positive, otherwise the jewel price with the "kcuong"
			// sprite; with neither, the chip is hidden and the text left empty.
			if(ShareNetWork.arrStick[i].money>0){
				obj.transform.Find("tvmoney").gameObject.GetComponent<UILabel>().text=""+ShareNetWork.arrStick[i].money;
			}else if(ShareNetWork.arrStick[i].jewel>0){
				obj.transform.Find("schip").gameObject.GetComponent<UISprite>().spriteName="kcuong";
				obj.transform.Find("tvmoney").gameObject.GetComponent<UILabel>().text=""+ShareNetWork.arrStick[i].jewel;
			}else{
				obj.transform.Find("schip").gameObject.SetActive(false);
				obj.transform.Find("tvmoney").gameObject.GetComponent<UILabel>().text="";
			}
			
			// Lights the first sucmanh, duongdan and doxoay bar sprites; the prefab needs child
			// objects numbered from 1 up to each count.
			for(int j=0; j<ShareNetWork.arrStick[i].sucmanh;j++){
				obj.transform.Find("ssucmanh"+(j+1)).gameObject.GetComponent<UISprite>().spriteName="on";
			}
			for(int j=0; j<ShareNetWork.arrStick[i].duongdan;j++){
				obj.transform.Find("sduongdan"+(j+1)).gameObject.GetComponent<UISprite>().spriteName="on";
			}
			for(int j=0; j<ShareNetWork.arrStick[i].doxoay;j++){
				obj.transform.Find("sdoxoay"+(j+1)).gameObject.GetComponent<UISprite>().spriteName="on";
			}
			
			obj.transform.Find("simage").gameObject.GetComponent<UISprite>().spriteName=ShareNetWork.arrStick[i].image;
			
			// The buy button is renamed "buy" plus the stick index, so each row carries its
			// arrStick index in the button name.
			var sbuy=obj.transform.Find("sbuy").gameObject;
			sbuy.name="buy"+i;
			if(sd){
				sbuy.GetComponent<UISprite>().spriteName="dung";
			}else{
				sbuy.GetComponent<UISprite>().spriteName="sd";
			}	
	}
	
	
	
	/// <summary>
	/// Listener callback for a money purchase: it updates the player's money, owned sticks and
	/// current stick, then sets ismuathanhcong so Update rebuilds the first shop page.
	/// </summary>
	public virtual  void  donebuystick ( string  nick ,   int  idstick ,   long  money ,   string  shopstick ,   string  mess  ){
			ismuathanhcong=true;
			ShareNetWork.player.moneys-= money;
			ShareNetWork.player.shopstick = shopstick;
			ShareNetWork.player.idstick = idstick;
			ShareNetWork.player.table.you.idstick = idstick;
			messmuathanhcong=mess;
			OfflineLowAIEightBallClientGamePlay.isdoistick=true;
	}
	
	/// <summary>
	/// Same as donebuystick, but deducts the jewel price.
	/// </summary>
	public virtual void  donebuystickbyjewel ( string  nick ,   int  idstick ,   long  jewel ,   string  shopstick ,   string  mess  ){
			ismuathanhcong=true;
			ShareNetWork.player.jewel-= jewel;
			ShareNetWork.player.shopstick = shopstick;
			ShareNetWork.player.idstick = idstick;
			ShareNetWork.player.table.you.idstick = idstick;
			messmuathanhcong=mess;
			OfflineLowAIEightBallClientGamePlay.isdoistick=true;
	}
	
	/// <summary>
	/// Only records the error; Update clears ismualoi on its next frame.
	/// </summary>
	public virtual void  exceptionbuystick ( string  mess  ){
			ismualoi=true;
			messmualoi=mess;
	}
	
	/// <summary>
	/// Updates the current stick and owned list; Update then rebuilds the shop page through
	/// issudungthanhcong.
	/// </summary>
	public virtual void  doneusingstick ( string  nick ,   int  idstick ,   string  shopstick  ){
			issudungthanhcong=true;
			ShareNetWork.player.idstick = idstick;
			ShareNetWork.player.shopstick = shopstick;
			OfflineLowAIEightBallClientGamePlay.isdoistick=true;
	}
}
