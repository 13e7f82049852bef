/*
 * Decodes messages from the game server and routes each one, by its command byte, to a handler
 * that reads the payload fields in a fixed order through myIO. Each handler then either calls a
 * listener that screens register through the set methods, or, when that listener is null, often
 * stores the decoded values in static fields on ShareNetWork or on this class for other code to
 * poll later. Because most reads are positional, the order of myIO calls in each handler must
 * match the order the server writes the fields, and a branch that skips a read leaves the rest of
 * that message unread. The static flags here are shared by every Messenger instance, and the
 * constructor and the two reset methods clear them. Outgoing UDP replies for commands 97 and 102
 * are also built here.
 */
using System;
using UnityPluginForWindowsPhone;

namespace UnityPluginForWindowsPhone
{
/// <summary>
/// Holds one optional listener per kind of server response and a set of static fields that carry
/// shot, turn and reconnect state between handlers.
/// </summary>
public class Messenger
{
	/// <summary>
	/// Each listener starts as null and is replaced only through its set method. Handlers that call
	/// their listener without a null check need that listener registered before the matching
	/// command arrives, or the call throws.
	/// </summary>
	private loginListener login=null;
	private logoutListener logout=null;
	private findplayerListener findplayer=null;
	private xinthuaListener xinthua=null;
	private playnowListener playnow=null;
	private jointableListener jointable=null;
	private moveballListner moveball=null;
	private closegameListner closegame=null;
	private startgameListener startgame=null;
	private guidelineListener guideline=null;
	private shootballListener shootball=null;
	private actioncodeListener actioncode=null;
	private endtimelineListener endtimeline=null;
	private outhomeListener outgame=null;
	private outgamesecondcaseListener outgame2=null;
	private outgamethirdcaseListener outgame3=null;
	private outgamefourthcaseListener outgame4=null;
	private outgamefivecaseListener outgame5=null;
	private disconnectListener disconnect=null;
	private reconnectListener reconnect=null;
	private reconnectstartgameListener reconnectstartgame=null;
	private reconnectstartgamecase4Listener reconnectstartgamecase4=null;
	private reconnectstartgamecase2Listener reconnectstartgamecase2=null;
	private endgameListener endgamereq=null;
	private goitin74Listener xulygoi74 = null;
	private updateversionListener updateversion = null;
	private chatListener chatintable = null;
	private choilaivirtualListener choilaivirtual = null;
	private naptheListener napthe = null;
	private registerListener register = null;
	private moidauListener moidau = null;
	private moidautattayListener moidautattay = null;
	private songuoionlineListener songuoionline = null;
	private thongbaothuongListener thongbaothuong = null;
	private nhanthuongListener nhanthuong = null;
	private rankdayListener rankday = null;
	private rankweekListener rankweek = null;
	private rankmonthListener rankmonth = null;
	private buystickListener buystick = null;
	private buystickgameplayListener buystickgameplay = null;
	private buyspinListener buyspin = null;
	private bonusnumspinListener bonusspin = null;
	private bonustimeListener bonustime = null;
	private profilegameplayListener profilegameplay = null;
	private levelupListener levelup = null;
	private disvaolaiListner disvaolai = null;
	private choilaiListener choilai = null;
	private noreplayListener noreplay = null;
	private callholeListener callhole = null;
	private huytimkiemdoithuListener huytimkiem = null;
	private	hitpointListener hitpoint = null;
	private doimatkhauListener doimatkhau = null;
	private brimezaendcodeListener brimezaendcode = null;
	private xuly6timelineListener xuly6timeline = null;
	private checkpoinrankListener rankcheckpoin = null;
	private ackListener ack = null;
	private findtour8bongListener findtour = null;
	private viewtourListner viewtour = null;
	private moidautourListener moidautour = null;
	
	
	
	/// <summary>
	/// hitx, hity, power, cuex, cuey and alpharecv are written by the command 7 handler from scaled
	/// shorts, and dx, dy, dz, hitx, hity, power, cuex and cuey are all passed to the reconnect
	/// listeners by the command 17 handler.
	/// </summary>
	public static double dx,dy,dz,hitx,hity,power,alpharecv,cuex,cuey;
	public static bool isrecvforshootball = false ;
	/// <summary>
	/// The handlers for commands 17 and 55 declare local variables named testcase, so they do not
	/// write this static field.
	/// </summary>
	public static int testcase;
	/// <summary>
	/// code, tt1, tt2 and turnnum are written together by the command 9 handler; turnnum is also
	/// overwritten by the command 7 handler.
	/// </summary>
	public static int code;
	public static int turnnum;
	/// <summary>
	/// calledhole and isrecvforcallholeturnnum are written by the command 21 handler, turn number
	/// first and hole second, as the server sends them.
	/// </summary>
	public static int calledhole;
	/// <summary>
	/// Set from the command 7 payload and reset to 0 by the constructor and both reset methods.
	/// </summary>
	public static int hitnumber;
	public static int isrecvforcallholeturnnum;
	public static byte tt1,tt2;
	/// <summary>
	/// isrecvforendtimeline, isrecvforxinthua and isrecvforcallhole are only set to true while
	/// isrecv17 is true, so they record commands 9, 98 and 21 that arrived while no end-timeline
	/// listener was registered.
	/// </summary>
	public static bool isrecvforendtimeline = false ;
	/// <summary>
	/// Set by command 98 when isrecv17 is false; exactly one of this flag and isrecvforxinthua is
	/// raised per command 98.
	/// </summary>
	public static bool isrecvnormalxinthua = false ;
	public static bool isrecvforxinthua = false ;
	public static bool isrecvforcallhole=false;
	public static bool isrecvforreconnect = false ;
	public static bool isrecvforreconnectcase2 = false ;
	/// <summary>
	/// Written by the command 17 handler: true when no end-timeline listener is registered at that
	/// moment, false otherwise.
	/// </summary>
	public static bool isrecv17 = false ;
	/// <summary>
	/// Nickname carried by the latest command 98, read before either xinthua flag is raised.
	/// </summary>
	public static string nickxinthua;
	public static float xtl;
	public static float[] px;
	public static float[] py;
	/// <summary>
	/// Restored to true by the constructor and both reset methods.
	/// </summary>
	public static bool mhasshoted = true;
	
	public float thoigiannhan17;
	/// <summary>
	/// Raw shorts from command 7 kept before scaling; hsb is copied into
	/// ShareNetWork.holewillbecall.
	/// </summary>
	public static short v1,v2,v3,v4,v5,v6,hsb;

	/// <summary>
	/// Because the flags are static, creating a new Messenger clears whatever an earlier instance
	/// left behind; this sets the same values as resetstaticvar.
	/// </summary>
	public Messenger ()
	{
		isrecvforreconnectcase2 = false ;
		isrecvforreconnect = false ;
		isrecv17 = false ;
		isrecvforxinthua = false;
		isrecvforcallhole=false;
		isrecvnormalxinthua = false ;
		isrecvforendtimeline = false ;
		isrecvforshootball = false ;
		mhasshoted = true;
		hitnumber = 0;
	}
	
	/// <summary>
	/// Clears the same shared flags as resetstaticvar and also puts the tournament step and stage
	/// back to 0 and drops a pending command 87 step 4 marker.
	/// </summary>
	public static void resetvalue()
	{
		ShareNetWork.steptournament = 0;
		ShareNetWork.stagetournament = 0;
		ShareNetWork.goi87id0type4 = false;
		isrecvforreconnectcase2 = false ;
		isrecvforreconnect = false ;
		isrecv17 = false ;
		isrecvforxinthua = false;
		isrecvforcallhole=false;
		isrecvnormalxinthua = false ;
		isrecvforendtimeline = false ;
		isrecvforshootball = false ;
		mhasshoted = true;
		hitnumber = 0;
	}
	
	/// <summary>
	/// Clears the shared receive flags without touching any tournament state on ShareNetWork.
	/// </summary>
	public static void resetstaticvar()
	{
		isrecvforreconnectcase2 = false ;
		isrecvforreconnect = false ;
		isrecv17 = false ;
		isrecvforxinthua = false;
		isrecvforcallhole=false;
		isrecvnormalxinthua = false ;
		isrecvforendtimeline = false ;
		isrecvforshootball = false ;
		mhasshoted = true;
		hitnumber = 0;
	}

