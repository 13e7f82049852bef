/*
 * Turns messenger callbacks for out-home, disconnect and reconnect into fields that Update reads
 * each frame; the callbacks themselves only store values and set flags. When the app is paused it
 * sends message 10 over TCP and nulls the UDP session. If EightBallTimeLine.initflag is not yet
 * set, it defers that until an Update sees the flag. Other code can call setrestart to have the
 * receive flags reset on the next Update.
 */
using UnityEngine;
using AssemblyCSharp;
using UnityPluginForWindowsPhone;
public class DisConnectManager : MonoBehaviour, UnityPluginForWindowsPhone.disconnectListener, UnityPluginForWindowsPhone.outhomeListener, reconnectListener
{
    public bool paused;
    public static bool playeroutofgame;
    public bool isrecv1;
    public bool isrecv2;
    public bool isrecv3;
    public bool isrecv4;
    public bool isrecv5;
    public static bool outhome;
    public bool isrecvdiscon;
    public bool disconnect;
    public bool isrecvrecon;
    public bool reconnect;
    public static bool disconnectcase;
    public static bool requestconnectcase4;
    public static bool disconnectstate;
    public static int firstmove_preserve;
    public static string ml;
    public static string sl;
    public static string mlevel;
    public static string slevel;
    public static string tiencuoc;
    public static bool isshootable;
    public static bool isnewshot;
    public static bool penalty;
    public static bool penaltyadv;
    public static bool selectballforfirstplayer;
    public static bool selectballforsecondplayer;
    public static bool endgameplayer1;
    public static bool endgameplayer2;
    public static bool isselectball;
    public static bool localnewballinhole;
    public static bool localball0inhole;
    public static bool localball8inhole;
    public static bool localsmallballinwall;
    public static bool localbigballinwall;
    public static int hostplayer;
    public static int firstmove;
    public static int firstmoveadv;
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
    public static bool isrestart;
    public static GameObject busylogo;
    private bool delayouthome = false;
    /// <summary>
    /// reStart runs before the listeners are registered, so flags are already cleared when the
    /// first callback arrives.
    /// </summary>
    void OnEnable()
    {
        busylogo = GameObject.Find("/Total/PelroDexObjectsForPlay/BusyLogo");
        busylogo.SetActive(false);
        delayouthome = false;
        reStart();
        ShareNetWork.session.itsMessenger.setOutHomeListener(this);
        ShareNetWork.session.itsMessenger.setDisConnectListener(this);
        ShareNetWork.session.itsMessenger.setReConnectListener(this);
    }

    /// <summary>
    /// Only marks the request; the reset itself happens at the start of the next Update.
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
        // -1 means no first move is being preserved.
        firstmove_preserve = -1;
        isrestart = false;
    }

    void Update()
    {
        if (isrestart) reStart();
        // Deferred pause handling: it runs on the first Update after the timeline's initflag is
        // set, then returns for that frame.
        if(delayouthome && EightBallTimeLine.initflag) {
            delayouthome = false;
            synOutHome(true);
            Messenger.isrecv17 = false;
            myDebug.mDebug(1, "\n---Timeout, reconnect do ra home\n");
            ShareNetWork.session.setnullUDP();
            return;
        }
        // The value doneouthome stores in outhome lasts only until the next Update, which clears
        // it.
        if (isrecv1 == true)
        {
            isrecv1 = false;
            outhome = false;
        }
        // A disconnect report is turned into the static disconnectcase, which other classes can
        // read.
        if(isrecvdiscon == true)
        {
            isrecvdiscon = false;
            disconnectcase = true;
        }
    }

    void OnApplicationPause(bool pauseStatus)
    {
        paused = pauseStatus;
        if (paused)
        {
            if(EightBallTimeLine.initflag) {
                synOutHome(true);
                Messenger.isrecv17 = false;
                myDebug.mDebug(1, "\n---Timeout, reconnect do ra home\n");
                ShareNetWork.session.setnullUDP();
            }else {
                delayouthome = true;
            }
        }
    }

    /// <summary>
    /// Message id 10 carries the bool as text, "True" or "False" from C#'s bool formatting, and is
    /// sent over TCP.
    /// </summary>
    public static void synOutHome(bool og)
    {
        Message msg = new Message(10);
        myIO.writeString(""+og, msg);
        ShareNetWork.session.sendMessageTCP(msg);
    }

    /// <summary>
    /// Listener callback: it stores the value and sets isrecv1, and Update acts on it.
    /// </summary>
    public virtual void doneouthome(bool og)
    {
        outhome = og;
        isrecv1 = true;
    }

    public virtual void donedisconnect(bool dcn)
    {
        disconnect = dcn;
        isrecvdiscon = true;
    }

    public virtual void donereconnect(bool drn)
    {
        reconnect = drn;
        isrecvrecon = true;
    }
}
