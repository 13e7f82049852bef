using UnityPluginForWindowsPhone;
using UnityEngine;

/// <summary>
/// The online table's match clock, each side's seconds shown as m:ss; only runs in tournaments
/// (tourId &gt;= 0). EightBallTimeLine starts the side on turn (starttotaltime1/2) and stops it
/// (canceltime); the server's tt1/tt2 set both sides. At zero the clock stops and endgame holds the
/// timeline; the server ends the match.
/// </summary>
public class TotalTimer : MonoBehaviour {
    public GameObject totaltimeobj1;
    public GameObject totaltimeobj2;
    public const float BEGIN_TIME = 1;
    public static int totaltime1;
    public static int totaltime2;
    public static bool starttotaltime1 = false;
    public static bool starttotaltime2 = false;
    public static bool canceltime = false;
    public static bool endgame = false;
    public static bool initflag = false;

    void OnEnable()
    {
        endgame = canceltime = starttotaltime2 = starttotaltime1 = initflag = false;
        // 1, not 0, until EightBallClientGamePlay.reStart sets 180 or the resumed clocks.
        totaltime1 = totaltime2 = 1;
    }

    void Update()
    {
        if(ShareNetWork.player.tourId<0)
            return;
        if(endgame)
            return;
        lock (EightBallTimeLine._lock)
        {
            if (!initflag)
            {
                if (!EightBallClientGamePlay.initflag || !EightBallTimeLine.initflag)
                    return;
                initflag = true;
            }
            showtime();
            if(totaltime1==0 || totaltime2==0)
            {
                endgame = true;
                canceltime = false;
                CancelInvoke();
                return;
            }
            // A start comes after the reset that cancelled the last turn's clock: it wins.
            if (starttotaltime1)
            {
                starttotaltime1 = canceltime = false;
                CancelInvoke();
                InvokeRepeating("decreasetotaltime1", BEGIN_TIME, BEGIN_TIME);
            }
            else if (starttotaltime2)
            {
                starttotaltime2 = canceltime = false;
                CancelInvoke();
                InvokeRepeating("decreasetotaltime2", BEGIN_TIME, BEGIN_TIME);
            }
            else if (canceltime)
            {
                canceltime = false;
                CancelInvoke();
            }
        }
    }
    void decreasetotaltime1()
    {
        if (totaltime1 > 0)
            totaltime1--;
    }
    void decreasetotaltime2()
    {
        if (totaltime2 > 0)
            totaltime2--;
    }
    void showtime()
    {
        totaltimeobj1.GetComponent<UILabel>().text = totaltime1 / 60 + ":" + (totaltime1 % 60).ToString("00");
        totaltimeobj2.GetComponent<UILabel>().text = totaltime2 / 60 + ":" + (totaltime2 % 60).ToString("00");
    }
};