        /// <summary>
        /// Looks up the handler for the message's command byte. Codes with no case, such as 22, 72
        /// or 79, fall to default and the message is ignored without being read. Command 102 is
        /// handled without passing the message, since its reply uses only local player data.
        /// </summary>
        public void processMessage(Message message)
        {
            Byte msgCmd = message.getCmd();
            switch (msgCmd)
            {
                case 0:
                    processMessage_reponse_PingServer(message);
                    break;
                case 1:
                    processMessage_reponse_login(message);
                    break;
                case 2:
                    processMessage_reponse_playnow(message);
                    break;
                case 3:
                    processMessage_reponse_register(message);
                    break;
                case 4:
                    processMessage_reponse_moveball(message);
                    break;
                case 5:
                    processMessage_response_startgame(message);
                    break;
                case 6:
                    processMessage_response_guideline(message);
                    break;
                case 7:
                    processMessage_response_shootball(message);
                    break;
                case 8:
                    processMessage_response_actioncode(message);
                    break;
                case 9:
                    processMessage_response_endtimeline(message);
                    break;
                case 10:
                    processMessage_response_outgamefirstcase(message);
                    break;
                case 11:
                    processMessage_response_outgamesecondcase(message);
                    break;
                case 12:
                    processMessage_response_outgamethirdcase(message);
                    break;
                case 13:
                    processMessage_response_outgamefourthcase(message);
                    break;
                case 14:
                    processMessage_response_outgamefivecase(message);
                    break;
                case 15:
                    processMessage_response_disconnect(message);
                    break;
                case 16:
                    processMessage_response_reconnect(message);
                    break;
                case 17:
                    processMessage_response_reconnectstartgame(message);
                    break;
                case 18:
                    processMessage_response_reconnectstartgamecase4(message);
                    break;
                case 19:
                    processMessage_response_reconnectstartgamecase2(message);
                    break;
                case 20:
                    processMessage_response_endgame(message);
                    break;
                case 21:
                    processMessage_response_callhole(message);
                    break;
                case 23:
                    processMessage_reponse_hitpoint(message);
                    break;
                case 51:
                    processMessage_reponse_ranks(message);
                    break;
                case 52:
                    processMessage_reponse_findplayer(message);
                    break;
                case 53:
                    processMessage_reponse_choilai(message);
                    break;
                case 54:
                    processMessage_reponse_noreplay(message);
                    break;
                case 55:
                    processMessage_reponse_dis_vaolai(message);
                    break;
                case 56:
                    processMessage_reponse_huytimkiemdoithu(message);
                    break;
                case 57:
                    processMessage_reponse_songuoionline(message);
                    break;
                case 60:
                    processMessage_reponse_updatexp(message);
                    break;
                case 61:
                    processMessage_reponse_doimatkhau(message);
                    break;
                case 62:
                    processMessage_reponse_napthe(message);
                    break;
                case 63:
                    processMessage_reponse_scrolltext(message);
                    break;
                case 64:
                    processMessage_reponse_rankday(message);
                    break;
                case 65:
                    processMessage_reponse_rankdweek(message);
                    break;
                case 66:
                    processMessage_reponse_rankmonth(message);
                    break;
                case 67:
                    processMessage_reponse_updatexpother(message);
                    break;
                case 68:
                    processMessage_reponse_nhanthuong(message);
                    break;
                case 69:
                    processMessage_reponse_dialognotification(message);
                    break;
                case 70:
                    processMessage_reponse_buystick(message);
                    break;
                case 71:
                    processMessage_reponse_buyspin(message);
                    break;
                case 73:
                    processMessage_reponse_bunousspin(message);
                    break;
                case 74:
                    processMessage_reponse_xulygoi74(message);
                    break;
            
                case 75:
                    processMessage_reponse_brimezaendcode(message);
                    break;
                case 76:
                    processMessage_reponse_myrank(message);
                    break;
                case 77:
                    processMessage_reponse_bonustime(message);
                    break;
                case 78:
                    processMessage_reponse_choioffline(message);
                    break;
                case 80:
                    processMessage_reponse_profilegameplay(message);
                    break;
                case 81:
                    processMessage_reponse_buystickgameplay(message);
                    break;
                case 84:
                    processMessage_reponse_checkpoinrank(message);
                    break;
                case 85:
                    processMessage_reponse_checkinvitefriend(message);
                    break;
                case 86:
                    processMessage_reponse_addmoneyinvitefriend(message);
                    break;
                case 87:
                    processMessage_reponse_tour(message);
                    break;
                case 97:
                    processMessage_reponse_ack(message);
                    break;
                case 98:
                    processMessage_reponse_xinthua(message);
                    break;
                case 99:
                    processMessage_reponse_logout(message);
                    break;
                case 100:
                    processMessage_reponse_chat(message);
                    break;
                case 101:
                    processMessage_reponse_sendtestmessage(message);
                    break;
                case 102:
                    processMessage_reponse_consumeudpserver();
                    break;
                case 103:
                    processMessage_reponse_consumeudpclient(message);
                    break;
                case 107:
                    processMessage_reponse_setnullplayer107(message);
                    break;
                case 110:
                    processMessage_reponse_thongtingame(message);
                    break;
                case 112:
                    processMessage_reponse_khuyenmaigame(message);
                    break;
                case 111:
                    processMessage_reponse_thuongplayer(message);
                    break;
                case 113:
                    processMessage_reponse_thanhtichplayer(message);
                    break;
                case 114:
                    processMessage_reponse_thongbaothuong(message);
                    break;
                case 115:
                    processMessage_reponse_thongtinplayer(message);
                    break;
                case 116:
                    processMessage_reponse_updatedatareconnect(message);
                    break;
                case 117:
                    processMessage_reponse_sendgiftcode(message);
                    break;
                case 118:
                    processMessage_reponse_sendbillinggood(message);
                    break;
                case 119:
                    processMessage_reponse_sendupdateversion(message);
                    break;
                case 120:
                    processMessage_reponse_sendmoidau(message);
                    break;
                case 121:
                    processMessage_reponse_sendchoilaivirtual(message);
                    break;
                case 123:
                    processMessage_reponse_sendmoidautattay(message);
                    break;
                case 125:
                    processMessage_reponse_sendbaotrihethong(message);
                    break;
                case 126:
                    processMessage_reponse_sendkethuc6timeline(message);
                    break;
                case 127:
                    processMessage_reponse_pkt127chinhla105(message);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Reads two strings, the content first and the link second, then raises the flag that
        /// tells the UI a notification dialog is waiting.
        /// </summary>
        private void processMessage_reponse_dialognotification(Message message)
        {
            ShareNetWork.iscontentdialognotification = myIO.readString(message);
            ShareNetWork.linkdialognotification = myIO.readString(message);
            ShareNetWork.isshowdialognotification = true;
        }

        /// <summary>
        /// Replaces the notification list completely: it is cleared first, then an int count is
        /// read and that many entries follow. A count of 0 leaves the list empty.
        /// </summary>
        private void processMessage_reponse_scrolltext(Message message)
        {
            ShareNetWork.player.vNotificationOnGame.Clear();
            int size = myIO.readInt(message);
            for (int i = 0; i < size; i++)
            {
                // C# evaluates arguments left to right, so the string is read before the int; this
                // holds for every constructor call built from myIO reads in this class, making the
                // parameter order the wire order.
                ShareNetWork.player.vNotificationOnGame.Add(new notificationongame(myIO.readString(message),myIO.readInt(message)));
            }
        }

        #region 107
        /// <summary>
        /// Takes no payload; the session drops its TCP connection object.
        /// </summary>
        private void processMessage_reponse_setnullplayer107(Message message)
        {
            ShareNetWork.session.setnullTCP();
        }
        #endregion

        #region gui ack
        /// <summary>
        /// The payload is a single int id handed to the ack listener, which must already be
        /// registered.
        /// </summary>
        private void processMessage_reponse_ack(Message message)
        {
            ack.doneack(myIO.readInt(message));
        }
        #endregion

        /// <summary>
        /// Reads no payload; it only marks that the last value sent as gui105 has now been
        /// received.
        /// </summary>
        private void processMessage_reponse_pkt127chinhla105(Message message)
        {
            ShareNetWork.nhan105 = ShareNetWork.gui105;
        }

        /// <summary>
        /// Handles every tournament sub-message selected by a leading type byte. The receive
        /// timestamp is stored before anything is parsed, so even a packet that later fails still
        /// refreshes it. Any exception inside, from a short payload, a null tournament or a bracket
        /// with fewer than eight players, is caught and answered by dropping the UDP session.
        /// </summary>
        private void processMessage_reponse_tour(Message message)
        {
            try
            {
                ShareNetWork.last_time_revdata_tour = DateTime.Now;
                Byte type = myIO.readByte(message); //type == 0->tim tran tour    type==1->ket qua tran dau
                if (type == 0) // tim tran tour
                {
                    // Step 0 carries an error text, 2 a waiting count plus text, 3 and 5 a
                    // waiting-player count, 4 the start of a round, and any other value a complete
                    // bracket.
                    byte steptour = myIO.readByte(message);
                    if (steptour == 0)
                    {
                        if (findtour != null)
                        {
                            findtour.exceptionfindtour(myIO.readString(message));
                        }
                    }
                    else if (steptour == 2)
                    {
                        if (findtour != null)
                        {
                            // With no listener only the int is read and stored; the trailing
                            // string stays unread, which does not matter because nothing is read
                            // after it.
                            findtour.findwaittour(myIO.readInt(message), myIO.readString(message));
                        }
                        else
                        {
                            ShareNetWork.sizewaittour = myIO.readInt(message);
                        }
                    }
                    else if (steptour == 3)
                    {
                        if (findtour != null)
                        {
                            findtour.getsizeplayerwait(myIO.readInt(message));
                        }
                        else
                        {
	                        ShareNetWork.sizeplayerwait = myIO.readInt(message);
						}
                    }
					//no co nghia la bang da day het -> se bat dau luot ngay
					else if (steptour == 4)
					{
						// Step 4 is ignored until a tournament object exists. The three ints are
						// stored in wire order as tournament id, table id and tour id, and the
						// flag tells polling code to act on them.
						if (ShareNetWork.player.tournament == null)
						{
							return;
						}
						ShareNetWork.goi87id0type4 = true;
						ShareNetWork.goi87id0type4idtournamentpref = myIO.readInt(message);
						ShareNetWork.goi87id0type4tableid = myIO.readInt(message);
						ShareNetWork.goi87id0type4tourId = myIO.readInt(message);
					}
					// send ve so 1 so nguoi dang tim tran
					//Co nghia la het thoi gian tim doi thu -> se tu dong chon ra so core cao nhat de bat dau
					else if (steptour == 5)
					{
						if (findtour != null)
						{
							findtour.getsizeplayerwait(myIO.readInt(message));
						}
						else
						{
							ShareNetWork.sizeplayerwait = myIO.readInt(message);
						}
					}
                    else
                    {
                        // A full bracket: an int count, then per player an int, two strings, a
                        // byte where 1 means true, a long and two ints, then the level as an int.
                        int size = myIO.readInt(message);
                        Player[] arr = new Player[size];
                        for (int i = 0; i < size; i++)
                        {
                            arr[i] = new Player(myIO.readInt(message),myIO.readString(message),myIO.readString(message),myIO.readByte(message)==1?true:false,myIO.readLong(message), myIO.readInt(message), myIO.readInt(message));
                        }
                        int lv = myIO.readInt(message);
                        // The entrance is set to 10000 here; no entrance value is read from this
                        // packet, unlike the type 5 branch.
                        long entrance = 10000;
                        if (findtour != null)
                        {
                            findtour.donefindtour(new Tournament(arr, lv, entrance));
                        }
                        else
                        {
                            // Players are paired in array order, so indices 0 and 1 form the first
                            // quarterfinal, 2 and 3 the second, up to 6 and 7. Empty status and
                            // iwin of -1 mark an unplayed match. Fewer than eight players throws
                            // and ends in the catch below.
                            ShareNetWork.player.tournament = new Tournament(arr, lv, entrance);
                            ShareNetWork.player.tournament.quarterfinal01 = new MatchTour(ShareNetWork.player.tournament.getArrPlayer()[0], ShareNetWork.player.tournament.getArrPlayer()[1], String.Empty, -1);
                            ShareNetWork.player.tournament.quarterfinal02 = new MatchTour(ShareNetWork.player.tournament.getArrPlayer()[2], ShareNetWork.player.tournament.getArrPlayer()[3], String.Empty, -1);
                            ShareNetWork.player.tournament.quarterfinal03 = new MatchTour(ShareNetWork.player.tournament.getArrPlayer()[4], ShareNetWork.player.tournament.getArrPlayer()[5], String.Empty, -1);
                            ShareNetWork.player.tournament.quarterfinal04 = new MatchTour(ShareNetWork.player.tournament.getArrPlayer()[6], ShareNetWork.player.tournament.getArrPlayer()[7], String.Empty, -1);
                            ShareNetWork.isdonefind = true;
                        }
                    }
                }
                else if (type == 1) //ket qua tran dau
                {
                    // A result update is dropped if it belongs to a different tournament id or no
                    // tournament is held yet; in both cases the rest of the payload is not read.
                    int idt = myIO.readInt(message);
                    if (ShareNetWork.player.idtournamentpref != idt)
                    {
                        return;
                    }
                    if (ShareNetWork.player.tournament == null)
                    {
                        return;
                    }

                    // The four quarterfinal results always come first as a byte and a string each;
                    // the quarterfinal objects must already exist from an earlier bracket or type
                    // 5 message.
                    ShareNetWork.player.tournament.quarterfinal01.iwin = myIO.readByte(message);
                    ShareNetWork.player.tournament.quarterfinal01.status = myIO.readString(message);
                    ShareNetWork.player.tournament.quarterfinal02.iwin = myIO.readByte(message);
                    ShareNetWork.player.tournament.quarterfinal02.status = myIO.readString(message);
                    ShareNetWork.player.tournament.quarterfinal03.iwin = myIO.readByte(message);
                    ShareNetWork.player.tournament.quarterfinal03.status = myIO.readString(message);
                    ShareNetWork.player.tournament.quarterfinal04.iwin = myIO.readByte(message);
                    ShareNetWork.player.tournament.quarterfinal04.status = myIO.readString(message);
                    // Each later round is preceded by a presence byte. When it is 1, the winner
                    // byte and status follow, then for each side another presence byte and, if 1,
                    // a full player record; an absent side stays null.
                    Byte hassemi01 = myIO.readByte(message);
                    if (hassemi01 == 1)
                    {
                        Byte iwin = myIO.readByte(message);
                        String sta = myIO.readString(message);
                        Player p1 = null,p2 = null;
                        if (myIO.readByte(message) == 1)
                        {
                            p1 = new Player(myIO.readInt(message), myIO.readString(message), myIO.readString(message),myIO.readByte(message)==1?true:false, myIO.readLong(message), myIO.readInt(message), myIO.readInt(message));
                        }
                        if (myIO.readByte(message) == 1)
                        {
                            p2 = new Player(myIO.readInt(message), myIO.readString(message), myIO.readString(message),myIO.readByte(message)==1?true:false, myIO.readLong(message), myIO.readInt(message), myIO.readInt(message));
                        }
                        ShareNetWork.player.tournament.semifinal01 = new MatchTour(p1, p2,sta,iwin);
                    }
                    Byte hassemi02 = myIO.readByte(message);
                    if (hassemi02 == 1)
                    {
                        Byte iwin = myIO.readByte(message);
                        String sta = myIO.readString(message);
                        Player p1 = null, p2 = null;
                        if (myIO.readByte(message) == 1)
                        {
                            p1 = new Player(myIO.readInt(message), myIO.readString(message), myIO.readString(message),myIO.readByte(message)==1?true:false, myIO.readLong(message), myIO.readInt(message), myIO.readInt(message));
                        }
                        if (myIO.readByte(message) == 1)
                        {
                            p2 = new Player(myIO.readInt(message), myIO.readString(message), myIO.readString(message),myIO.readByte(message)==1?true:false, myIO.readLong(message), myIO.readInt(message), myIO.readInt(message));
                        }
                        ShareNetWork.player.tournament.semifinal02 = new MatchTour(p1, p2, sta, iwin);
                    }
                    Byte hasfinal = myIO.readByte(message);
                    if (hasfinal == 1)
                    {
                        Byte iwin = myIO.readByte(message);
                        String sta = myIO.readString(message);
                        Player p1 = null, p2 = null;
                        if (myIO.readByte(message) == 1)
                        {
                            p1 = new Player(myIO.readInt(message), myIO.readString(message), myIO.readString(message), myIO.readByte(message) == 1 ? true : false,myIO.readLong(message), myIO.readInt(message), myIO.readInt(message));
                        }
                        if (myIO.readByte(message) == 1)
                        {
                            p2 = new Player(myIO.readInt(message), myIO.readString(message), myIO.readString(message), myIO.readByte(message) == 1 ? true : false, myIO.readLong(message), myIO.readInt(message), myIO.readInt(message));
                        }
                        ShareNetWork.player.tournament.finalmatch = new MatchTour(p1, p2, sta, iwin);
                    }
                    // Tells drawing code that the bracket has changed and should be redrawn.
                    ShareNetWork.drawtournament = true;

                    //CHUAN BI XEM LUOT SAU
                    byte ischoilaitour = myIO.readByte(message);
                    // If the flag is 1, the next player's nick follows; the step byte after it is
                    // only read when that nick equals this player's nick.
                    if (ischoilaitour == 1)
                    {
                        string nicknext = myIO.readString(message);
                        if (ShareNetWork.player.nick.Equals(nicknext))
                        {
                            ShareNetWork.isnextmatch = true;
                            ShareNetWork.istepnextmatch = myIO.readByte(message);
                        }
                    }

                }
                else if (type == 2) //chi de view
                {
                    // Used only for watching: after the same id and tournament checks, one winner
                    // byte and one status string go to the view listener if one is registered.
                    int idt = myIO.readInt(message);
                    if (ShareNetWork.player.idtournamentpref != idt)
                    {
                        return;
                    }
                    if (ShareNetWork.player.tournament == null)
                    {
                        return;
                    }
                    Byte iwin = myIO.readByte(message);
                    String sta = myIO.readString(message);
                    if (viewtour != null)
                    {
                        viewtour.viewstatusmatch(iwin, sta);
                    }
                }
                else if (type == 3) //ket qua tran dau nhung tra them co chuan bi xem luot sau  dung cho view match
                {

                    // Same id and tournament checks as type 1, after which a step byte says which
                    // single match has finished and which next match it feeds.
                    int idt = myIO.readInt(message);
                    if (ShareNetWork.player.idtournamentpref != idt)
                    {
                        return;
                    }
                    if (ShareNetWork.player.tournament == null)
                    {
                        return;
                    }

                    // Steps 1 and 2 update the first or second quarterfinal and rebuild
                    // semifinal01, steps 3 and 4 do the same for quarterfinals three and four and
                    // semifinal02, steps 5 and 6 finish a semifinal and rebuild the final, and
                    // step 7 only records the final result. For example, step 3 sets
                    // quarterfinal03's result and replaces semifinal02 with a new match.
                    Byte steparr = myIO.readByte(message);
                    if (steparr == 1)
                    {
                        ShareNetWork.player.tournament.quarterfinal01.iwin = myIO.readByte(message);
                        ShareNetWork.player.tournament.quarterfinal01.status = myIO.readString(message);
                        Byte iwin = myIO.readByte(message);
                        String sta = myIO.readString(message);
                                    Player p1 = null, p2 = null;
                        if (myIO.readByte(message) == 1)
                        {
                            p1 = new Player(myIO.readInt(message), myIO.readString(message), myIO.readString(message),myIO.readByte(message)==1?true:false, myIO.readLong(message), myIO.readInt(message), myIO.readInt(message));
                        }
                        if (myIO.readByte(message) == 1)
                        {
                            p2 = new Player(myIO.readInt(message), myIO.readString(message), myIO.readString(message),myIO.readByte(message)==1?true:false, myIO.readLong(message), myIO.readInt(message), myIO.readInt(message));
                        }
                        ShareNetWork.player.tournament.semifinal01 = new MatchTour(p1, p2, sta, iwin);
                    }
                    else if (steparr == 2)
                    {
                        ShareNetWork.player.tournament.quarterfinal02.iwin = myIO.readByte(message);
                        ShareNetWork.player.tournament.quarterfinal02.status = myIO.readString(message);
                        Byte iwin = myIO.readByte(message);
                        String sta = myIO.readString(message);
                        Player p1 = null, p2 = null;
                        if (myIO.readByte(message) == 1)
                        {
                            p1 = new Player(myIO.readInt(message), myIO.readString(message), myIO.readString(message),myIO.readByte(message)==1?true:false, myIO.readLong(message), myIO.readInt(message), myIO.readInt(message));
                        }
                        if (myIO.readByte(message) == 1)
                        {
                            p2 = new Player(myIO.readInt(message), myIO.readString(message), myIO.readString(message),myIO.readByte(message)==1?true:false, myIO.readLong(message), myIO.readInt(message), myIO.readInt(message));
                        }
                        // Steps 1 and 2 both replace semifinal01 with a whole new MatchTour, so
                        // the later of the two messages decides both of its players.
                        ShareNetWork.player.tournament.semifinal01 = new MatchTour(p1, p2, sta, iwin);
                    }
                    else if (steparr == 3)
                    {
                        ShareNetWork.player.tournament.quarterfinal03.iwin = myIO.readByte(message);
                        ShareNetWork.player.tournament.quarterfinal03.status = myIO.readString(message);
                        Byte iwin = myIO.readByte(message);
                        String sta = myIO.readString(message);
                        Player p1 = null, p2 = null;
                        if (myIO.readByte(message) == 1)
                        {
                            p1 = new Player(myIO.readInt(message), myIO.readString(message), myIO.readString(message),myIO.readByte(message)==1?true:false, myIO.readLong(message), myIO.readInt(message), myIO.readInt(message));
                        }
                        if (myIO.readByte(message) == 1)
                        {
                            p2 = new Player(myIO.readInt(message), myIO.readString(message), myIO.readString(message),myIO.readByte(message)==1?true:false, myIO.readLong(message), myIO.readInt(message), myIO.readInt(message));
                        }
                        ShareNetWork.player.tournament.semifinal02 = new MatchTour(p1, p2, sta, iwin);
                    }
                    else if (steparr == 4)
                    {
                        ShareNetWork.player.tournament.quarterfinal04.iwin = myIO.readByte(message);
                        ShareNetWork.player.tournament.quarterfinal04.status = myIO.readString(message);
                        Byte iwin = myIO.readByte(message);
                        String sta = myIO.readString(message);
                        Player p1 = null, p2 = null;
                        if (myIO.readByte(message) == 1)
                        {
                            p1 = new Player(myIO.readInt(message), myIO.readString(message), myIO.readString(message),myIO.readByte(message)==1?true:false, myIO.readLong(message), myIO.readInt(message), myIO.readInt(message));
                        }
                        if (myIO.readByte(message) == 1)
                        {
                            p2 = new Player(myIO.readInt(message), myIO.readString(message), myIO.readString(message),myIO.readByte(message)==1?true:false, myIO.readLong(message), myIO.readInt(message), myIO.readInt(message));
                        }
                        ShareNetWork.player.tournament.semifinal02 = new MatchTour(p1, p2, sta, iwin);
                    }
                    else if (steparr == 5)
                    {
                        ShareNetWork.player.tournament.semifinal01.iwin = myIO.readByte(message);
                        ShareNetWork.player.tournament.semifinal01.status = myIO.readString(message);
                        Byte iwin = myIO.readByte(message);
                        String sta = myIO.readString(message);
                        Player p1 = null, p2 = null;
                        if (myIO.readByte(message) == 1)
                        {
                            p1 = new Player(myIO.readInt(message), myIO.readString(message), myIO.readString(message),myIO.readByte(message)==1?true:false, myIO.readLong(message), myIO.readInt(message), myIO.readInt(message));
                        }
                        if (myIO.readByte(message) == 1)
                        {
                            p2 = new Player(myIO.readInt(message), myIO.readString(message), myIO.readString(message),myIO.readByte(message)==1?true:false, myIO.readLong(message), myIO.readInt(message), myIO.readInt(message));
                        }
                        ShareNetWork.player.tournament.finalmatch = new MatchTour(p1, p2, sta, iwin);
                    }
                    else if (steparr == 6)
                    {
                        ShareNetWork.player.tournament.semifinal02.iwin = myIO.readByte(message);
                        ShareNetWork.player.tournament.semifinal02.status = myIO.readString(message);
                        Byte iwin = myIO.readByte(message);
                        String sta = myIO.readString(message);
                        Player p1 = null, p2 = null;
                        if (myIO.readByte(message) == 1)
                        {
                            p1 = new Player(myIO.readInt(message), myIO.readString(message), myIO.readString(message),myIO.readByte(message)==1?true:false, myIO.readLong(message), myIO.readInt(message), myIO.readInt(message));
                        }
                        if (myIO.readByte(message) == 1)
                        {
                            p2 = new Player(myIO.readInt(message), myIO.readString(message), myIO.readString(message),myIO.readByte(message)==1?true:false, myIO.readLong(message), myIO.readInt(message), myIO.readInt(message));
                        }
                        ShareNetWork.player.tournament.finalmatch = new MatchTour(p1, p2, sta, iwin);
                    }
                    else if (steparr == 7)
                    {
                        // Step 7 needs finalmatch to exist already; no new match is built.
                        ShareNetWork.player.tournament.finalmatch.iwin = myIO.readByte(message);
                        ShareNetWork.player.tournament.finalmatch.status = myIO.readString(message);
                    }

                    // The view listener is notified after the bracket update and before the
                    // trailing next-match byte is read.
                    if (viewtour != null)
                    {
                        viewtour.doneviewtour();
                    }

                    //Day la luot trinh chieu xem ket qua tran dau xong roi thi chuc bi vao choi luon
                    byte isviewxongroichoi = myIO.readByte(message);
                    // Here the value 4, not 1, marks that this player goes straight into the next
                    // match; only then is the step byte read.
                    if (isviewxongroichoi == 4)
                    {
                        ShareNetWork.isnextmatch = true;
                        ShareNetWork.istepnextmatch = myIO.readByte(message);
                    }
                }
                else if (type == 4)
                {
                }
                else if (type == 5) //Bat dau tran dau
                {
                    // Starts a match: the match id and an isA byte come first, then the player
                    // list. Each player record here has no true/false byte, so it is an int, two
                    // strings, a long and two ints, read through a different Player constructor
                    // than the other branches.
                    int idm = myIO.readInt(message);
                    byte isA = myIO.readByte(message);
                    int size = myIO.readInt(message);
                    Player[] arr = new Player[size];
                    for (int i = 0; i < size; i++)
                    {
                        arr[i] = new Player(myIO.readInt(message), myIO.readString(message), myIO.readString(message), myIO.readLong(message),myIO.readInt(message), myIO.readInt(message));
                    }
                    int lv = myIO.readInt(message);
                    // The tour id and the entrance are read from the packet after the level, and
                    // the step is set to 1 before the bracket is rebuilt.
                    ShareNetWork.player.tourId = myIO.readInt(message);
                    long entrance = myIO.readLong(message);
                    ShareNetWork.steptournament = 1;
                    ShareNetWork.player.tournament = new Tournament(arr, lv, entrance);
                    ShareNetWork.player.tournament.quarterfinal01 = new MatchTour(ShareNetWork.player.tournament.getArrPlayer()[0], ShareNetWork.player.tournament.getArrPlayer()[1], String.Empty, -1);
                    ShareNetWork.player.tournament.quarterfinal02 = new MatchTour(ShareNetWork.player.tournament.getArrPlayer()[2], ShareNetWork.player.tournament.getArrPlayer()[3], String.Empty, -1);
                    ShareNetWork.player.tournament.quarterfinal03 = new MatchTour(ShareNetWork.player.tournament.getArrPlayer()[4], ShareNetWork.player.tournament.getArrPlayer()[5], String.Empty, -1);
                    ShareNetWork.player.tournament.quarterfinal04 = new MatchTour(ShareNetWork.player.tournament.getArrPlayer()[6], ShareNetWork.player.tournament.getArrPlayer()[7], String.Empty, -1);
                    // The quarterfinal matches were just created from the player array, so these
                    // results are written into fresh objects.
                    ShareNetWork.player.tournament.quarterfinal01.iwin = myIO.readByte(message);
                    ShareNetWork.player.tournament.quarterfinal01.status = myIO.readString(message);
                    ShareNetWork.player.tournament.quarterfinal02.iwin = myIO.readByte(message);
                    ShareNetWork.player.tournament.quarterfinal02.status = myIO.readString(message);
                    ShareNetWork.player.tournament.quarterfinal03.iwin = myIO.readByte(message);
                    ShareNetWork.player.tournament.quarterfinal03.status = myIO.readString(message);
                    ShareNetWork.player.tournament.quarterfinal04.iwin = myIO.readByte(message);
                    ShareNetWork.player.tournament.quarterfinal04.status = myIO.readString(message);
                    // In this branch the semifinal and final players come as nicknames only and
                    // are looked up in the new player array; the first match wins, and a nick with
                    // no match leaves that side null.
                    Byte hassemi01 = myIO.readByte(message);
                    if (hassemi01 == 1)
                    {
                        Player semiP1 = null;
                        Player semiP2 = null;
                        Byte iwin = myIO.readByte(message);
                        String sta = myIO.readString(message);
                        if (myIO.readByte(message) == 1)
                        {
                            string nickp1 = myIO.readString(message);
                            for (int m = 0; m < arr.Length; m++)
                            {
                                if (arr[m].nick.Equals(nickp1))
                                {
                                    semiP1 = arr[m];
                                    break;
                                }
                            }
                        }
                        if (myIO.readByte(message) == 1)
                        {
                            string nickp2 = myIO.readString(message);
                            for (int m = 0; m < arr.Length; m++)
                            {
                                if (arr[m].nick.Equals(nickp2))
                                {
                                    semiP2 = arr[m];
                                    break;
                                }
                            }
                        }
                        ShareNetWork.player.tournament.semifinal01 = new MatchTour(semiP1, semiP2, sta, iwin);
                    }
                    Byte hassemi02 = myIO.readByte(message);
                    if (hassemi02 == 1)
                    {
                        Player semiP1 = null;
                        Player semiP2 = null;
                        Byte iwin = myIO.readByte(message);
                        String sta = myIO.readString(message);
                        if (myIO.readByte(message) == 1)
                        {
                            string nickp1 = myIO.readString(message);
                            for (int m = 0; m < arr.Length; m++)
                            {
                                if (arr[m].nick.Equals(nickp1))
                                {
                                    semiP1 = arr[m];
                                    break;
                                }
                            }
                        }
                        if (myIO.readByte(message) == 1)
                        {
                            string nickp2 = myIO.readString(message);
                            for (int m = 0; m < arr.Length; m++)
                            {
                                if (arr[m].nick.Equals(nickp2))
                                {
                                    semiP2 = arr[m];
                                    break;
                                }
                            }
                        }
                        ShareNetWork.player.tournament.semifinal02 = new MatchTour(semiP1, semiP2, sta, iwin);
                    }
                    Byte hasfinal = myIO.readByte(message);
                    if (hasfinal == 1)
                    {
                        Player finalP1 = null;
                        Player finalP2 = null;
                        Byte iwin = myIO.readByte(message);
                        String sta = myIO.readString(message);
                        if (myIO.readByte(message) == 1)
                        {
                            string nickp1 = myIO.readString(message);
                            for (int m = 0; m < arr.Length; m++)
                            {
                                if (arr[m].nick.Equals(nickp1))
                                {
                                    finalP1 = arr[m];
                                    break;
                                }
                            }
                        }
                        if (myIO.readByte(message) == 1)
                        {
                            string nickp2 = myIO.readString(message);
                            for (int m = 0; m < arr.Length; m++)
                            {
                                if (arr[m].nick.Equals(nickp2))
                                {
                                    finalP2 = arr[m];
                                    break;
                                }
                            }
                        }
                        ShareNetWork.player.tournament.finalmatch = new MatchTour(finalP1, finalP2, sta, iwin);
                    }

                    // Only an isA value of 1 moves the client into the tournament scene; other
                    // values still keep the rebuilt bracket.
                    if (isA == 1)
                    {
                        ShareNetWork.vaoscenetournament = true;
                    }
                }
                else if (type == 6) //huy tour
                {
                    // Types 6 and 7 carry no payload and only raise a flag for polling code.
                    ShareNetWork.huytimkiemtour = true;
                }
                else if (type == 7) //roi tran dau
                {
                    ShareNetWork.roitour = true;
                }
                else if (type == 8) //thang bung tour
                {
                    // If a final already exists only its winner byte is read. Otherwise a final is
                    // built from a winner byte, a status string and two nicknames resolved against
                    // the current players. Without a tournament nothing is read and the UDP
                    // session is dropped.
                    if (ShareNetWork.player.tournament != null)
                    {
                        if (ShareNetWork.player.tournament.finalmatch != null)
                        {
                            ShareNetWork.player.tournament.finalmatch.iwin = myIO.readByte(message);
                        }
                        else
                        {
                            Player p1 = null;
                            Player p2 = null;
                            byte iwin = myIO.readByte(message);
                            String sta = myIO.readString(message);
                            string nickp1 = myIO.readString(message); // p1
                            for (int m = 0; m < ShareNetWork.player.tournament.getArrPlayer().Length; m++)
                            {
                                if (ShareNetWork.player.tournament.getArrPlayer()[m].nick.Equals(nickp1))
                                {
                                    p1 = ShareNetWork.player.tournament.getArrPlayer()[m];
                                    break;
                                }
                            }
                            string nickp2 = myIO.readString(message);
                            for (int m = 0; m < ShareNetWork.player.tournament.getArrPlayer().Length; m++)
                            {
                                if (ShareNetWork.player.tournament.getArrPlayer()[m].nick.Equals(nickp2))
                                {
                                    p2 = ShareNetWork.player.tournament.getArrPlayer()[m];
                                    break;
                                }
                            }
                            ShareNetWork.player.tournament.finalmatch = new MatchTour(p1, p2, sta, iwin);
                        }
                        // Set only when a tournament exists, telling polling code the tournament
                        // is over.
                        ShareNetWork.gameovertour = true;
                    }
                    else
                    {
                        ShareNetWork.session.setnullUDP();
                    }
                  
                }
                else if(type == 9)
                {
					// Passes an int and a long, read in that order, to the tournament-invite
					// listener; with no listener the payload is left unread.
					if (moidautour != null)
					{
						moidautour.donemoidautour(myIO.readInt(message), myIO.readLong(message));
					}
                }
               
            }
            catch (Exception e)
            {
                // Every failure in this handler ends the same way, so the caller never sees the
                // exception.
                ShareNetWork.session.setnullUDP();
            }
        }

        #region UDP
        /// <summary>
        /// Answers the server with a command 102 message carrying this player's user id and the
        /// byte 1, sent over UDP with 1 as the second argument.
        /// </summary>
        private void processMessage_reponse_consumeudpserver()
        {
            Message msg = new Message(102);
            myIO.writeInt(ShareNetWork.player.userid, msg);
            myIO.writeByte((byte)1, msg);
            ShareNetWork.session.sendMessageUDP(msg,1);
        }

        private void processMessage_reponse_consumeudpclient(Message message)
        {
        }
        #endregion

        /// <summary>
        /// The amount is added both to the current money and to moneymax. For example, a value of
        /// 500 raises both by 500 and sets the message to the VN text followed by "500 gold". The
        /// invite prompt is then hidden.
        /// </summary>
        private void processMessage_reponse_addmoneyinvitefriend(Message message)
        {
            long valueadd = myIO.readLong(message);
            ShareNetWork.player.moneys += (valueadd);
            ShareNetWork.player.moneymax += (valueadd);
            PublicControl.tvmessage = VN.moibanbechoithanhcong + valueadd + " gold";
            PublicControl.iscallmessage = true;
            ShareNetWork.isshowinvitefriend = false;
            ShareNetWork.isvuacongtieninvite = true;
        }

        /// <summary>
        /// Only the byte 1 shows the invite prompt; any other value hides it.
        /// </summary>
        private void processMessage_reponse_checkinvitefriend(Message message)
        {
            byte isshowinvite = myIO.readByte(message);
            if (isshowinvite == 1)
            {
                ShareNetWork.isshowinvitefriend = true;
            }
            else
            {
                ShareNetWork.isshowinvitefriend = false;
            }
        }

        /// <summary>
        /// Carries no fields that are read; it only notifies the rank-point listener when one is
        /// set.
        /// </summary>
        private void processMessage_reponse_checkpoinrank(Message message)
        {
            if (rankcheckpoin != null)
            {
                rankcheckpoin.donecheckpoinrank();
            }
        }

        /// <summary>
        /// Reads the nick and passes it on; the listener must be registered.
        /// </summary>
        private void processMessage_reponse_sendchoilaivirtual(Message message)
        {
            string nickchoilai = myIO.readString(message);
            choilaivirtual.donechoilaivirtual(nickchoilai);
        }

        /// <summary>
        /// The single result byte is read only when a listener exists.
        /// </summary>
        private void processMessage_reponse_sendkethuc6timeline(Message message)
        {
            if (xuly6timeline != null)
            {
                xuly6timeline.donexuly6timeline(myIO.readByte(message));
            }
        }

        /// <summary>
        /// Both branches read the same int time and string message; the type byte only chooses the
        /// state code, 1 for a warning when it is 0 and 2 for any other value.
        /// </summary>
        private void processMessage_reponse_sendbaotrihethong(Message message)
        {
            byte typebaotri = myIO.readByte(message);
            if (typebaotri == 0)
            {
                //day la tro canh bao
                int time = myIO.readInt(message);
                string mess = myIO.readString(message);
                ShareNetWork.timebaotri = time;
                ShareNetWork.messbaotri = mess;
                ShareNetWork.baotri = 1;
            }
            else
            {
                //day la ket thuc , thi bat dang nhap thoi
                int time = myIO.readInt(message);
                string mess = myIO.readString(message);
                ShareNetWork.timebaotri = time;
                ShareNetWork.messbaotri = mess;
                ShareNetWork.baotri = 2;
            }
        }

        /// <summary>
        /// The status byte is always read, but the listener is only called when it is 0; other
        /// values, or a missing listener, are ignored.
        /// </summary>
        private void processMessage_reponse_sendmoidautattay(Message message)
        {
            byte isnhan = myIO.readByte(message);

            if (moidautattay != null)
            {
                if (isnhan == 0)
                {
                    moidautattay.donemoidautattay();
                }
            }
        }

        /// <summary>
        /// The status byte is read first; with no listener the rest of the message is not read.
        /// Status 0 carries a nick, a game string and a table id, status 1 a single int, and any
        /// other status an error text.
        /// </summary>
        private void processMessage_reponse_sendmoidau(Message message)
        {
            Byte status = myIO.readByte(message);
            if (moidau != null)
            {
                if (status == 0)//gọi mời đấu
                {
                    string nickmiobj = myIO.readString(message);
					string gamemoiobj = myIO.readString(message);
                    int tableidmoi = myIO.readInt(message);
                    moidau.donemoidau(nickmiobj, gamemoiobj, tableidmoi);
                }
                else if (status == 1)//bi từ chối
                {
                    moidau.donedau(myIO.readInt(message));
                }
                else//có lỗi xảy ra
                {
                    string notice = myIO.readString(message);
                    moidau.exceptiondau(notice);
                }
            }
        }

        /// <summary>
        /// Passes the received URL to the update listener, which must be registered.
        /// </summary>
        private void processMessage_reponse_sendupdateversion(Message message)
        {
            string url = myIO.readString(message);
            updateversion.doneupdateversion(url);
        }

        /// <summary>
        /// Shares the layout of commands 62 and 118: a status of 1 carries a byte, a long and a
        /// string for the success callback, and any other status a single error text.
        /// </summary>
        private void processMessage_reponse_sendgiftcode(Message message)
        {
            byte trangsex = myIO.readByte(message);
            if (trangsex == 1)
            {
                napthe.donenapthe(myIO.readByte(message),myIO.readLong(message),myIO.readString(message));
            }
            else
            {
                napthe.exceptionnapthe(myIO.readString(message));
            }
        }

        private void processMessage_reponse_sendbillinggood(Message message)
        {
            byte trangsex = myIO.readByte(message);
            if (trangsex == 1)
            {
                napthe.donenapthe(myIO.readByte(message), myIO.readLong(message), myIO.readString(message));
            }
            else
            {
                napthe.exceptionnapthe(myIO.readString(message));
            }
        }

        /// <summary>
        /// Overwrites money, jewels, spin count and the stick shop string with the server's values
        /// in that order.
        /// </summary>
        private void processMessage_reponse_updatedatareconnect(Message message)
        {
            ShareNetWork.player.moneys = myIO.readLong(message);
            ShareNetWork.player.jewel = myIO.readLong(message);
            ShareNetWork.player.numspin = myIO.readInt(message);
            ShareNetWork.player.shopstick = myIO.readString(message);
        }

        /// <summary>
        /// Unlike command 110, this appends to the information list without clearing it first, then
        /// sets send115.
        /// </summary>
        private void processMessage_reponse_thongtinplayer(Message message)
        {
            int lensize = myIO.readInt(message);
            if (ShareNetWork.player.vThongtin == null)
            {
                ShareNetWork.player.vThongtin = new System.Collections.Generic.List<ThongTin>();
            }
            for (int i = 0; i < lensize; i++)
            {
                ShareNetWork.player.vThongtin.Add(new ThongTin(myIO.readInt(message), myIO.readInt(message), myIO.readString(message), myIO.readString(message)));
            }
            ShareNetWork.send115 = true;
        }

        #region 81
        /// <summary>
        /// All four result flags are cleared first so that at most one is true afterwards. Codes 0
        /// to 3 mean error, bought with money, stick in use and bought with jewels; any other code
        /// leaves every flag false and reads nothing more.
        /// </summary>
        private void processMessage_reponse_buystickgameplay(Message message)
        {
            Int32 findreqpacket = myIO.readInt(message);
            ShareNetWork.isbuystickexception = false;
            ShareNetWork.isdonebuystickmoney = false;
            ShareNetWork.isdoneusingstick = false;
            ShareNetWork.isdonebuystickjewel = false;
            if (findreqpacket == 0)
            {
                //mua co xay ra loi
                if (buystickgameplay != null)
                {
                    buystickgameplay.exceptionbuystick(myIO.readString(message));
                }
                else
                {
                    ShareNetWork.isbuystickexception = true;
                    ShareNetWork.mess81 = myIO.readString(message);
                }
            }
            else if (findreqpacket == 1)
            {
                //mua thanh cong
                if (buystickgameplay != null)
                {
                    // The fallback branch reads the same fields in the same order as the listener
                    // call: nick, stick id, money, stick shop string and message.
                    buystickgameplay.donebuystick(myIO.readString(message), myIO.readInt(message), myIO.readLong(message), myIO.readString(message), myIO.readString(message));
                }
                else
                {
                    ShareNetWork.isdonebuystickmoney = true;
                    ShareNetWork.nick81 = myIO.readString(message);
                    ShareNetWork.idstick81 = myIO.readInt(message);
                    ShareNetWork.money81 = myIO.readLong(message);
                    ShareNetWork.shopstick81 = myIO.readString(message);
                    ShareNetWork.mess81 = myIO.readString(message);
                }
            }
            else if (findreqpacket == 2)
            {
                //update dung stick thanh cong
                if (buystickgameplay != null)
                {
                    // Using a stick carries nick, stick id and stick shop string, with no money or
                    // message.
                    buystickgameplay.doneusingstick(myIO.readString(message), myIO.readInt(message), myIO.readString(message));
                }
                else
                {
                    ShareNetWork.isdoneusingstick = true;
                    ShareNetWork.nick81 = myIO.readString(message);
                    ShareNetWork.idstick81 = myIO.readInt(message);
                    ShareNetWork.shopstick81 = myIO.readString(message);
                }
            }
            else if (findreqpacket == 3)
            {
                //mua thanh cong
                if (buystickgameplay != null)
                {
                    buystickgameplay.donebuystickbyjewel(myIO.readString(message), myIO.readInt(message), myIO.readLong(message), myIO.readString(message), myIO.readString(message));
                }
                else
                {
                    ShareNetWork.isdonebuystickjewel = true;
                    ShareNetWork.nick81 = myIO.readString(message);
                    ShareNetWork.idstick81 = myIO.readInt(message);
                    ShareNetWork.money81 = myIO.readLong(message);
                    ShareNetWork.shopstick81 = myIO.readString(message);
                    ShareNetWork.mess81 = myIO.readString(message);
                }
            }
        }
        #endregion

        #region 80
        /// <summary>
        /// The eleven values are read in the listed order only when a listener exists; otherwise
        /// the message is left unread.
        /// </summary>
        private void processMessage_reponse_profilegameplay(Message message)
        {
            if (profilegameplay != null)
            {
                profilegameplay.doneprofile(myIO.readInt(message), myIO.readLong(message), myIO.readLong(message), myIO.readLong(message), myIO.readLong(message), myIO.readLong(message), myIO.readInt(message), myIO.readInt(message),
                                                myIO.readInt(message), myIO.readInt(message), myIO.readInt(message));
            }
        }
        #endregion

        /// <summary>
        /// Reads no payload and deducts 50 from the local money.
        /// </summary>
        private void processMessage_reponse_choioffline(Message message)
        {
            ShareNetWork.player.moneys -= 50;
        }

        /// <summary>
        /// No action is taken and the payload is not read.
        /// </summary>
        private void processMessage_reponse_bonustime(Message message)
        {
        }

        #region 76
        /// <summary>
        /// Type 0 stores the day rank, type 1 the week rank, and any other value the month rank.
        /// </summary>
        private void processMessage_reponse_myrank(Message message)
        {
            byte timetypenextranking = myIO.readByte(message);
            if (timetypenextranking == 0)
            {
                int myrankday = myIO.readInt(message);
                ShareNetWork.player.myrankday = myrankday;
            }
            else if (timetypenextranking == 1)
            {
                int myrankweek = myIO.readInt(message);
                ShareNetWork.player.myrankweek = myrankweek;
            }
            else
            {
                int myrankmonth = myIO.readInt(message);
                ShareNetWork.player.myrankmonth = myrankmonth;
            }
        }
        #endregion

        /// <summary>
        /// Stores the bonus spin count directly on ShareNetWork; no listener is involved.
        /// </summary>
        private void processMessage_reponse_bunousspin(Message message)
        {
            int bonusspinnum = myIO.readInt(message);
            ShareNetWork.bonusspin = bonusspinnum;
        }

        /// <summary>
        /// The single byte is read only when a listener is registered.
        /// </summary>
        private void processMessage_reponse_xulygoi74(Message message)
        {
            if (xulygoi74 != null)
            {
                xulygoi74.donegoitin74(myIO.readByte(message));
            }
        }

        #region 71
        /// <summary>
        /// Type 1 deducts 1 jewel and type 10 deducts 5 before the listener is told; any other type
        /// is treated as an error text. The listener must be registered.
        /// </summary>
        private void processMessage_reponse_buyspin(Message message)
        {
            Int32 typemess = myIO.readInt(message);
            if (typemess == 1)
            {
                ShareNetWork.player.jewel -= 1;
                buyspin.donebuyspin(typemess,myIO.readString(message));
            }
            else if (typemess == 10)
            {
                ShareNetWork.player.jewel -= 5;
                buyspin.donebuyspin(typemess, myIO.readString(message));
            }
            else
            {
                string notice = myIO.readString(message);
                buyspin.exceptionbuyspin(notice);
            }
        }
        #endregion

        #region 70
        /// <summary>
        /// Codes 0 to 3 select error, money purchase, stick in use and jewel purchase; any other
        /// code is ignored. The listener must be registered.
        /// </summary>
        private void processMessage_reponse_buystick(Message message)
        {
            Int32 typemess = myIO.readInt(message);
            if (typemess == 1)
            {
                //muacong tien
                buystick.donebuystick(myIO.readInt(message), myIO.readLong(message),  myIO.readString(message), myIO.readString(message));
            }
            else if (typemess == 0)
            {
                //ko du tien
                    buystick.exceptionbuystick(myIO.readString(message));
            }
            else if (typemess == 2)
            {
                //update dung stick thanh cong
                buystick.doneusingstick(myIO.readInt(message),  myIO.readString(message));
            }
            else if (typemess == 3)
            {
                //muacong vang
                buystick.donebuystickbyjewel(myIO.readInt(message), myIO.readLong(message), myIO.readString(message), myIO.readString(message));
            }
        }
        #endregion

        #region 68
               /// <summary>
               /// A positive count means rewards were received and is followed by money then
               /// jewels; zero or below carries an error text.
               /// </summary>
               private void processMessage_reponse_nhanthuong(Message message)
        {
            int ishavereceive = myIO.readInt(message);
            if (ishavereceive > 0)
            {
                long moneyreceive = myIO.readLong(message);
                long jewelreceive = myIO.readLong(message);
                nhanthuong.donenhanthuong(ishavereceive,moneyreceive,jewelreceive);
            }
            else
            {
                nhanthuong.exceptionnhanthuong(myIO.readString(message));
            }
        }
        #endregion

        #region 66
        /// <summary>
        /// Like the day and week handlers, this rebuilds its list from an int count of rank entries
        /// (nick, body part, money earned, level xp, best level xp), then reads this player's nick
        /// and body part. A count of 0 calls the exception callback. iscallrank is cleared on
        /// success and on any exception, so a new rank request is possible either way.
        /// </summary>
        private void processMessage_reponse_rankmonth(Message message)
        {
            try
            {
                int lenplayer = myIO.readInt(message);
                if (ShareNetWork.player.vrankmonth == null)
                {
                    ShareNetWork.player.vrankmonth = new System.Collections.Generic.List<Rank>();
                }
                else
                {
                    ShareNetWork.player.vrankmonth.Clear();
                }
                for (int i = 0; i < lenplayer; i++)
                {
                    string name = myIO.readString(message);
                    string bodypartname = myIO.readString(message);
                    long moneyearn = myIO.readLong(message);
                    long levelxp = myIO.readLong(message);
                    long bestlevelxp = myIO.readLong(message);
                    ShareNetWork.player.vrankmonth.Add(new Rank(name, bodypartname, moneyearn, levelxp, bestlevelxp));
                }
                string nickplayer = myIO.readString(message);
                string bodypartplayer = myIO.readString(message);
                if (lenplayer > 0)
                {
                    rankmonth.donerankmonth(nickplayer, bodypartplayer);
                }
                else
                {
                    rankmonth.exceptionmonthrank(nickplayer, bodypartplayer);
                }
                ShareNetWork.iscallrank = false;
            }
            catch (Exception e)
            {
                ShareNetWork.iscallrank = false;
            }
        }
        #endregion

        #region 65
        /// <summary>
        /// Same layout and rules as the month handler, writing to the week list.
        /// </summary>
        private void processMessage_reponse_rankdweek(Message message)
        {
            try
            {
                int lenplayer = myIO.readInt(message);
                if (ShareNetWork.player.vrankweek == null)
                {
                    ShareNetWork.player.vrankweek = new System.Collections.Generic.List<Rank>();
                }
                else
                {
                    ShareNetWork.player.vrankweek.Clear();
                }
                for (int i = 0; i < lenplayer; i++)
                {
                    string name = myIO.readString(message);
                    string bodypartname = myIO.readString(message);
                    long moneyearn = myIO.readLong(message);
                    long levelxp = myIO.readLong(message);
                    long bestlevelxp = myIO.readLong(message);
                    ShareNetWork.player.vrankweek.Add(new Rank(name, bodypartname, moneyearn, levelxp, bestlevelxp));
                }
                string nickplayer = myIO.readString(message);
                string bodypartplayer = myIO.readString(message);
                if (lenplayer > 0)
                {
                    rankweek.donerankweek(nickplayer, bodypartplayer);
                }
                else
                {
                    rankweek.exceptionweekrank(nickplayer, bodypartplayer);
                }
                ShareNetWork.iscallrank = false;
            }
            catch (Exception e)
            {
                ShareNetWork.iscallrank = false;
            }
        }
        #endregion

        #region 64
               /// <summary>
               /// Same layout and rules as the month handler, writing to the day list.
               /// </summary>
               private void processMessage_reponse_rankday(Message message)
        {
            try
            {
                int lenplayer = myIO.readInt(message);
                if (ShareNetWork.player.vrankday == null)
                {
                    ShareNetWork.player.vrankday = new System.Collections.Generic.List<Rank>();
                }
                else
                {
                    ShareNetWork.player.vrankday.Clear();
                }
                for (int i = 0; i < lenplayer; i++)
                {
                    string name = myIO.readString(message);
                    string bodypartname = myIO.readString(message);
                    long moneyearn = myIO.readLong(message);
                    long levelxp = myIO.readLong(message);
                    long bestlevelxp = myIO.readLong(message);
                    ShareNetWork.player.vrankday.Add(new Rank(name, bodypartname, moneyearn, levelxp, bestlevelxp));
                }
                string nickplayer = myIO.readString(message);
                string bodypartplayer = myIO.readString(message);
                if (lenplayer > 0)
                {
                    rankday.donerankday(nickplayer, bodypartplayer);
                }
                else
                {
                    rankday.exceptiondayrank(nickplayer, bodypartplayer);
                }
                ShareNetWork.iscallrank = false;
            }
            catch (Exception e)
            {
                ShareNetWork.iscallrank = false;
            }
        }
        #endregion

        #region 114
        /// <summary>
        /// The wire order is type, big image, small image, money, jewels, while Thuong takes type,
        /// money, jewels, small, big; the values are read into locals first so each lands in the
        /// right parameter. The entry is appended, never replacing the list.
        /// </summary>
        private void processMessage_reponse_thongbaothuong(Message message)
        {
            Int32 type = myIO.readInt(message);
            string biggif = myIO.readString(message);
            string smallgif = myIO.readString(message);
            long moneynhan = myIO.readLong(message);
            long jewelnhan = myIO.readLong(message);
            if (ShareNetWork.player.vThuong == null)
            {
                ShareNetWork.player.vThuong = new System.Collections.Generic.List<Thuong>();
            }
            ShareNetWork.player.vThuong.Add(new Thuong(type, moneynhan, jewelnhan, smallgif, biggif));
            if (thongbaothuong != null)
            {
                thongbaothuong.donethongbaothuong(smallgif, biggif);
            }
            else
            {
                ShareNetWork.player.messthongbaothuong = smallgif;
                ShareNetWork.player.iconthongbaothuong = biggif;
            }
        }
        #endregion

        #region 113
              /// <summary>
              /// Stores the achievement string and sets send113.
              /// </summary>
              private void processMessage_reponse_thanhtichplayer(Message message)
        {
            ShareNetWork.player.thanhtich = myIO.readString(message);
            ShareNetWork.send113 = true;
        }
        #endregion

        #region 111
               /// <summary>
               /// Replaces the reward list, reading each entry's fields directly in Thuong's
               /// parameter order, then sets send111.
               /// </summary>
               private void processMessage_reponse_thuongplayer(Message message)
        {
            Int32 size = myIO.readInt(message);
            if (ShareNetWork.player.vThuong == null)
            {
                ShareNetWork.player.vThuong = new System.Collections.Generic.List<Thuong>();
            }
            else
            {
                ShareNetWork.player.vThuong.Clear();
            }
            for (Int32 i = 0; i < size; i++)
            {
                ShareNetWork.player.vThuong.Add(new Thuong(myIO.readInt(message), myIO.readLong(message), myIO.readLong(message), myIO.readString(message), myIO.readString(message)));
            }
            ShareNetWork.send111 = true;
        }
        #endregion

        #region 112
        /// <summary>
        /// Replaces the promotion list with the count of entries that follows, then sets send112.
        /// </summary>
        private void processMessage_reponse_khuyenmaigame(Message message)
        {
            Int32 size = myIO.readInt(message);
            if (ShareNetWork.player.vKhuyenMai == null)
            {
                ShareNetWork.player.vKhuyenMai = new System.Collections.Generic.List<KhuyenMai>();
            }
            else
            {
                ShareNetWork.player.vKhuyenMai.Clear();
            }
            for (Int32 i = 0; i < size; i++)
            {
                ShareNetWork.player.vKhuyenMai.Add(new KhuyenMai(myIO.readInt(message), myIO.readInt(message), myIO.readInt(message), myIO.readString(message), myIO.readString(message), myIO.readString(message)));
            }
            ShareNetWork.send112 = true;
        }
        #endregion

        #region 110
               /// <summary>
               /// Replaces the information list, unlike command 115 which appends to it, then sets
               /// send110.
               /// </summary>
               private void processMessage_reponse_thongtingame(Message message)
        {
            Int32 size = myIO.readInt(message);
            if (ShareNetWork.player.vThongtin == null)
            {
                ShareNetWork.player.vThongtin = new System.Collections.Generic.List<ThongTin>();
            }
            else
            {
                ShareNetWork.player.vThongtin.Clear();
            }
            for (Int32 i = 0; i < size; i++)
            {
                ShareNetWork.player.vThongtin.Add(new ThongTin(myIO.readInt(message), myIO.readInt(message), myIO.readString(message), myIO.readString(message)));
            }
            ShareNetWork.send110 = true;
        }
        #endregion

        #region 67
        /// <summary>
        /// Finds the first table player whose nick matches and overwrites their xp; an unknown nick
        /// changes nothing. The player must already have a table.
        /// </summary>
        private void processMessage_reponse_updatexpother(Message message)
        {
            string playernick = myIO.readString(message);
            long playerxp = myIO.readLong(message);
            for (int i = 0; i < ShareNetWork.player.table.Listlayer.Count; i++)
            {
                if (ShareNetWork.player.table.Listlayer[i].nick.Equals(playernick))
                {
                    ShareNetWork.player.table.Listlayer[i].xp = playerxp;
                    break;
                }
            }
        }
        #endregion

        #region 62
        /// <summary>
        /// Status 1 carries a byte, a long and a string for success; any other status carries an
        /// error text.
        /// </summary>
        private void processMessage_reponse_napthe(Message message)
        {
            byte status = myIO.readByte(message);
            if (status == 1)
            {
                napthe.donenapthe(myIO.readByte(message), myIO.readLong(message), myIO.readString(message));
            }
            else
            {
                napthe.exceptionnapthe(myIO.readString(message));
            }
        }
        #endregion

        #region test
        /// <summary>
        /// No action is taken and the payload is not read.
        /// </summary>
        private void processMessage_reponse_sendtestmessage(Message message)
        {

        }
        #endregion

        #region 61
        /// <summary>
        /// Status 0 carries an error text, any other status a success text.
        /// </summary>
        private void processMessage_reponse_doimatkhau(Message message)
        {
            byte status = myIO.readByte(message);
            if (status == 0)
            {
                doimatkhau.exceptiondoimatkhau(myIO.readString(message));
            }
            else
            {
                doimatkhau.donedoimatkhau(myIO.readString(message));
            }
        }
        #endregion

        #region 60
        /// <summary>
        /// Replaces the local xp with the server's value.
        /// </summary>
        private void processMessage_reponse_updatexp(Message message)
        {
            long newxp = myIO.readLong(message);
            ShareNetWork.player.xp = newxp;
        }
        #endregion

        #region 57
        /// <summary>
        /// Room type 0 reads nine counts into the simple-room array, any other value eight counts
        /// into the tour array; each array must hold at least that many entries. The listener must
        /// be registered.
        /// </summary>
        private void processMessage_reponse_songuoionline(Message message)
        {
            myDebug.mDebug(1, "nhan goi 57");
            byte typeroom = myIO.readByte(message);
            if (typeroom == 0)
            {
                for (int i = 0; i < 9; i++)
                {
                    ShareNetWork.player._simplenumberplayer[i] = myIO.readInt(message);
                }
            }
            else
            {
                for (int i = 0; i < 8; i++)
                {
                    ShareNetWork.player._tournumberplayer[i] = myIO.readInt(message);
                }
            }
            songuoionline.donesonguoionline();
        }
        #endregion

        #region 100
        /// <summary>
        /// Two strings are read in order and passed to the chat listener, which must be registered.
        /// </summary>
        private void processMessage_reponse_chat(Message message)
        {
            chatintable.donechatintable(myIO.readString(message), myIO.readString(message));
        }
        #endregion

        #region 56
        /// <summary>
        /// Only a byte of 1 reaches the listener; other values are ignored.
        /// </summary>
        private void processMessage_reponse_huytimkiemdoithu(Message message)
        {
            byte huythanhcong = myIO.readByte(message);
            if (huythanhcong == 1)
            {
                huytimkiem.donehuytimkiemdoithu();
            }
        }
        #endregion

        #region 54
        /// <summary>
        /// Reads the other player's nick and passes it on; the listener must be registered.
        /// </summary>
        private void processMessage_reponse_noreplay(Message message)
        {
            string nick_other = myIO.readString(message);
            noreplay.donenoreplay(nick_other);
        }
        #endregion

        #region 75
        /// <summary>
        /// Passes the result byte on; the listener must be registered.
        /// </summary>
        private void processMessage_reponse_brimezaendcode(Message message)
        {
            byte ketqua = myIO.readByte(message);
            brimezaendcode.donequitgame(ketqua);
        }
        #endregion

        #region 53
        /// <summary>
        /// Result 1 carries the nick that asked to play again, handed to the listener or stored in
        /// ShareNetWork when there is none. Other results carry a notice and a nick, which are
        /// dropped when no listener exists.
        /// </summary>
        private void processMessage_reponse_choilai(Message message)
        {
            byte ketqua = myIO.readByte(message);
            //day la choi lai
            if (ketqua == 1)
            {
                string nick = myIO.readString(message);
                if (choilai != null)
                {
                    choilai.donechoilai(nick);
                }
                else
                {
                    ShareNetWork.ischoilai = true;
                    ShareNetWork.nickchoilai = nick;
                }
            }
            else
            {
                string noticeno = myIO.readString(message);
                string nickmanggui = myIO.readString(message);
                if (choilai != null)
                {
                    choilai.exceptionchoilai(noticeno, nickmanggui);
                }
            }
        }
        #endregion

        #region 55
        /// <summary>
        /// Result 1 marks a reconnect timeout, result 2 resumes play with full player data, and any
        /// other value reports an error. In results 1 and 2, a byte of 1 is followed by the tour
        /// id, table id, tournament id, a simple flag as an int and a stage byte.
        /// </summary>
        private void processMessage_reponse_dis_vaolai(Message message)
        {
            byte ketqua = myIO.readByte(message);
            if (ketqua == 1)
            {
                ShareNetWork.isreconnecttimeout = true;
                if (myIO.readByte(message) == 1)
                {
                    if (ShareNetWork.player != null)
                    {
                        ShareNetWork.player.tourId = myIO.readInt(message);
                        ShareNetWork.player.touridpref = ShareNetWork.player.tourId;
                        ShareNetWork.player.tableidpref = myIO.readInt(message);
                        ShareNetWork.player.idtournamentpref = myIO.readInt(message);
                        // An int of 1 means true; any other value means false.
                        ShareNetWork.player.simplepref = myIO.readInt(message) == 1 ? true : false;
                        // The stage maps 0 to 0 and 1 to 1, and any other value to 2.
                        byte stageval = myIO.readByte(message);
                        if (stageval == 0)
                        {
                            ShareNetWork.stagetournament = 0;
                        }
                        else if (stageval == 1)
                        {
							ShareNetWork.stagetournament = 1;
                        }
                        else
                        {
							ShareNetWork.stagetournament = 2;
						}
                    }
                }
                ShareNetWork.player.iswaitvaolai = true;
            }
            else if (ketqua == 2)
            {
                if (myIO.readByte(message) == 1)
                {
                    if (ShareNetWork.player != null)
                    {
                        ShareNetWork.player.tourId = myIO.readInt(message);
                        ShareNetWork.player.touridpref = ShareNetWork.player.tourId;
                        ShareNetWork.player.tableidpref = myIO.readInt(message);
                        ShareNetWork.player.idtournamentpref = myIO.readInt(message);
                        ShareNetWork.player.simplepref = myIO.readInt(message) == 1 ? true : false;
                        byte stageval = myIO.readByte(message);
                        if (stageval == 0)
                        {
                            ShareNetWork.stagetournament = 0;
                        }
                        else if (stageval == 1)
                        {
							ShareNetWork.stagetournament = 1;
                        }
                        else
                        {
							ShareNetWork.stagetournament = 2;
						}
                    }
                }
                // Most of these fields come as strings and are parsed; a string that does not
                // parse throws a FormatException that this handler does not catch. isspeed and
                // tourId are raw ints rather than strings.
                int testcase = Int32.Parse(myIO.readString(message));
                int thongtinvaoroi2trenweb = Int32.Parse(myIO.readString(message));
                long money = Int64.Parse(myIO.readString(message));
                bool isplaying = bool.Parse(myIO.readString(message));
                int numspin = Int32.Parse(myIO.readString(message));
                string shopstick = myIO.readString(message);
                string uyenxung = myIO.readString(message);
                long jewel = Int64.Parse(myIO.readString(message));
                int eightspinweb = Int32.Parse(myIO.readString(message));
                int isspeed = myIO.readInt(message);
                int exp = Int32.Parse(myIO.readString(message));
                string avatarlink = myIO.readString(message);
                string viplink = myIO.readString(message);
                long moneyearn = Int64.Parse(myIO.readString(message));
                int rankweb = Int32.Parse(myIO.readString(message));
                int tourId = myIO.readInt(message);
  
                disvaolai.playwithuservirtual(testcase, thongtinvaoroi2trenweb, money, isplaying, numspin, shopstick, uyenxung, jewel, eightspinweb, isspeed, exp, avatarlink, viplink, moneyearn, rankweb, tourId);
                
            }
            else
            {
                disvaolai.exceptionvaolai();
            }
            
        }
        #endregion

        #region 98
        /// <summary>
        /// The nick is stored first, then isrecv17 decides which flag records it: the reconnect one
        /// while a command 17 is pending, the normal one otherwise.
        /// </summary>
        private void processMessage_reponse_xinthua(Message message)
        {
            nickxinthua = myIO.readString(message);
            if(isrecv17)
            {
                isrecvforxinthua = true;
            }else{
                isrecvnormalxinthua = true;
            }
        }
        #endregion

        #region 52
        /// <summary>
        /// Type 0 is a waiting notice, 1 a found match, 5 a replay that starts the game at once,
        /// and any other type an error notice.
        /// </summary>
        private void processMessage_reponse_findplayer(Message message)
        {
            byte type = myIO.readByte(message);
            if (type == 0)
            {
                string notice = myIO.readString(message);
                findplayer.waitfindplayer(notice);
            }
            else if (type == 1)
            {
                // A new table replaces the old one before exactly two player records are read,
                // each an int, two strings, a long and two ints.
                ShareNetWork.player.table = new Table();
                int tourid = myIO.readInt(message);
                int tableid = myIO.readInt(message);
                long money = myIO.readLong(message);
                bool simple = myIO.readBoolean(message);
                bool isvirtual = myIO.readBoolean(message);
                // tach thong tin 2 nguoi choi
                for (int i = 0; i < 2; i++)
                {
                    ShareNetWork.player.table.Listlayer.Add(new Player(myIO.readInt(message), myIO.readString(message), myIO.readString(message), myIO.readLong(message), myIO.readInt(message), myIO.readInt(message)));
                }
                //gan you sale
                for (int i = 0; i < ShareNetWork.player.table.Listlayer.Count; i++)
                {
                    // The player whose nick equals this player's nick becomes you and the other
                    // becomes sale; if neither matches, both end up in sale with the second
                    // winning, and you is not assigned here.
                    if (ShareNetWork.player.table.Listlayer[i].nick.Equals(ShareNetWork.player.nick))
                    {
                        ShareNetWork.player.table.you = ShareNetWork.player.table.Listlayer[i];
                    }
                    else
                    {
                        ShareNetWork.player.table.sale = ShareNetWork.player.table.Listlayer[i];
                    }
                }
                ShareNetWork.player.table.money = money;
                ShareNetWork.player.table.tableId = tableid;
                ShareNetWork.player.table.tourid = tourid;
                ShareNetWork.player.table.simple = simple;
                ShareNetWork.player.simpleplayId = tourid;
                ShareNetWork.isdonefindplayer = true;
                ShareNetWork.isdonefindplayervirtual = isvirtual;
            }
            else if (type == 5)
            {
				ShareNetWork.ischoilairoi = true;
				ShareNetWork.isstartgame = true;
			}
            else
            {
                string notice = myIO.readString(message);
				findplayer.exceptionfindplayer(notice);
            }
        }
        #endregion

        #region 51
        /// <summary>
        /// Reads money earned and max money, then the record fields. If a record already exists,
        /// addxp is the new point total minus the old xp, for example 1350 minus 1200 gives 150,
        /// and the level before the update is kept for comparison.
        /// </summary>
        private void processMessage_reponse_ranks(Message message)
        {
            ShareNetWork.player.moneyearn = myIO.readLong(message);
			ShareNetWork.player.moneymax = myIO.readLong(message);
            int winds = myIO.readInt(message);
            int losts = myIO.readInt(message);
            int surrs = myIO.readInt(message);
            int perfects = myIO.readInt(message);
            long point = myIO.readLong(message);
            long pointday = myIO.readLong(message);
            long pointweek = myIO.readLong(message);
            long pointmonth = myIO.readLong(message);
            int numday = myIO.readInt(message);
            int numlooseinaday = myIO.readInt(message);
            int oldlevel = -1;
            if (ShareNetWork.player.record != null)
            {
                ShareNetWork.addxp = point - ShareNetWork.player.record.getXp();
                oldlevel = ShareNetWork.player.getLevel();
            }
            ShareNetWork.player.record = new Record(winds, losts, surrs, perfects, point, pointday, pointweek, pointmonth, numday, numlooseinaday);
            // getLevel is called before and after the record is replaced. A higher level adds one
            // jewel and raises the level-up flag, and an unchanged level raises the other flag; on
            // the first record oldlevel stays -1 and neither flag is set.
            if(oldlevel>=0 && ShareNetWork.player.getLevel() > oldlevel)
            {
                ShareNetWork.player.jewel+=1;
                ShareNetWork.islencaproikia = true;
            }
            else if (oldlevel>=0){
                ShareNetWork.iskhonglencapdau = true;
            }
        }
               #endregion

        #region 99
        /// <summary>
        /// Only a byte of 1 reaches the listener; other values are ignored.
        /// </summary>
        private void processMessage_reponse_logout(Message message)
        {
            byte logoutsuccess = myIO.readByte(message);
            if (logoutsuccess == 1)
            {
                logout.donelogout();
            }
        }
        #endregion

        #region 1
        /// <summary>
        /// A nonzero status means success and is passed into the Player constructor along with the
        /// other fields; zero carries a single notice string.
        /// </summary>
        private void processMessage_reponse_login(Message message)
        {
            int loginstatus = myIO.readInt(message);
            // neu login thanh cong thi luu tiep thong tin nguoi choi
            if (loginstatus != 0)
            {
                string nick = myIO.readString(message);
                ShareNetWork.channel = myIO.readString(message);
                ShareNetWork.billlonggooglegold = myIO.readString(message);
                ShareNetWork.billinggooglejewel = myIO.readString(message);
                string spin = myIO.readString(message);
                string shopstick = myIO.readString(message);
                long money = myIO.readLong(message);
                long exp = myIO.readLong(message);
				int level = myIO.readInt(message);
				string avatarlink = myIO.readString(message);
				int playing = myIO.readInt(message);
				string lumberjack = myIO.readString(message);
                Player player = new Player(nick, spin, shopstick, loginstatus, money, exp,level,avatarlink,playing);
                login.doneLogin(player,lumberjack);
				
            }
            else
            {
                string notice = myIO.readString(message);
                login.exceptionLogin(notice);
            }
        }
        #endregion

        #region 20
        /// <summary>
        /// The result is a boolean sent as text, read only when a listener exists.
        /// </summary>
        private void processMessage_response_endgame(Message message)
        {
            if (endgamereq != null)
            {
                endgamereq.donereqendgame(Boolean.Parse(myIO.readString(message)));
            }
        }
        #endregion

        #region 21
        /// <summary>
        /// Both ints are stored in the static fields before the listener check, so polling code
        /// sees them even when the listener is called. With no listener, the flag is only raised
        /// while a command 17 is pending.
        /// </summary>
        private void processMessage_response_callhole(Message message)
        {
            isrecvforcallholeturnnum = myIO.readInt(message);
            calledhole = myIO.readInt(message);
            if (callhole != null)
            {
                callhole.donecallhole(calledhole, isrecvforcallholeturnnum);
            }
            else
            {
                if (isrecv17)
                {
                    isrecvforcallhole = true;
                }
            }
        }
        #endregion

        #region 19
        /// <summary>
        /// No action is taken and the payload is not read.
        /// </summary>
        private void processMessage_response_reconnectstartgamecase2(Message message)
        {
        }
        #endregion

        #region 18
        private void processMessage_response_reconnectstartgamecase4(Message message)
        {
        }
        #endregion

        #region 17
        /// <summary>
        /// isrecv17 is decided by whether an end-timeline listener exists, which controls how
        /// commands 9, 21 and 98 are buffered afterwards. A test case of -100 selects the full
        /// restore layout; any other value selects the case 2 layout. Most values arrive as strings
        /// and are parsed, so a malformed value throws.
        /// </summary>
        private void processMessage_response_reconnectstartgame(Message message)
        {
            if (endtimeline == null)
            {
                isrecv17 = true;
            }
            else
            {
                isrecv17 = false;
            }
            int testcase = Int32.Parse(myIO.readString(message));
            if (testcase == -100)
            {
                string nick_your = myIO.readString(message);
                string nick_other = myIO.readString(message);
                string value_gold1 = myIO.readString(message);
                string value_gold2 = myIO.readString(message);
                string spin_type1 = myIO.readString(message);
                bool goisheet = bool.Parse(myIO.readString(message));
                bool isvirtual = bool.Parse(myIO.readString(message));
                int stick_type = Int32.Parse(myIO.readString(message));
                string sfloat = myIO.readString(message);
                float has_goal = 0;
                // When Provider.isset is true, the float is converted through Provider; otherwise
                // float.Parse is used.
                if (!Provider.isset)
                {
                    has_goal = float.Parse(sfloat);
                }
                else
                {
                    has_goal = Provider.convertfloat(sfloat);
                }
                // Fixed sizes: 16 x positions, then 16 y positions, then 16 ints, 7 strike flags,
                // 7 spare flags and later 6 score strings, each block read in full before the
                // next.
                double[] hx21 = new double[16];
                double[] hy21 = new double[16];
                for (int i = 0; i < 16; i++)
                {
                    hx21[i] = myIO.readDouble(message);
                }
                for (int i = 0; i < 16; i++)
                {
                    hy21[i] = myIO.readDouble(message);
                }
                int[] pos21 = new int[16];
                for (int i = 0; i < 16; i++)
                {
                    pos21[i] = myIO.readInt(message);
                }
                bool[] goStrike21 = new bool[7];
                for (int i = 0; i < 7; i++)
                {
                    goStrike21[i] = bool.Parse(myIO.readString(message));
                }
                bool[] goSpare21 = new bool[7];
                for (int i = 0; i < 7; i++)
                {
                    goSpare21[i] = bool.Parse(myIO.readString(message));
                }
                bool isNamePayment = bool.Parse(myIO.readString(message));
                int gopoint = int.Parse(myIO.readString(message));
                bool ischoilai = bool.Parse(myIO.readString(message));
                int gochoilai = int.Parse(myIO.readString(message));
                int numspin = int.Parse(myIO.readString(message));
                int[] scorebowling1 = new int[6];
                for (int i = 0; i < 6; i++)
                {
                    scorebowling1[i] = int.Parse(myIO.readString(message));
                }
                bool issyncsound = bool.Parse(myIO.readString(message));
                bool appendTransDiag = bool.Parse(myIO.readString(message));
                bool isdubaovong = bool.Parse(myIO.readString(message));
                bool isdubaonguoiche = bool.Parse(myIO.readString(message));
                bool isgostick = bool.Parse(myIO.readString(message));
                int typeaero = int.Parse(myIO.readString(message));
                bool isgomyaero = bool.Parse(myIO.readString(message));
                bool isgojewel = bool.Parse(myIO.readString(message));
                bool isgoic = bool.Parse(myIO.readString(message));
                int typeaction = int.Parse(myIO.readString(message));
                bool isachieve = bool.Parse(myIO.readString(message));
                bool isgomoneyup = bool.Parse(myIO.readString(message));
                bool isXem = bool.Parse(myIO.readString(message));
                bool isHuy = bool.Parse(myIO.readString(message));
                bool isClose = bool.Parse(myIO.readString(message));
                int typeBill = int.Parse(myIO.readString(message));
                int textimeweb = int.Parse(myIO.readString(message));
                long valuemoneynap = long.Parse(myIO.readString(message));
                bool haviclock = bool.Parse(myIO.readString(message));
                int numspinweb = int.Parse(myIO.readString(message));
                string shopstick = myIO.readString(message);
                string uyenxung = myIO.readString(message);
                long jewelweb = long.Parse(myIO.readString(message));
                int eightspinweb = int.Parse(myIO.readString(message));
                int isspeed = myIO.readInt(message);
                int exp = int.Parse(myIO.readString(message));
                string avatarlink = myIO.readString(message);
                string viplink = myIO.readString(message);
                long moneyearn = long.Parse(myIO.readString(message));
                int rankweb = int.Parse(myIO.readString(message));
                int tourId = myIO.readInt(message);
                int numlooseinaday = int.Parse(myIO.readString(message));
                int expref = int.Parse(myIO.readString(message));
                bool isextra = bool.Parse(myIO.readString(message));
                // The turn, hit, two time values and the ratio are written to ShareNetWork whether
                // or not a listener is registered.
                ShareNetWork.turnnum = Int32.Parse(myIO.readString(message));
                ShareNetWork.hitnum = Int32.Parse(myIO.readString(message));
                ShareNetWork.totaltime1 = myIO.readInt(message);
                ShareNetWork.totaltime2 = myIO.readInt(message);
                ShareNetWork.ratio = myIO.readString(message);
                if (reconnectstartgame != null)
                {
                    // The static shot fields dx through cuey are passed as they stand from the
                    // last shot messages, not read from this packet.
                    reconnectstartgame.donereconnectstartgame(nick_your, nick_other, value_gold1, value_gold2, spin_type1, 
                            goisheet, isvirtual, stick_type, has_goal,
                            hx21, hy21, pos21, goStrike21, goSpare21,
                            ischoilai, gochoilai, isNamePayment, gopoint,
                            numspin, scorebowling1,
                            issyncsound, appendTransDiag, isdubaovong, isdubaonguoiche, isgostick,
                            typeaero, isgomyaero, isgojewel, isgoic, typeaction,
                            isachieve, isgomoneyup, isXem, isHuy, isClose,
                            typeBill, textimeweb, valuemoneynap, haviclock,
                            numspinweb, shopstick, uyenxung, jewelweb, eightspinweb, isspeed,
                            exp, avatarlink, viplink, moneyearn, rankweb, tourId,
                            numlooseinaday, dx, dy, dz, hitx, hity, power, cuex, cuey, expref, isextra);
                }
            }
            else
            {
                string nick_your = myIO.readString(message);
                string nick_other = myIO.readString(message);
                string gold1 = myIO.readString(message);
                string gold2 = myIO.readString(message);
                string spintype1 = myIO.readString(message);
                bool goisheet = bool.Parse(myIO.readString(message));
                bool isvirtual = bool.Parse(myIO.readString(message));
                int stick_type = Int32.Parse(myIO.readString(message));
                string hasstring = myIO.readString(message);
                float has_goal = 0;
                if (!Provider.isset)
                {
                    has_goal = float.Parse(hasstring);
                }
                else
                {
                    has_goal = Provider.convertfloat(hasstring);
                }
                bool gowaiplayfix = bool.Parse(myIO.readString(message));
                bool isplaying = bool.Parse(myIO.readString(message));
                int stage = int.Parse(myIO.readString(message));
                bool ischoilai = bool.Parse(myIO.readString(message));
                int gochoilai = int.Parse(myIO.readString(message));
                int testcaseweb = int.Parse(myIO.readString(message));
                int thongtinvaoroi2trenweb = int.Parse(myIO.readString(message));
                long money = long.Parse(myIO.readString(message));
                bool isplayingweb = bool.Parse(myIO.readString(message));
                int numspin = Int32.Parse(myIO.readString(message));
                string shopstick = myIO.readString(message);
                string uyenxung = myIO.readString(message);
                long jewel = long.Parse(myIO.readString(message));
                int eightspinweb = int.Parse(myIO.readString(message));
                int isspeed = myIO.readInt(message);
                int exp = int.Parse(myIO.readString(message));
                string avatarlink = myIO.readString(message);
                string viplink = myIO.readString(message);
                long moneyearn = long.Parse(myIO.readString(message));
                int rankweb = int.Parse(myIO.readString(message));
                int tourId = myIO.readInt(message);
                int numlooseinaday = int.Parse(myIO.readString(message));
                // Only indices 1 to 15 and 1 to 30 are filled, leaving index 0 at its default, the
                // same indexing the command 5 handler uses for its position and arc arrays.
                int[] scorebowling1 = new int[16];
                for (int i = 1; i < 16; i++)
                {
                    scorebowling1[i] = myIO.readInt(message);
                }
                double[] arcs = new double[31];
                for (int i = 1; i < 31; i++)
                {
                    arcs[i] = myIO.readDouble(message);
                }
                ShareNetWork.turnnum = Int32.Parse(myIO.readString(message));
                ShareNetWork.hitnum = Int32.Parse(myIO.readString(message));
                ShareNetWork.totaltime1 = myIO.readInt(message);
                ShareNetWork.totaltime2 = myIO.readInt(message);
                ShareNetWork.ratio = myIO.readString(message);
                if (reconnectstartgamecase2 != null)
                {
                    reconnectstartgamecase2.donereconnectstartgamecase2(nick_your, nick_other, gold1, gold2, spintype1, goisheet, isvirtual,
                            stick_type, has_goal, gowaiplayfix,
                            ischoilai, gochoilai, isplaying, stage,
                            testcaseweb, thongtinvaoroi2trenweb, money, isplayingweb, numspin,
                            shopstick, uyenxung, jewel, eightspinweb, isspeed,
                            exp, avatarlink, viplink, moneyearn, rankweb, tourId,
                            numlooseinaday, dx, dy, dz, hitx, hity, power, cuex, cuey, scorebowling1, arcs);
                }
            }
        }
        #endregion

        #region 15
        /// <summary>
        /// The boolean arrives as text and is read only when a listener exists.
        /// </summary>
        private void processMessage_response_disconnect(Message message)
        {
            if (disconnect != null)
            {
                disconnect.donedisconnect(Boolean.Parse(myIO.readString(message)));
            }
        }
        #endregion

        #region 16
        /// <summary>
        /// The reconnect listener must be registered; the boolean arrives as text.
        /// </summary>
        private void processMessage_response_reconnect(Message message)
        {
            reconnect.donereconnect(Boolean.Parse(myIO.readString(message)));
        }
        #endregion

        #region 14
        /// <summary>
        /// Each of the out-game handlers reads one boolean sent as text, and only when its listener
        /// is set; otherwise the message is left unread.
        /// </summary>
        private void processMessage_response_outgamefivecase(Message message)
        {
            if (outgame5 != null)
            {
                outgame5.doneoutgamefivecase(Boolean.Parse(myIO.readString(message)));
            }
        }
        #endregion

        #region 12
        private void processMessage_response_outgamethirdcase(Message message)
        {
            if (outgame3 != null)
            {
                outgame3.doneoutgamethirdcase(Boolean.Parse(myIO.readString(message)));
            }
        }
        #endregion

        #region 13
        private void processMessage_response_outgamefourthcase(Message message)
        {
            if (outgame4 != null)
            {
                outgame4.doneoutgamefourthcase(Boolean.Parse(myIO.readString(message)));
            }
        }
        #endregion

        #region 11
        private void processMessage_response_outgamesecondcase(Message message)
        {
            if (outgame2 != null)
            {
                outgame2.doneoutgamesecondcase(Boolean.Parse(myIO.readString(message)));
            }
        }
        #endregion

        #region 10
        private void processMessage_response_outgamefirstcase(Message message)
        {
            if (outgame != null)
            {
                outgame.doneouthome(Boolean.Parse(myIO.readString(message)));
            }
        }
        #endregion

        #region 8
        /// <summary>
        /// Every field is read before the listener check, so the payload is consumed even without a
        /// listener. The shorts widen to int, and myaero and jewel are passed before typeaero and
        /// typejewel, not in wire order.
        /// </summary>
        private void processMessage_response_actioncode(Message message)
        {
            int newpos2 = myIO.readShort(message);
            int newpos3 = myIO.readShort(message);
            int xp = myIO.readShort(message);
            bool isperfect = myIO.readBoolean(message);
            bool isplus= myIO.readBoolean(message);
            int usedpos = myIO.readShort(message);
            int earpos = myIO.readShort(message);
            byte typeaero = myIO.readByte(message);
            byte typejewel = myIO.readByte(message);
            int myaero = myIO.readInt(message);
            int jewel = myIO.readInt(message);
            if (actioncode != null)
            {
                actioncode.doneaftershot(newpos2, newpos3, xp, isperfect, isplus, usedpos, earpos, myaero, jewel
                    , typeaero, typejewel);
            }
        }
        #endregion

        #region 9
        /// <summary>
        /// Stores the result code, two bytes and the turn number in static fields, then either
        /// notifies the listener or, while a command 17 is pending, raises a flag for later.
        /// </summary>
        private void processMessage_response_endtimeline(Message message)
        {
            code = myIO.readByte(message);
            tt1 = myIO.readByte(message);
            tt2 = myIO.readByte(message);
            turnnum = myIO.readInt(message);
            if (endtimeline != null)
            {
                endtimeline.doneendtimeline(code, turnnum, tt1, tt2);
            }
            else
            {
                if (isrecv17)
                {
                    isrecvforendtimeline = true;
                }
            }
        }
        #endregion

        #region 5
        private void processMessage_response_startgame(Message message)
        {
            // The packet is ignored while game data is loading or after one has already been
            // stored. If a start number is already set, the stored-once flag is cleared and the
            // packet is dropped, so only a negative startgamenum allows parsing.
            if (ShareNetWork.laydulieubandau)
            {
                return;
            }
            if (ShareNetWork.guigoitin5roi)
            {
                return;
            }
            if (ShareNetWork.startgamenum >= 0)
            {
                ShareNetWork.guigoitin5roi = false;
                return;
            }
            ShareNetWork.startgamenum = myIO.readInt(message);
            int[] newList2 = new int[16];
            double[] newarc = new double[31];
            // The string read into shoot must still be consumed so the following fields line up;
            // ShareNetWork.shoot takes the parsed boolean read after it.
            string shoot = myIO.readString(message);
            bool gotof = bool.Parse(myIO.readString(message)); 
            // Positions fill indices 1 to 15 and arcs indices 1 to 30, leaving index 0 unused in
            // both arrays.
            for (int i = 1; i < 16; i++)
            {
                newList2[i] = myIO.readInt(message);
            }
            for (int i = 1; i < 31; i++)
            {
                newarc[i] = myIO.readDouble(message);
            }
            long money = myIO.readLong(message);
            string ratio = myIO.readString(message);
            ShareNetWork.thangluon = myIO.readBoolean(message);
            if (ShareNetWork.player.table != null)
            {
                ShareNetWork.player.table.money = money;
            }
            ShareNetWork.shoot = gotof;
            ShareNetWork.newpos = newList2;
            ShareNetWork.newarc = newarc;
            ShareNetWork.ratio = ratio;
            
            // Marks the start data as stored so a repeated command 5 is dropped by the guard
            // above.
            ShareNetWork.guigoitin5roi = true;
        }
        #endregion

        #region 6
        /// <summary>
        /// The float is read only when a listener exists, then parsed through Provider when
        /// Provider.isset is true or through float.Parse otherwise.
        /// </summary>
        private void processMessage_response_guideline(Message message)
        {
            if (guideline != null)
            {
                string sfloat = myIO.readString(message);
                if (!Provider.isset)
                {
                    guideline.doneguideline(float.Parse(sfloat));
                }
                else
                {
                    guideline.doneguideline(Provider.convertfloat(sfloat));
                }
            }
        }

        /// <summary>
        /// Builds a command 97 message holding this player's user id and the given id, and sends it
        /// over UDP with 0 as the second argument.
        /// </summary>
        public void sendACKtoServer(Session session, int id)
        {
            Message msg = new Message(97);
            myIO.writeInt(ShareNetWork.player.userid, msg);
            myIO.writeInt(id, msg);
            session.sendMessageUDP(msg, 0);
        }

        #endregion

        #region 7
        private void processMessage_response_shootball(Message message)
        {
            // A new shot is ignored while the previous one is still flagged as pending.
            if (ShareNetWork.shootball)
            {
                return;
            }
            v1 = myIO.readShort(message);
            // Most shorts are scaled by 0.0001, so 12345 becomes 1.2345 and the short range limits
            // values to about plus or minus 3.2767; the angle uses 0.001, so 1500 becomes 1.5.
            hitx = v1 * 0.0001;
            v2 = myIO.readShort(message);
            hity = v2 * 0.0001;
            v3 = myIO.readShort(message);
            power = v3 * 0.0001;
            v4 = myIO.readShort(message);
            cuex = v4 * 0.0001;
            v5 = myIO.readShort(message);
            cuey = v5 * 0.0001;
            v6 = myIO.readShort(message);
            alpharecv = v6 * 0.001;
            hsb = myIO.readShort(message);
            hitnumber = myIO.readInt(message);
            turnnum = myIO.readInt(message);
            // The hole value is stored before the pending-shot flag is raised, so code that sees
            // the flag also sees the hole.
            ShareNetWork.holewillbecall = (int) hsb;
            ShareNetWork.shootball = true;
        }
        #endregion

        #region 4
        /// <summary>
        /// Two doubles are read, x first and y second, and only when a listener is registered.
        /// </summary>
        private void processMessage_reponse_moveball(Message message)
        {
            if (moveball != null)
            {
                moveball.doneMoveBall(new Point2D(myIO.readDouble(message), myIO.readDouble(message)));
            }
        }
        #endregion

        #region 3
        /// <summary>
        /// Only a notice string is read and passed to the failure callback; the listener must be
        /// registered.
        /// </summary>
        private void processMessage_reponse_register(Message message)
        {
            string notice = myIO.readString(message);
            register.exceptionRegister(notice);
        }
        #endregion

        #region 23
        private void processMessage_reponse_hitpoint(Message message)
        {
            float xlimit = 0;
            float ylimit = 0;
            // When Provider.isset is true, both limits are converted through Provider; otherwise
            // float.Parse is used. Both are read even without a listener.
            if (!Provider.isset)
            {
                xlimit = float.Parse(myIO.readString(message));
                ylimit = float.Parse(myIO.readString(message));
            }
            else
            {
                xlimit = Provider.convertfloat(myIO.readString(message));
                ylimit = Provider.convertfloat(myIO.readString(message));
            }
            if (hitpoint != null)
            {
                hitpoint.donehitpoint(xlimit, ylimit);
            }
        }
        #endregion

        #region 2
        /// <summary>
        /// A count of 0 carries an error notice and -1 means done with no table change. Any
        /// positive count replaces the table with a fresh Table before the listener is told; no
        /// player data is read.
        /// </summary>
        private void processMessage_reponse_playnow(Message message)
        {
            int numberplayer = myIO.readInt(message);
            if (numberplayer == 0)
            {
                string notice = myIO.readString(message);
                playnow.exceptionplaynoew(notice);
            }
            else if (numberplayer == -1)
            {
                playnow.doneplaynow();
            }
            else
            {
                if (ShareNetWork.player.table != null)
                {
                    ShareNetWork.player.table = null;
                }
                ShareNetWork.player.table = new Table();
                for (int i = 0; i < numberplayer; i++)
                {
                }
                playnow.doneplaynow();
            }
        }
        #endregion

        #region 0
        /// <summary>
        /// No action is taken.
        /// </summary>
        private void processMessage_reponse_PingServer(Message message)
        {
        }
        #endregion

        #region interface
        /// <summary>
        /// Each set method replaces the stored listener; passing null makes handlers with a null
        /// check fall back to ShareNetWork fields or skip the message.
        /// </summary>
        public void setPlaynowListener(playnowListener playnow)
        {
            this.playnow = playnow;
        }
        public void setCallholeListener(callholeListener callhole)
        {
            this.callhole = callhole;
        }
        public void setJoinTableListener(jointableListener jointable)
        {
            this.jointable = jointable;
        }
        public void setMoveBallListener(moveballListner move)
        {
            moveball = move;
        }
        public void setStartGameListener(startgameListener sg)
        {
            startgame = sg;
        }
        public void setGuideLineListener(guidelineListener gl)
        {
            guideline = gl;
        }
        public void setActionCodeListener(actioncodeListener ac)
        {
            actioncode = ac;
        }
        public void setShootBallListener(shootballListener sb)
        {
            shootball = sb;
        }
        public void setEndTimeLineListener(endtimelineListener etl)
        {
            endtimeline = etl;
        }
        public void setOutHomeListener(outhomeListener og)
        {
            outgame = og;
        }
        public void setOutGameSecondCaseListener(outgamesecondcaseListener og)
        {
            outgame2 = og;
        }
        public void setOutGameThirdCaseListener(outgamethirdcaseListener og)
        {
            outgame3 = og;
        }
        public void setOutGameFourthCaseListener(outgamefourthcaseListener og)
        {
            outgame4 = og;
        }
        public void setOutGameFiveCaseListener(outgamefivecaseListener og)
        {
            outgame5 = og;
        }
        public void setDisConnectListener(disconnectListener dcnl)
        {
            disconnect = dcnl;
        }
        public void setReConnectListener(reconnectListener rcnl)
        {
            reconnect = rcnl;
        }
        public void setReConnectStartGameListener(reconnectstartgameListener rcnlsg)
        {
            reconnectstartgame = rcnlsg;
        }
        public void setReConnectStartGameCase4Listener(reconnectstartgamecase4Listener rcnlsg)
        {
            reconnectstartgamecase4 = rcnlsg;
        }
        public void setReConnectStartGameCase2Listener(reconnectstartgamecase2Listener rcnlsg)
        {
            reconnectstartgamecase2 = rcnlsg;
        }
        public void setEndgameListener(endgameListener rcnlsg)
        {
            endgamereq = rcnlsg;
        }
        public void setLoginListener(loginListener login)
        {
            this.login = login;
        }
        public void setFindPlayerListener(findplayerListener findplayer)
        {
            this.findplayer = findplayer;
        }
        public void setLogoutListner(logoutListener logout)
        {
            this.logout = logout;
        }
        public void setXinthuaListener(xinthuaListener xinthua)
        {
            this.xinthua = xinthua;
        }
        public void setDisVaoLaiListener(disvaolaiListner dis)
        {
            disvaolai = dis;
        }
        public void setChoilaiListener(choilaiListener choilai)
        {
            this.choilai = choilai;
        }
        public void setNoreplayListener(noreplayListener no)
        {
            noreplay = no;
        }
        public void setHuyTimKiemListener(huytimkiemdoithuListener huy)
        {
            huytimkiem = huy;
        }
        public void setChatListener(chatListener chat)
        {
            chatintable = chat;
        }
        public void setSoNguoiOnline(songuoionlineListener num)
        {
            songuoionline = num;
        }
        public void setDoiMatKhauListener(doimatkhauListener doimk)
        {
            doimatkhau = doimk;
        }
        public void setNaptheListner(naptheListener nap)
        {
            napthe = nap;
        }
        public void setHitpointListener(hitpointListener hp)
        {
            hitpoint = hp;
        }
        public void setThongBaoThuongListener(thongbaothuongListener thuong)
        {
            thongbaothuong = thuong;
        }
        public void setRankDayListener(rankdayListener day)
        {
            rankday = day;
        }
        public void setRankWeekListener(rankweekListener week)
        {
            rankweek = week;
        }
        public void setRankMonthListener(rankmonthListener month)
        {
            rankmonth = month;
        }
        public void setNhanThuongListener(nhanthuongListener nhanthuong)
        {
            this.nhanthuong = nhanthuong;
        }
        public void setBuyStickListener(buystickListener buy)
        {
            buystick = buy;
        }
        public void setBuySpinListener(buyspinListener buy)
        {
            buyspin = buy;
        }
        public void setBonusSpinListener(bonusnumspinListener bonus)
        {
            bonusspin = bonus;
        }
        public void setBrimeZaEndCodeListener(brimezaendcodeListener brimezaendcode)
        {
            this.brimezaendcode = brimezaendcode;
        }
        public void setRegisterListener(registerListener reg)
        {
            register = reg;
        }
        public void setBonusTimeListener(bonustimeListener bonus)
        {
            bonustime = bonus;
        }
        public void setGetProfileGamePlayListener(profilegameplayListener profile)
        {
            profilegameplay = profile;
        }
        public void setBuyStickGamePlayListener(buystickgameplayListener buy)
        {
            buystickgameplay = buy;
        }
        public void setLevelUpListener(levelupListener levelup)
        {
            this.levelup = levelup;
        }
        public void setUpdateVersionListener(updateversionListener update)
        {
            updateversion = update;
        }
        public void moidauListener(moidauListener moi)
        {
            moidau = moi;
        }
        public void setgoitin74Listener(goitin74Listener obj)
        {
            xulygoi74 = obj;
        }
        public void setgoitin126Listener(xuly6timelineListener obj)
        {
            xuly6timeline = obj;
        }
        public void setChoiLaiVirtualListener(choilaivirtualListener choilaivt)
        {
            choilaivirtual = choilaivt;
        }
        public void setMoiDauTatTayListener(moidautattayListener md)
        {
            moidautattay = md;
        }
        public void setRankPoinListener(checkpoinrankListener md)
        {
            rankcheckpoin = md;
        }
        public void setAckListener(ackListener a)
        {
            ack = a;
        }
        /// <summary>
        /// While this listener is null, the tournament handler stores wait counts and a complete
        /// bracket in ShareNetWork instead.
        /// </summary>
        public void setFindTour(findtour8bongListener find)
        {
            findtour = find;
        }
        public void setViewTour(viewtourListner view)
        {
            viewtour = view;
        }
        public void setmoidautourListner(moidautourListener moi)
        {
            moidautour = moi;
        }
        #endregion
    }
}
