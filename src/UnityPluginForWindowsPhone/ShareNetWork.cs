/*
 * Holds the client's global state in static fields and turns raw TCP and UDP bytes into queued
 * messages. Unparsed bytes sit in vByteMessage or vByteMessageUDP. protcpmes and proudpmes each
 * take off one header field or one payload per call, under their own lock, and append finished
 * Message objects to messagequeue. treatmessage then removes one entry per call and hands it to
 * the session's messenger, acknowledging entries with a non-negative id, which only UDP frames get
 * here. resetpck clears the queues, the session dictionaries and both parsers, connectServer
 * builds a Session when one is needed, and small helpers map tournament indexes, experience and
 * achievement points to amounts, levels and titles.
 */
using UnityEngine;
using System.Runtime.InteropServices; //su dung DLL
using System.Collections.Generic;
using System;

namespace UnityPluginForWindowsPhone {
    public class ShareNetWork {
        /// <summary>
        /// Returns both receive parsers to their starting state: numsize and numsizeUDP go back to
        /// 1 and the stage counters to 0, so the next byte read is a frame's first header byte, and
        /// nulling the byte buffers drops any half-received frame. Clearing session.lbytone also
        /// forgets every UDP ack id seen so far, so a later frame that repeats an old id is queued
        /// again. The quicklz flags and ack-id arrays are left as they are, because each frame
        /// overwrites them before they are used.
        /// </summary>
        public static void resetpck()
        {

            if(mainqueue != null)
            {
                mainqueue.Clear();
            }
            if (secondqueue != null)
            {
                secondqueue.Clear();
            }
            if (messagequeue != null)
            {
                messagequeue.Clear();
            }
            expectid = -1;
            nhan105 = gui105 = 0;
            // Each session collection is cleared only when both session and that collection exist,
            // so this can run before any connection has been made.
            if(session != null && session.lack != null)
            {
                session.lack.Clear();
            }
            if (session != null && session.lbytone != null)
            {
                session.lbytone.Clear();
            }
            if (session != null && session.lid != null)
            {
                session.lid.Clear();
            }
            vByteMessageUDP = null;
            vByteMessage = null;
            numsize = numsizeUDP = 1;
            countReceived = countReceivedUDP = 0;
            int k = 0;
            b1UDP = (byte)k;
            b1 = (byte)k;
            lendata = new byte[4];
            data = null;
            lendataUDP = new byte[4];
            dataUDP = null;

        }
        /// <summary>
        /// Maps a tournament index to its amount: 0 to 6 give 2000, 10000, 20000, 40000, 60000,
        /// 100000 and 500000. Any other value, negative ones included, falls through to 1000000;
        /// for example moneytour(7) and moneytour(-1) both return 1000000.
        /// </summary>
        public static long moneytour(int i)
        {
           if(i == 0)
            {
              return  2000;
            }
            else
           if (i == 1)
            {
                return 10000;
            }
            else
           if (i == 2)
            {
                return 20000;
            }
            else
            if (i == 3)
            {
                return 40000;
            }
            else
             if (i == 4)
            {
                return 60000;
            }
            else
             if (i == 5)
            {
                return 100000;
            }
            else
             if (i == 6)
            {
                return 500000;
            }
            else return 1000000;
        }
        public static bool isdoccongxong;
        public static bool isshowdialognotification =false;
        public static int vuachoidon = 0;
        public static string iscontentdialognotification;
        public static string linkdialognotification;
        public static int iCallShop;
        public static int holewillbecall;
        public static bool shootball;
        public static int steptournament = 0;
        public static int stagetournament = 0;
        public static System.DateTime last_time_revdata_tour;

        // Time pass
        public static float timevaogameplay;

        // Tournament wait number
        public static int sizewaittour;

        public static int sizeplayerwait;
        public static bool isdonefind;
        public static bool isnextmatch;
        public static bool gameovertour;
        public static bool dangdautranfinaltour;
        public static int istepnextmatch;
        public static bool drawtournament;
        public static bool vaoscenetournament;
        public static bool thangluon;
        public static bool laydulieubandau;
        // NetWork
        public static readonly object _lockertcp = new object();
        public static readonly object _lockerudp = new object();

