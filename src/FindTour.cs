/*
 * Drives the tournament search screen. Start shows the tour logo, deducts the entry fee, resets
 * the shared tournament flags, registers this object as the messenger's listener and sends the
 * search request. The listener callbacks only store values and raise flags. Update then consumes
 * at most one event per frame, in a fixed priority order: it refreshes the eight waiting-slot
 * sprites, queues sounds through AudioTour and posts banner text through TourPublic. Once a full
 * bracket arrives, calldrawtour swaps to the tour panel.
 */
using UnityEngine;
using UnityPluginForWindowsPhone;
using Facebook;

public class FindTour : MonoBehaviour , findtour8bongListener{
	#region Variables
	public GameObject sLogo;
	public GameObject lbmoneytotal;
	public AudioSource audiofind;
	public GameObject sP1;
	public GameObject sP2;
	public GameObject sP3;
	public GameObject sP4;
	public GameObject sP5;
	public GameObject sP6;
	public GameObject sP7;
	public GameObject sP8;
	public GameObject sTime;
	public Sprite sActive;
	public Sprite sWait;
	
	public GameObject PanelFindTour;
	public GameObject PanelTour;	
	public GameObject sBack;
	/// <summary>
	/// Each flag is raised by a callback after its value (message or size) is stored, and cleared
	/// by Update once handled.
	/// </summary>
	private bool isexceptionfind;
	private bool isdonewaitfind;
	private bool isdonefind;
	private bool isgetsizewaitplayer;
	/// <summary>
	/// Last seen player count; a higher new count queues sound "1", a lower one queues "2".
	/// </summary>
	private int sizeplayer = 0;
	private string messexceptionfind;
	private string messwaitfind;
	private int sizewait = 0;
	#endregion
	void Start () 
	{
		sizeplayer = 0;
		if(ShareNetWork.isMusic)
		{
			audiofind.Play();
		}
		// Tour ids 0 to 7 each get their own logo and size; any other id keeps the sprite set in
		// the scene.
		if(ShareNetWork.player.tourId == 0)
		{
			sLogo.GetComponent<UISprite>().spriteName = "Untitled-1_07";
			sLogo.GetComponent<UISprite>().SetDimensions(360, 108);
		}
		else if(ShareNetWork.player.tourId == 1)
		{
			sLogo.GetComponent<UISprite>().spriteName = "Untitled-1_04";
			sLogo.GetComponent<UISprite>().SetDimensions(358, 98);
		}
		else if(ShareNetWork.player.tourId == 2)
		{
			sLogo.GetComponent<UISprite>().spriteName = "Untitled-1_12";
			sLogo.GetComponent<UISprite>().SetDimensions(286, 148);
		}
		else if(ShareNetWork.player.tourId == 3)
		{
			sLogo.GetComponent<UISprite>().spriteName = "Untitled-1_05";
			sLogo.GetComponent<UISprite>().SetDimensions(280, 134);
		}
		else if(ShareNetWork.player.tourId == 4)
		{
			sLogo.GetComponent<UISprite>().spriteName = "Untitled-1_09";
			sLogo.GetComponent<UISprite>().SetDimensions(358, 116);
		}
		else if(ShareNetWork.player.tourId == 5)
		{
			sLogo.GetComponent<UISprite>().spriteName = "Untitled-1_16";
			sLogo.GetComponent<UISprite>().SetDimensions(336, 122);
		}
		else if(ShareNetWork.player.tourId == 6)
		{
			sLogo.GetComponent<UISprite>().spriteName = "Untitled-1_20";
			sLogo.GetComponent<UISprite>().SetDimensions(290, 124);
		}
		else if(ShareNetWork.player.tourId == 7)
		{
			sLogo.GetComponent<UISprite>().spriteName = "Untitled-1_23";
			sLogo.GetComponent<UISprite>().SetDimensions(278, 132);
		}
		// The fee is taken locally as soon as the screen opens, before any server reply.
		ShareNetWork.player.moneys -= ShareNetWork.moneytour(ShareNetWork.player.tourId);
		lbmoneytotal.GetComponent<UILabel>().text =  "" + ShareNetWork.player.moneys;
		
		
		// Clears tournament state left from any earlier tour before the new search begins.
		ShareNetWork.stagetournament = 0;
		ShareNetWork.gameovertour = false;
		ShareNetWork.dangdautranfinaltour = false;
		ShareNetWork.isnextmatch = false;
		ShareNetWork.drawtournament = false;
		ShareNetWork.guigoitin5roi = false;
		ShareNetWork.startgamenum = -1;
		ShareNetWork.isstartgame = false;
		ShareNetWork.ischoilairoi = false;
		
		isexceptionfind = false;
		isdonewaitfind = false;
		isdonefind = false;
		isgetsizewaitplayer = false;
		sizewait = 0;
		// The payload is written as user id, a zero byte and tour id, in that order.
		Message msg = new Message(87);
		myIO.writeInt(ShareNetWork.player.userid,msg);
		myIO.writeByte(0,msg);
		myIO.writeInt(ShareNetWork.player.tourId,msg);
		// The listener is registered before sending so that a reply can reach this object.
		ShareNetWork.session.itsMessenger.setFindTour(this);
		ShareNetWork.session.sendMessageUDP(msg, 1);
	}
	
