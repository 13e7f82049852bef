/*
 * Runs two per-player match clocks that work only in tournament play (tourId 0 or more). Each
 * counts down once per second and shows minutes:seconds in a UILabel. Other classes control it
 * through static flags: starttotaltime1 or starttotaltime2 starts a repeating one-second
 * decrement, and canceltime stops every running one. Update handles one of these per frame under
 * the timeline's lock. When a clock reaches zero, endgame is set, the timers are cancelled and
 * BuyStickOffline gets the matching outcome flag; after that, Update returns at once.
 */
using UnityPluginForWindowsPhone;
using UnityEngine;

public class OfflineBrimeZaTotalTimer : MonoBehaviour {
    public GameObject totaltimeobj1;
    public GameObject totaltimeobj2;
    /// <summary>
    /// Delay and repeat interval, in seconds, passed to InvokeRepeating.
    /// </summary>
    public const float BEGIN_TIME = 1;
    /// <summary>
    /// Remaining seconds per player; 180 is shown directly as 3:00.
    /// </summary>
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
        // Both clocks start at 1, because a 0 would make the zero check in Update end the game on
        // the first tournament frame.
        totaltime1 = totaltime2 = 1;
    }
    /// <summary>
    /// Clears the flags but keeps the times and initflag, so the labels are not drawn again.
    /// </summary>
    public static void resetstaticvar()
    {
        endgame = canceltime = starttotaltime2 = starttotaltime1 = false;
    }
    /// <summary>
    /// Draws both labels, clamping negative times to 0. For example, 125 seconds splits into 2 and
    /// 5 and shows 2:05, 130 shows 2:10 and 120 shows 2:00.
    /// </summary>
    public void inittimer()
    {
        if(ShareNetWork.player.tourId>=0)
        {
            if(totaltime1==180)
                totaltimeobj1.GetComponent<UILabel>().text = "3:00";
            else
            {
                if(totaltime1<0)
                    totaltime1=0;
                int phut1 = layphut(totaltime1);
                int giay1 = laygiay(totaltime1);
                if (giay1 >= 10)
                    totaltimeobj1.GetComponent<UILabel>().text = phut1 + ":" + giay1;
                else  if (giay1 > 0)
                    totaltimeobj1.GetComponent<UILabel>().text = phut1 + ":0" + giay1;
                else
                    totaltimeobj1.GetComponent<UILabel>().text = phut1 + ":00";
            }
                
            if(totaltime2==180)
                totaltimeobj2.GetComponent<UILabel>().text = "3:00";
            else
            {
                if(totaltime2<0)
                    totaltime2=0;
                int phut2 = layphut(totaltime2);
                int giay2 = laygiay(totaltime2);
                if (giay2 >= 10)
                    totaltimeobj2.GetComponent<UILabel>().text = phut2 + ":" + giay2;
                else if (giay2 > 0)
                    totaltimeobj2.GetComponent<UILabel>().text = phut2 + ":0" + giay2;
                else
                    totaltimeobj2.GetComponent<UILabel>().text = phut2 + ":00";  
            }
        }  
    }

    void Update()
    {
        if(ShareNetWork.player.tourId<0)
            return;
         if(endgame)
         return;
        // Player 1's clock is checked first, so if both are zero the isxinthua outcome wins.
        if(totaltime1==0)
        {
                endgame = true;
                canceltime = false;
                CancelAlltimer();
                BuyStickOffline.isxinthua = true;
        }
        else if(totaltime2==0)
        {
                endgame = true;
                canceltime = false;
                CancelAlltimer();
                BuyStickOffline.isxinthang = true;
        }
        lock (OfflineBrimeZaEightBallTimeLine._lock)
        {
            // Draws the labels once, after both the gameplay and the timeline classes report
            // initialized.
            if (!initflag)
            {
                if (!OfflineBrimeZaEightBallClientGamePlay.initflag || !OfflineBrimeZaEightBallTimeLine.initflag)
                    return;
                else
                {
                    inittimer();
                    initflag = true;
                }
            }
            // Only one request is handled per frame, in this order, so a start and a cancel raised
            // together take effect on consecutive frames.
            if (starttotaltime1)
            {
                starttotaltime1 = false;
                settotaltime1();
            }
            else if (starttotaltime2)
            {
                starttotaltime2 = false;
                settotaltime2();
            }
            else if (canceltime)
            {
                canceltime = false;
                CancelAlltimer();
            }
        }
    }
        void settotaltime1()
        {
            // Each start adds one more repeating once-a-second decrement, which keeps running
            // until CancelAlltimer.
            InvokeRepeating("decreasetotaltime1", BEGIN_TIME, BEGIN_TIME);
        }
        void settotaltime2()
        {
            InvokeRepeating("decreasetotaltime2", BEGIN_TIME, BEGIN_TIME);
        }
        void decreasetotaltime1()
        {
            // Counts down and clamps at 0; Update sees the zero and ends the game.
            totaltime1--;
            if (totaltime1 < 0)
                totaltime1 = 0;
                int phut = layphut(totaltime1);
                int giay = laygiay(totaltime1);
                if (giay >= 10)
                    totaltimeobj1.GetComponent<UILabel>().text = phut + ":" + giay;
                else if (giay > 0)
                    totaltimeobj1.GetComponent<UILabel>().text = phut + ":0" + giay;
                else
                    totaltimeobj1.GetComponent<UILabel>().text = phut + ":00";
            
        }
        void decreasetotaltime2()
        {
            totaltime2--;
            if (totaltime2 < 0)
                totaltime2 = 0;
                    int phut = layphut(totaltime2);
                    int giay = laygiay(totaltime2);
                if(giay>=10)
                    totaltimeobj2.GetComponent<UILabel>().text = phut + ":" + giay;
                else if(giay>0)
                    totaltimeobj2.GetComponent<UILabel>().text = phut + ":0" + giay;
                else
                    totaltimeobj2.GetComponent<UILabel>().text = phut + ":00";
        }
        void CancelAlltimer()
        {
            // Stops every pending Invoke on this component, so both clocks stop at once.
            CancelInvoke();
        }
        /// <summary>
        /// Whole minutes and leftover seconds of a time given in seconds.
        /// </summary>
        int layphut(int tt)
        {
            return tt / 60;
        }
        int laygiay(int tt)
        {
            return tt % 60;
        }
};