        /// <summary>
        /// TCP bytes not yet consumed by protcpmes. Each stage cuts its field off the front by
        /// copying the rest into a new array, and null means nothing is pending.
        /// </summary>
        public static byte[] vByteMessage;
        /// <summary>
        /// UDP counterpart of vByteMessage, consumed by proudpmes under _lockerrevicemessageudp.
        /// </summary>
        public static byte[] vByteMessageUDP;
        public static float last_udpdisconnect;
        /// <summary>
        /// Payload of the TCP frame parsed most recently, as received and before any decompression;
        /// dataUDP plays the same part for UDP.
        /// </summary>
        public static byte[] data;
        public static byte[] dataUDP;
        public static bool send110;
        public static bool send115;
        public static bool send112;
        public static bool send111;
        public static bool send113;
        public static bool isshowinvitefriend;
        public static bool isinvitecommit;
        public static string datainvitefriend;
        public static bool isConnect;
        public static bool disconnect = false;
        public static bool isdangogameovertattay;
        public static bool isLogin = false;

        // IOS
        public static string nickchoilai;
        public static string oldkhuyenmai;
        public static string oldthongtin;
        /// <summary>
        /// Shared connection object: connectServer replaces it, treatmessage uses its messenger,
        /// and proudpmes records UDP ack ids in its lbytone dictionary.
        /// </summary>
        public static Session session;
        public static Player player;
        public static bool shoot;
        public static bool hasshoted;
        public static bool virtualuser;
        public static int[] newpos;
        public static int[] reconnewpos;
        public static double[] newarc;
        public static double[] reconnewarc;
        public static string sml;
        public static string ssl;
        public static string ml;
        public static string sl;
        public static string tc;
        public static bool sishootable;
        public static bool sisnewshot;
        public static bool spenalty;
        public static bool spenaltyadv;
        public static bool sselectballforfirstplayer;
        public static bool sselectballforsecondplayer;
        public static bool sendgameplayer1;
        public static bool sendgameplayer2;
        public static bool sisselectball;
        public static bool localnewballinhole;
        public static bool localball0inhole;
        public static bool localball8inhole;
        public static bool localsmallballinwall;
        public static bool localbigballinwall;
        public static int isaftershot;
        public static int hostplayerin;
        public static int sfirstmove;
        public static int sfirstmoveadv;
        public static int snbih;
        public static int slocalballfirsttouch;
        public static int localnumberballinwall;
        public static bool localselectholehasball;
        public static bool localselectholehasbigball;
        public static bool localselectholehassmallball;
        public static float sxtimeline;
        public static double dx;
        public static double dy;
        public static double dz;
        public static double hitx;
        public static double hity;
        public static double power;
        public static double cuex;
        public static double cuey;
        public static double[] sposx;
        public static double[] sposy;
        public static int[] singame;
        public static int[] slocalbih;
        public static bool[] ssmallball;
        public static bool[] sbigball;
        public static Player tempplayer1;
        public static Player tempplayer2;
        public static Table temptable;
        public static bool isselectholerecv;
        public static bool islencaproikia;
        public static bool iskhonglencapdau;
        public static int hasselectholerecv;
        public static bool ischoilairoi;
        public static bool isstartgame;
        public static List<ThanhTich> arrthanhtich;
        public static List<OStick> arrStick;
        public static string nick81;
        public static string shopstick81;
        public static string mess81;
        public static int idstick81;
        public static long money81;
        public static bool isbuystickexception;
        public static bool isdonebuystickmoney;
        public static bool isdoneusingstick;
        public static bool isdonebuystickjewel;

        // Virtual ratio
        public static int virratio1;

        public static int virratio2;

        // AI
        public static int turnnum;

        public static int hitnum;
        public static bool virfirstturn;
        public static float recalcultime;

        /// <summary>
        /// Set to -1 by both init and resetpck; nhan105 and gui105 below are zeroed at the same
        /// points.
        /// </summary>
        public static int expectid;
        public static int nhan105;
        public static int gui105;
        public static bool donboudpxong;

        public static bool isshowadsinterinbox = true;

        // Set phan chech dau cua channel

