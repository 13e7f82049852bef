using UnityEngine;
using UnityPluginForWindowsPhone;


/// <summary>
/// Listener callbacks only set flags; Update acts on them later, so busy logo and message changes
/// happen on the main thread.
/// </summary>
public class OfflineDisConnectManager : MonoBehaviour , disconnectListener, outhomeListener, reconnectListener{

	public bool paused = false;
	public  static bool playeroutofgame = false;
	public bool isrecv1 = false;
	public bool isrecv2 = false;
	public bool isrecv3 = false;
	public bool isrecv4 = false;
	public bool isrecv5 = false;
	public static bool outhome = false;

	public bool isrecvdiscon = false;
	public bool disconnect = false;

	public bool isrecvrecon = false;
	public bool reconnect = false;

	public static bool disconnectcase = false;
	public static bool requestconnectcase4 = false;
	public static bool disconnectstate = false;
	public static int firstmove_preserve = -1;

	public static string ml;
	public static string sl;
	public static string mlevel;
	public static string slevel;
	public static string tiencuoc;
	
	public static bool isshootable = false;//xac dinh dua bong chay duoc hay khong
	public static bool isnewshot = false;//xac dinh bong moi thanh cong.
	public static bool penalty = false;//phan loi cho moi thanh cong.
	public static bool penaltyadv = false;//phan loi cho doi thu.mac dinh false
	public static bool selectballforfirstplayer = false;//chon bong cho player1(nguoi choi dau tien)
	public static bool selectballforsecondplayer = false;//chon bong cho player2(nguoi choi thu 2)
	public static bool endgameplayer1 = false;//nguoi choi thu 1 da het game
	public static bool endgameplayer2 = false;//nguoi choi thu 2 da het game

	public static bool isselectball = false;
	
	public static bool localnewballinhole = false;
	public static bool localball0inhole = false;
	public static bool localball8inhole = false;
	public static bool localsmallballinwall = false;
	public static bool localbigballinwall = false;
	
	//du lieu ban cua dsach
	public static int hostplayer;
	
	public static int firstmove;//bien xac dinh quyen dieu khien buoc di 1,=1 neu user k phai chu phong
	public static int firstmoveadv;//bien xac dinh quyen dieu khien buoc di 1,=1 neu user la chu phong
	public static int nbih;
	public static int localballfirsttouch;
	public static int localnumberballinwall;
	
	public static float xtimeline;
	
	public static float[] posx;
	public static float[] posy;
	public static int[] ingame;
	public static int[] localbih;
	public static bool[] smallball;
	public static bool[] bigball;


	public static bool isrestart = false;
	
	public static GameObject busylogo;

	// Use this for initialization
	void Start () {

		// Start fails with a null reference if this path is missing from the scene, since the
		// result is used unchecked.
		busylogo =GameObject.Find("/Total/PelroDexObjectsForPlay/BusyLogo");
		busylogo.SetActive(false);
		// Reset runs before the listeners are registered, so no callback flag set during setup is
		// cleared.
		reStart();

		ShareNetWork.session.itsMessenger.setOutHomeListener(this);
		ShareNetWork.session.itsMessenger.setDisConnectListener(this);
		ShareNetWork.session.itsMessenger.setReConnectListener(this);
	}
	
	/// <summary>
	/// Static so other code can ask for a reset; it takes effect on this object's next Update.
	/// </summary>
	public static void setrestart()
	{
			isrestart = true;
	}
	
	void reStart()
	{
		
		isrecv1 = false;
		isrecv2 = false;
		isrecv3 = false;
		isrecv4 = false;
		isrecv5 = false;
		
		disconnect = false;
		reconnect = false;

		disconnectstate = false;



		disconnectcase = false;

		requestconnectcase4 = false;
		
		firstmove_preserve = -1;
		
		// Clearing the request here keeps Update from resetting again every frame.
		isrestart = false;
	}
	
	// Update is called once per frame
	void Update () {
		
		if(isrestart)
		{
			reStart();
		}
		
		if(isrecv1)
		{
			// Cleared first so each received notice adds one message only.
			isrecv1 = false;
			
			
			
			// The flag value passed to doneouthome is overwritten here, so it is never read after
			// this point.
			outhome = false;
			
			busylogo.SetActive(true);
			
			OfflineBrimeZaEightBallClientGamePlay.arraymes.Add(VN.doithudangban);
			
		}
		
		
		if(isrecvdiscon)
		{
			isrecvdiscon = false;
			
			disconnectcase = true;
			
			busylogo.SetActive(true);
			
			OfflineBrimeZaEightBallClientGamePlay.arraymes.Add(VN.doithumatketnoi);
		}	
	}
	
	
	void OnApplicationPause(bool pauseStatus)
	{
		paused = pauseStatus;
		// Reports leaving to the server before the UDP session is dropped, since the report goes
		// over TCP.
		if(paused)//bi tam dung
		{
			synOutHome(true);
			//dong ket noi bo qua ket qua tra ve.
			Messenger.isrecv17 = false;
			
			
			ShareNetWork.session.setnullUDP();
			
			
			
		}
		else
		{
			
		}
	}
	
	
	/// <summary>
	/// Sends message type 10 with the flag as the text "True" or "False".
	/// </summary>
	public static void synOutHome(bool og)
	{
		
		
		Message mes2 = new Message(10);
		
		myIO.writeString("" + og, mes2);
		
		ShareNetWork.session.sendMessageTCP(mes2);
	}
	
	

	
	
	
	/// <summary>
	/// Runs on the messenger's callback; it must not touch scene objects directly.
	/// </summary>
	public void doneouthome(bool og)
	{
		outhome = og;
		isrecv1 = true;
	}
	
	public void donedisconnect(bool dcn)
	{
		
		disconnect = dcn;
		isrecvdiscon = true;
	}
	
	
	public void donereconnect(bool drn)
	{
		reconnect = drn;
		isrecvrecon =  true;
	}

}