	// Update is called once per frame
	void  Update (){
		// Only the first raised flag in this chain is handled per frame. For example, with both
		// isgetsizewaitplayer and isdonefind set, the slots update this frame and the panel
		// switches on the next.
		if(isexceptionfind == true) {
			isexceptionfind = false;
			TourPublic.tvmessage = messexceptionfind;
			TourPublic.iscallmessage = true;
		}
		else if(isdonewaitfind == true) {
			isdonewaitfind = false;
			TourPublic.tvmessage = messwaitfind;
			TourPublic.iscallmessage = true;
			usersizeactive(sizewait);
		}
		else if(ShareNetWork.sizewaittour > 0)
		{
			// This shared count updates the slots without queuing a sound or changing sizeplayer.
			usersizeactive(ShareNetWork.sizewaittour);
			ShareNetWork.sizewaittour = 0;
		}
		else if(ShareNetWork.sizeplayerwait > 0)
		{
			// With sizeplayer 3, a count of 4 queues "1" and stores 4, a count of 2 queues "2" and
			// stores 2, and a count of 3 plays nothing.
			if(ShareNetWork.sizeplayerwait > sizeplayer)
			{
				sizeplayer = ShareNetWork.sizeplayerwait;
				AudioTour.numsound.Add("1");
			}
			else if(ShareNetWork.sizeplayerwait < sizeplayer)
			{
				AudioTour.numsound.Add("2");
				sizeplayer = ShareNetWork.sizeplayerwait;
			}
			usersizeactive(ShareNetWork.sizeplayerwait);
			// Zeroing marks the shared count as consumed; only positive counts reach this branch.
			ShareNetWork.sizeplayerwait = 0;
		}
		else if(isgetsizewaitplayer == true)
		{
			// Unlike the shared count, a callback size of 0 is handled here and clears all slots.
			if(sizewait > sizeplayer)
			{
				sizeplayer = sizewait;
				AudioTour.numsound.Add("1");
			}
			else if(sizewait < sizeplayer)
			{
				AudioTour.numsound.Add("2");
				sizeplayer = sizewait;
			}
			isgetsizewaitplayer = false;
			usersizeactive(sizewait);
		}
		else if(isdonefind == true)
		{
			isdonefind = false;
			calldrawtour();
		}
		else if(ShareNetWork.isdonefind == true)
		{
			ShareNetWork.isdonefind = false;
			calldrawtour();
		}
	}
	