        public static string channel = channelCode.channel;

        // Hien thi thong bao bao tri

        public static int baotri = 0;
        public static int timebaotri = 0;
        public static string messbaotri = string.Empty;

        // Xet doi lai ti le tren ti le tren man hinh chon ros

        public static int numrate = 0;

        // Kiem tra broadcast

        public static string billlonggooglegold = string.Empty;
        public static string billinggooglejewel = string.Empty;
        public static int iApps = 0;
        public static int iGameOver = 0;
        public static int iSettingLogin = 0;

        public static bool disconnectudp = true;

        // Rank
        public static bool iscallrank = false;
        public static bool isvuacongtieninvite = false;
        public static bool ishoanthanhmoiban = false;

        public static bool isBackLogin = false;
        public static int totaltime1;
        public static int totaltime2;
        public static int startgamenum;
        public static bool isreconnecttimeout = false;
        public static bool isplaywithvirtual = false;
        public static bool guigoitin5roi = false;
        public static bool matchinvite = false;
        public static bool ischoilai = false;

        public static bool isdonefindplayer = false;
        public static bool isdonefindplayervirtual = false;

        // Spin
        public static int bonusspin = 0;

        public static bool huytimkiemtour = false;
        public static bool roitour = false;

        public static bool isshowdialogpublic = false;

        public static int numplayofflinenotlogin = 0;

        public static long moneyusingplayoffline = 0;

        public static bool isloadcompleteluatchoi = false;

        public static bool isMusic = true;

        public static bool goi87id0type4 = false;
        public static int goi87id0type4tableid;
        public static int goi87id0type4tourId;
        public static int goi87id0type4idtournamentpref;

        // Moi account FB
        public static bool iscothemoidau = false;

        public static string ratio = "0:0";

        // message queue
        public static List<Message> mainqueue = new List<Message>();
        public static List<Message> secondqueue = new List<Message>();
        /// <summary>
        /// FIFO of parsed messages, shared by both parsers and treatmessage. The parsers and
        /// treatmessage lock the list itself, an object separate from the two parser locks below.
        /// </summary>
        public static List<MessageObj> messagequeue = new List<MessageObj>();

        /// <summary>
        /// Guards the TCP reassembly fields (vByteMessage, numsize, countReceived and the header
        /// arrays) inside protcpmes. The UDP parser uses the separate lock below, so the two
        /// streams can be parsed at the same time.
        /// </summary>
        public static readonly object _lockerrevicemessage = new object();
        public static readonly object _lockerrevicemessageudp = new object();

        /// <summary>
        /// Number of bytes the current stage needs before it can run: 1 for each of the two
        /// single-byte header fields, 4 for the ack id and for the length, then the payload length
        /// itself.
        /// </summary>
        public static int numsize = 1;
        public static int numsizeUDP = 1;

        /// <summary>
        /// Stage of the frame being parsed: 0 is the first header byte, 1 the compression flag, 2
        /// the ack id, 3 the length, and any higher value the payload. After the payload it returns
        /// to 0.
        /// </summary>
        public static int countReceived = 0;
        public static int countReceivedUDP = 0;

        /// <summary>
        /// First header byte of the frame in progress, passed as the first argument when its
        /// Message is built.
        /// </summary>
        public static byte b1 = 0;
        public static byte b1UDP = 0;

        // quicklz compress
        public static byte quicklztcp = 0;

        /// <summary>
        /// Compression flags of the current TCP and UDP frames. Only the value 1 sends the payload
        /// through QuickLZ.decompress; any other value keeps it as received.
        /// </summary>
        public static byte quicklzudp = 0;

        /// <summary>
        /// Big-endian 4-byte length fields read at stage 3 and decoded with myIO.bytes2Int; a
        /// negative value drops the whole buffer.
        /// </summary>
        public static byte[] lendata = new byte[4];
        public static byte[] lendataUDP = new byte[4];

        // ackid
        public static byte[] lenackTCP = new byte[4];

        /// <summary>
        /// Big-endian 4-byte ack id fields read at stage 2. For UDP a non-negative id is both the
        /// duplicate key and the id acknowledged after processing; the TCP value is passed to the
        /// Message constructor but never acknowledged here.
        /// </summary>
        public static byte[] lenackUDP = new byte[4];

        // Port
        public static int port = 2222;
        // The server's address, the address that answers its port and the feedback page; a setting may
        // point them elsewhere.
        public static string serverhost = "203.0.113.29";
        public static string porturl = "http://203.0.113.10:8888/CollectionServices/readFile.jsp";
        public static string feedbackurl = "http://feedback.example:8086/CollectionServices/CoThuPro";
        /// <summary>
        /// Read by IsConnected and starts out true.
        /// </summary>
        public static bool statusnetwork = true;

        public static long addxp;

        /// <summary>
        /// Counts up levels until the threshold reaches xp. The bound for level n is (5n + n(n+1)/2
        /// - 1) * 200, which gives 1000 at n = 1 and 2400, 4000 and 5800 at n = 2, 3 and 4. A level
        /// is reached once xp passes the previous bound, so xp = 1000 stays at level 1, 1001 to
        /// 2400 is level 2, and 2401 is level 3. Zero or negative xp returns 1.
        /// </summary>
        public static int getLevel(long xp)
        {
            int num = 1;
            long num2 = 1000;
            while (xp > num2)
            {
                num++;
                num2 = (num * 5 + num * (num + 1) / 2 - 1) * 200;
            }

            return num;
        }

        /// <summary>
        /// Picks a title by half-open bands, lower bound included and upper bound excluded, so 1499
        /// is Training and 1500 is Beginner. Anything below 300, negatives included, stays Newbie,
        /// and 105000 or more falls in the last band.
        /// </summary>
        public static string getAchievement(long achi)
        {
            string result = "Newbie";
            if (achi >= 300 && achi < 1500)
            {
                result = "Training";
            }
            else if (achi >= 1500 && achi < 3500)
            {
                result = "Beginner";
            }
            else if (achi >= 3500 && achi < 6000)
            {
                result = "Staff";
            }
            else if (achi >= 6000 && achi < 9000)
            {
                result = "Professional";
            }
            else if (achi >= 9000 && achi < 12000)
            {
                result = "Expert";
            }
            else if (achi >= 12000 && achi < 15000)
            {
                result = "Warrior";
            }
            else if (achi >= 15000 && achi < 18000)
            {
                result = "Master";
            }
            else if (achi >= 18000 && achi < 21000)
            {
                result = "Super Master";
            }
            else if (achi >= 21000 && achi < 24000)
            {
                result = "Grand Master";
            }
            else if (achi >= 24000 && achi < 30000)
            {
                result = "Champion";
            }
            else if (achi >= 30000 && achi < 45000)
            {
                result = "Hero";
            }
            else if (achi >= 45000 && achi < 75000)
            {
                result = "King";
            }
            else if (achi >= 75000 && achi < 105000)
            {
                result = "Titan";
            }
            else if (achi >= 105000)
            {
                result = "Pool God";
            }
            return result;
        }

        // merge array
        public static byte[] addAll(byte[] array1, byte[] array2)
        {
            // Returns array2 itself, not a copy, when array1 is null. Otherwise it builds a new
            // array holding array1's bytes followed by array2's, which reads array2.Length, so
            // array2 must be non-null in that case.
            if (array1 == null)
                return array2;
            byte[] joinedArray = new byte[array1.Length + array2.Length];
            Array.Copy(array1, 0, joinedArray, 0, array1.Length);
            Array.Copy(array2, 0, joinedArray, array1.Length, array2.Length);
            return joinedArray;
        }

        // merge array
        public static byte[] addAllUDP(byte[] array1, byte[] array2)
        {
            // Same behaviour as addAll, including returning array2 itself when array1 is null.
            if (array1 == null)
                return array2;
            byte[] joinedArray = new byte[array1.Length + array2.Length];
            Array.Copy(array1, 0, joinedArray, 0, array1.Length);
            Array.Copy(array2, 0, joinedArray, array1.Length, array2.Length);
            return joinedArray;
        }