	/// <summary>
	/// Hides the message banner, the back button and the search panel, then shows the bracket panel
	/// with the tournament step reset to 0.
	/// </summary>
	void calldrawtour(){
		ShareNetWork.steptournament = 0;
		TourPublic.iscallstopmessage = true;
		sBack.SetActive(false);
		PanelFindTour.SetActive(false);
		PanelTour.SetActive(true);
	}
	/// <summary>
	/// Resets all eight slots to sWait, then marks the first size slots active and moves the timer
	/// icon to the next empty one. For example, size 3 activates P1 to P3 and places sTime on P4.
	/// Size 8 fills every slot and hides sTime. Any size outside 1 to 8 leaves all slots waiting,
	/// with sTime visible where it last was.
	/// </summary>
	void usersizeactive(int size){
		sP1.GetComponent<UI2DSprite>().sprite2D = sWait;
		sP2.GetComponent<UI2DSprite>().sprite2D = sWait;
		sP3.GetComponent<UI2DSprite>().sprite2D = sWait;
		sP4.GetComponent<UI2DSprite>().sprite2D = sWait;
		sP5.GetComponent<UI2DSprite>().sprite2D = sWait;
		sP6.GetComponent<UI2DSprite>().sprite2D = sWait;
		sP7.GetComponent<UI2DSprite>().sprite2D = sWait;
		sP8.GetComponent<UI2DSprite>().sprite2D = sWait;
		sTime.SetActive(true);
		if (size == 1) {
			sP1.GetComponent<UI2DSprite>().sprite2D = sActive;
			sTime.transform.position = sP2.transform.position;
		} else if (size == 2) {
			sP1.GetComponent<UI2DSprite>().sprite2D = sActive;
			sP2.GetComponent<UI2DSprite>().sprite2D = sActive;
			sTime.transform.position = sP3.transform.position;
		} else if (size == 3) {
			sP1.GetComponent<UI2DSprite>().sprite2D = sActive;
			sP2.GetComponent<UI2DSprite>().sprite2D = sActive;
			sP3.GetComponent<UI2DSprite>().sprite2D = sActive;
			sTime.transform.position = sP4.transform.position;
		} else if (size == 4) {
			sP1.GetComponent<UI2DSprite>().sprite2D = sActive;
			sP2.GetComponent<UI2DSprite>().sprite2D = sActive;
			sP3.GetComponent<UI2DSprite>().sprite2D = sActive;
			sP4.GetComponent<UI2DSprite>().sprite2D = sActive;
			sTime.transform.position = sP5.transform.position;
		} else if (size == 5) {
			sP1.GetComponent<UI2DSprite>().sprite2D = sActive;
			sP2.GetComponent<UI2DSprite>().sprite2D = sActive;
			sP3.GetComponent<UI2DSprite>().sprite2D = sActive;
			sP4.GetComponent<UI2DSprite>().sprite2D = sActive;
			sP5.GetComponent<UI2DSprite>().sprite2D = sActive;
			sTime.transform.position = sP6.transform.position;
		} else if (size == 6) {
			sP1.GetComponent<UI2DSprite>().sprite2D = sActive;
			sP2.GetComponent<UI2DSprite>().sprite2D = sActive;
			sP3.GetComponent<UI2DSprite>().sprite2D = sActive;
			sP4.GetComponent<UI2DSprite>().sprite2D = sActive;
			sP5.GetComponent<UI2DSprite>().sprite2D = sActive;
			sP6.GetComponent<UI2DSprite>().sprite2D = sActive;
			sTime.transform.position = sP7.transform.position;
		} else if (size == 7) {
			sP1.GetComponent<UI2DSprite>().sprite2D = sActive;
			sP2.GetComponent<UI2DSprite>().sprite2D = sActive;
			sP3.GetComponent<UI2DSprite>().sprite2D = sActive;
			sP4.GetComponent<UI2DSprite>().sprite2D = sActive;
			sP5.GetComponent<UI2DSprite>().sprite2D = sActive;
			sP6.GetComponent<UI2DSprite>().sprite2D = sActive;
			sP7.GetComponent<UI2DSprite>().sprite2D = sActive;
			sTime.transform.position = sP8.transform.position;
		} else if (size == 8) {
			sP1.GetComponent<UI2DSprite>().sprite2D = sActive;
			sP2.GetComponent<UI2DSprite>().sprite2D = sActive;
			sP3.GetComponent<UI2DSprite>().sprite2D = sActive;
			sP4.GetComponent<UI2DSprite>().sprite2D = sActive;
			sP5.GetComponent<UI2DSprite>().sprite2D = sActive;
			sP6.GetComponent<UI2DSprite>().sprite2D = sActive;
			sP7.GetComponent<UI2DSprite>().sprite2D = sActive;
			sP8.GetComponent<UI2DSprite>().sprite2D = sActive;
			sTime.SetActive(false);
		}
	}
		
	/// <summary>
	/// Pairs players 0–1, 2–3, 4–5 and 6–7 into the four quarterfinals, so getArrPlayer must hold
	/// at least eight entries. The flag is raised last, after the bracket is built.
	/// </summary>
	public virtual void donefindtour(Tournament tour){
		ShareNetWork.player.tournament = tour;
		ShareNetWork.player.tournament.quarterfinal01 = new MatchTour(ShareNetWork.player.tournament.getArrPlayer()[0],
			ShareNetWork.player.tournament.getArrPlayer()[1],string.Empty,-1);
		ShareNetWork.player.tournament.quarterfinal02 = new MatchTour(ShareNetWork.player.tournament.getArrPlayer()[2],
			ShareNetWork.player.tournament.getArrPlayer()[3],string.Empty,-1);
		ShareNetWork.player.tournament.quarterfinal03 = new MatchTour(ShareNetWork.player.tournament.getArrPlayer()[4],
			ShareNetWork.player.tournament.getArrPlayer()[5],string.Empty,-1);
		ShareNetWork.player.tournament.quarterfinal04 = new MatchTour(ShareNetWork.player.tournament.getArrPlayer()[6],
			ShareNetWork.player.tournament.getArrPlayer()[7],string.Empty,-1);
		isdonefind = true;
	}
	/// <summary>
	/// Stores the size and banner text for Update, which shows both together.
	/// </summary>
	public virtual void findwaittour(int size,string mess){
		sizewait = size;
		messwaitfind = mess;
		isdonewaitfind = true;
	}
	/// <summary>
	/// Writes straight into the player's table data with no flag, and also overwrites the player's
	/// tourId.
	/// </summary>
	public virtual void getinfotablejoin(int tableid,int tourid){
		ShareNetWork.player.table.tableId = tableid;
		ShareNetWork.player.table.tourid = tourid;
		ShareNetWork.player.table.simple = false;
		ShareNetWork.player.tourId = tourid;
	}
	/// <summary>
	/// Stored for Update, which compares the size with sizeplayer to pick a sound.
	/// </summary>
	public virtual void getsizeplayerwait(int size){
		sizewait = size;
		isgetsizewaitplayer = true;
	}
	/// <summary>
	/// Handled first in Update's chain, ahead of every other pending event.
	/// </summary>
	public virtual void exceptionfindtour(string mess){
		messexceptionfind = mess;
		isexceptionfind = true;
	}
}