        // Connect TCP + UDP
        public static bool connectServer()
        {
            // init runs on every call, so the shot and ack counters reset even when the existing
            // session is kept and true is returned at once. A new Session is built only when none
            // exists or disconnect is true. TCP connects before UDP, and session already refers to
            // the new object if either connect throws.
            init();

            if (session == null || disconnect)
            {
                try
                {
                    session = new Session(serverhost, (int)port);
                    session.ConnectTCP(false);
                    session.ConnectUDP();
                    return true;
                }
                catch (Exception)
                {
                    // Marking disconnect makes the next call try again with another new Session.
                    disconnect = true;
                    return false;
                }

            }
            return true;
        }

        // Initialize some variables
        public static void init()
        {
            // Resets per-connection counters and sets both isaftershot and expectid to -1. Unlike
            // resetpck, it touches neither the queues nor the parsers.
            nhan105 = gui105 =turnnum = hitnum = 0;
            hasshoted = true;
            ssl = null;
            isaftershot = expectid = -1;
        }

        public static bool IsConnected()
        {
            // Asks the current Android activity, through Unity's Java bridge, to run
            // getStatusNetWork and ignores what that call returns. The result is whatever
            // statusnetwork holds once the call is done.
            AndroidJavaClass unityLocalClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = unityLocalClass.GetStatic<AndroidJavaObject>("currentActivity");
            currentActivity.Call("getStatusNetWork");
            return ShareNetWork.statusnetwork;
        }

        // Main queue update

        public static void proudpmes()
        {
            // Byte
            lock (_lockerrevicemessageudp)
            {
                // Each call moves the UDP parser on by at most one stage and returns if fewer than
                // numsizeUDP bytes are waiting. A frame with a 3-byte payload needs five calls:
                // the first header byte, the compression flag, the 4-byte ack id, the 4-byte
                // length (which sets numsizeUDP to 3) and the payload, so the caller must keep
                // calling while bytes remain.
                if (vByteMessageUDP == null) { return; }
                if (vByteMessageUDP.Length >= numsizeUDP)
                {
                    try
                    {
                        if (countReceivedUDP == 0)
                        {
                            b1UDP = vByteMessageUDP[0];
                            // At stage 0 numsizeUDP is 1, so copying from that offset removes
                            // exactly the header byte.
                            byte[] uctemp = new byte[vByteMessageUDP.Length - numsizeUDP];
                            Buffer.BlockCopy(vByteMessageUDP, numsizeUDP, uctemp, 0, vByteMessageUDP.Length - numsizeUDP);
                            vByteMessageUDP = uctemp;
                            numsizeUDP = 1;
                            countReceivedUDP++;
                        }
                        else if (countReceivedUDP == 1)
                        {
                            quicklzudp = vByteMessageUDP[0];
                            byte[] uctemp = new byte[vByteMessageUDP.Length - numsizeUDP];
                            Buffer.BlockCopy(vByteMessageUDP, numsizeUDP, uctemp, 0, vByteMessageUDP.Length - numsizeUDP);
                            vByteMessageUDP = uctemp;
                            // The next two fields, the ack id and the length, are four bytes each.
                            numsizeUDP = 4;
                            countReceivedUDP++;
                        }
                        else if (countReceivedUDP == 2)
                        {
                            Buffer.BlockCopy(vByteMessageUDP, 0, lenackUDP, 0, numsizeUDP);
                            byte[] uctemp = new byte[vByteMessageUDP.Length - numsizeUDP];
                            Buffer.BlockCopy(vByteMessageUDP, numsizeUDP, uctemp, 0, vByteMessageUDP.Length - numsizeUDP);
                            vByteMessageUDP = uctemp;
                            numsizeUDP = 4;
                            countReceivedUDP++;
                        }
                        else if (countReceivedUDP == 3)
                        {
                            Buffer.BlockCopy(vByteMessageUDP, 0, lendataUDP, 0, numsizeUDP);
                            // A negative length throws away every buffered byte, not just this
                            // frame, and restarts at stage 0.
                            if (myIO.bytes2Int(lendataUDP) < 0)
                            {
                                vByteMessageUDP = null;
                                numsizeUDP = 1;
                                countReceivedUDP = 0;
                                return;
                            }
                            byte[] uctemp = new byte[vByteMessageUDP.Length - numsizeUDP];
                            Buffer.BlockCopy(vByteMessageUDP, numsizeUDP, uctemp, 0, vByteMessageUDP.Length - numsizeUDP);
                            vByteMessageUDP = uctemp;
                            // The payload size becomes the requirement for the next stage. With a
                            // length of 0, the next call completes the frame at once with an empty
                            // payload.
                            numsizeUDP = myIO.bytes2Int(lendataUDP);
                            countReceivedUDP++;
                        }
                        else
                        {
                            // Copies the payload out, keeps any bytes after it for the next frame,
                            // and resets to stage 0 before decoding.
                            int lenudp = myIO.bytes2Int(lendataUDP);
                            dataUDP = new byte[lenudp];
                            Buffer.BlockCopy(vByteMessageUDP, 0, dataUDP, 0, lenudp);
                            byte[] uctemp = new byte[vByteMessageUDP.Length - lenudp];
                            Buffer.BlockCopy(vByteMessageUDP, lenudp, uctemp, 0, vByteMessageUDP.Length - lenudp);
                            vByteMessageUDP = uctemp;
                            numsizeUDP = 1;
                            countReceivedUDP = 0;
                            if (dataUDP != null) {
                                int ackid = myIO.bytes2Int(lenackUDP);
                                // Duplicate suppression: a non-negative ack id already in
                                // session.lbytone is logged and dropped, for example a second
                                // frame with id 42 after 42 was queued. Negative ids skip the
                                // check, are always queued and are never recorded.
                                if (ackid < 0 || !session.lbytone.ContainsKey(ackid)) {
                                    byte[] udata = (quicklzudp == 1) ? QuickLZ.decompress(dataUDP) : dataUDP;
                                    Message uMessage = new Message(b1UDP, udata, ackid);
                                    uMessage.isudp = true;
                                    if (ackid >= 0)
                                    {
                                        // The id is recorded when the frame is queued, so a repeat
                                        // is dropped even if it arrives before treatmessage has
                                        // acknowledged the first copy.
                                        session.lbytone.Add(ackid, ackid);
                                        MessageObj uFullmessage = new MessageObj(uMessage, ackid);
                                        // Locks the list itself, the same lock treatmessage holds
                                        // while it processes.
                                        lock (messagequeue)
                                        {
                                            messagequeue.Add(uFullmessage);
                                        }
                                    }
                                    else
                                    {
                                        MessageObj uFullmessage = new MessageObj(uMessage, ackid);
                                        lock (messagequeue)
                                        {
                                            messagequeue.Add(uFullmessage);
                                        }
                                    }
                                } else
                                {
                                    myDebug.mDebug(1,"######################################################## id = "
                                        +ackid+" contrai = "+ session.lbytone.ContainsKey(ackid));
                                }
                            }
                            else {

                                myDebug.mDebug(1, "lllllll");
                            }
                        }
                    }
                    catch (System.Exception)
                    {
                        // Any parse failure, such as too few bytes or bad compressed data,
                        // discards the UDP reassembly state and restarts at the type byte.
                        vByteMessageUDP = null;
                        dataUDP = null;
                        numsizeUDP = 1;
                        countReceivedUDP = 0;
                    }
                }
            }
        }

        // Main queue update

        public static void treatmessage()
        {
            // Takes the oldest entry, one per call, and processes it while still holding the
            // messagequeue lock. Both parsers therefore wait to enqueue until processMessage and
            // any ACK are done. An ACK goes out only after processing, and only for entries with a
            // non-negative id, which in this code come from UDP frames alone.
            lock (messagequeue)
            {
                if (messagequeue.Count > 0)
                {
                    MessageObj tempmessage = messagequeue[0];
                    messagequeue.RemoveAt(0);
                    if (tempmessage.id >= 0)
                    {
                        session.itsMessenger.processMessage(tempmessage.message);
                        session.itsMessenger.sendACKtoServer(session, tempmessage.id);
                    }
                    else
                    {
                        session.itsMessenger.processMessage(tempmessage.message);
                    }
                }
            }
        }

        // Byte
        public static void protcpmes()
        {
            // Uses the same staged framing as proudpmes on vByteMessage, under its own lock, one
            // stage per call: first header byte, compression flag, 4-byte ack id, 4-byte length,
            // then the payload.
            lock (_lockerrevicemessage)
            {
                if (vByteMessage == null) { return; }
                if (vByteMessage.Length >= numsize)
                {
                    try
                    {
                        if (countReceived == 0)
                        {
                            b1 = vByteMessage[0];
                            byte[] uctemp = new byte[vByteMessage.Length - numsize];
                            Buffer.BlockCopy(vByteMessage, numsize, uctemp, 0, vByteMessage.Length - numsize);
                            vByteMessage = uctemp;
                            numsize = 1;
                            countReceived++;
                        }
                        else if (countReceived == 1)
                        {
                            quicklztcp = vByteMessage[0];
                            byte[] uctemp = new byte[vByteMessage.Length - numsize];
                            Buffer.BlockCopy(vByteMessage, numsize, uctemp, 0, vByteMessage.Length - numsize);
                            vByteMessage = uctemp;
                            numsize = 4;
                            countReceived++;
                        }
                        else if (countReceived == 2)
                        {
                            Buffer.BlockCopy(vByteMessage, 0, lenackTCP, 0, numsize);
                            byte[] uctemp = new byte[vByteMessage.Length - numsize];
                            Buffer.BlockCopy(vByteMessage, numsize, uctemp, 0, vByteMessage.Length - numsize);
                            vByteMessage = uctemp;
                            numsize = 4;
                            countReceived++;
                        }
                        else if (countReceived == 3)
                        {
                            Buffer.BlockCopy(vByteMessage, 0, lendata, 0, numsize);
                            if (myIO.bytes2Int(lendata) < 0)
                            {
                                vByteMessage = null;
                                numsize = 1;
                                countReceived = 0;
                                return;
                            }
                            byte[] uctemp = new byte[vByteMessage.Length - numsize];
                            Buffer.BlockCopy(vByteMessage, numsize, uctemp, 0, vByteMessage.Length - numsize);
                            vByteMessage = uctemp;
                            numsize = myIO.bytes2Int(lendata);
                            countReceived++;
                        }
                        else
                        {
                            int len = myIO.bytes2Int(lendata);
                            data = new byte[len];
                            Buffer.BlockCopy(vByteMessage, 0, data, 0, len);
                            byte[] uctemp = new byte[vByteMessage.Length - len];
                            Buffer.BlockCopy(vByteMessage, len, uctemp, 0, vByteMessage.Length - len);
                            vByteMessage = uctemp;
                            // Stage and size are reset before decompression, so a failure inside
                            // QuickLZ.decompress still leaves the parser waiting for the next
                            // frame's first byte.
                            numsize = 1;
                            countReceived = 0;
                            if (data != null) {
                                byte[] udata = (quicklztcp == 1) ? QuickLZ.decompress(data) : data;
                                Message upMessage = new Message(b1, udata, myIO.bytes2Int(lenackTCP));
                                upMessage.isudp = false;
                                // There is no duplicate check here: every TCP frame is queued,
                                // always with id -1, so treatmessage never acknowledges it,
                                // whatever ack id the header carried.
                                if (upMessage.ID >= 0)
                                {
                                    MessageObj upFullmessage = new MessageObj(upMessage, -1);
                                    lock (messagequeue)
                                    {
                                        messagequeue.Add(upFullmessage);
                                    }
                                }
                                else
                                {
                                    MessageObj upFullmessage = new MessageObj(upMessage, -1);
                                    lock (messagequeue)
                                    {
                                        messagequeue.Add(upFullmessage);
                                    }
                                }
                            }
                        }
                    }
                    catch (System.Exception)
                    {
                        // Failures are only logged, and the buffer and stage fields keep the
                        // values they had when the exception was thrown.
                        myDebug.mDebug(1, "lõi tcp");
                    }
                }
            }
        }
    }

    // Message Object IOS
    public class MessageObj
    {
        /// <summary>
        /// Id acknowledged after processing; any negative value means no ACK is sent.
        /// </summary>
        public int id;
        public Message message;
        public MessageObj(Message m, int i)
        {
            id = i;
            message = m;
        }
    }
    // End Message Object IOS
}
