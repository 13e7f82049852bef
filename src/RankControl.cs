/*
 * Shows a leaderboard screen with day, week and month tabs, fetched over the game's TCP session.
 * Each Call method marks its tab, clears the old rows, registers this object as the listener for
 * that board and sends message 64 with a one-byte board selector (0 day, 1 week, 2 month). The
 * listener callbacks store the bonus and countdown strings, parse the countdown and raise a flag.
 * Update picks up that flag on a later frame and builds the rows, prize labels and the player's
 * own rank. FixedUpdate then counts the reset timer down once a second while any refresh flag is
 * set, and enabling the object resets everything and loads the day board.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityPluginForWindowsPhone;

/// <summary>
/// Implements the three rank listener interfaces so the session messenger can call back into it.
/// The callbacks and the frame methods share state only through the flag and string fields below.
/// </summary>
public class RankControl : MonoBehaviour, rankdayListener, rankmonthListener, rankweekListener
{
    /// <summary>
    /// Loading overlay, shown when a request is sent and hidden when a result or a no-rank result
    /// is drawn, or when leaving the screen.
    /// </summary>
    public GameObject FrameLoading;
    public GameObject sBgLoading;
    public GameObject ButtonDay;
    public GameObject ButtonWeek;
    public GameObject ButtonMonth;
    public GameObject FrameRank;
    /// <summary>
    /// Panel shown instead of the rows when a board request ends in one of the exception callbacks.
    /// </summary>
    public GameObject norank;
    /// <summary>
    /// Row template for places 1 to 3, whose "stop" child is a sprite. itemrankother is used from
    /// place 4 on, and its "stop" child is a label.
    /// </summary>
    public GameObject itemrank;
    public GameObject itemrankother;

    /// <summary>
    /// Parent for the instantiated rows; each row is placed 80 units below the previous one.
    /// </summary>
    public GameObject GridRank;
    public GameObject ScrollBar;

    /// <summary>
    /// Prize labels for places 1, 2 and 3, filled from the colon-separated bonus string.
    /// </summary>
    public GameObject tvbonusrank1;
    public GameObject tvbonusrank2;
    public GameObject tvbonusrank3;

    /// <summary>
    /// myranktop shows a top-3 sprite for the player's own place and myrankother shows that place
    /// as a number; Update activates at most one of them.
    /// </summary>
    public GameObject myranktop;
    public GameObject myrankother;
    public GameObject stopmyrank;
    public GameObject tvtopmyrank;

    /// <summary>
    /// Label that FixedUpdate rewrites with the remaining time.
    /// </summary>
    public GameObject ranktime;

    public GameObject tvnamemyrank;
	public GameObject tvtitletienthangcuoc;

    /// <summary>
    /// Raised by the listener callbacks and cleared by Update, which does all the UI work for that
    /// result.
    /// </summary>
    bool isnorank = false;
    bool isdonerankday = false;
    bool isdonerankweek = false;
    bool isdonerankmonth = false;

    /// <summary>
    /// Each of these lets FixedUpdate run the countdown. disrefresh clears the day, week and month
    /// flags but not isrefeshnorank, which only OnEnable clears.
    /// </summary>
    bool isrefreshday;
    bool isrefreshweek;
    bool isrefeshnorank;
    bool isrefreshmonth;

    /// <summary>
    /// Last bonus string from a callback, read as three colon-separated parts in the order third,
    /// second, first.
    /// </summary>
    string bonusrank;

    string myrank;

    /// <summary>
    /// Last countdown string from a callback, read as days:hours:minutes:seconds.
    /// </summary>
    string timerank;
    /// <summary>
    /// Countdown parts set by gettimerefresh and decremented by FixedUpdate. Days are only
    /// displayed and are never decremented.
    /// </summary>
    int dayrefresh;

    int hourrefresh;

    int minrefresh;

    int secrefresh;

    /// <summary>
    /// Time.time of the last countdown tick, or of the result that started the countdown.
    /// </summary>
    float refreshtime;

    /// <summary>
    /// Row objects created for the current board, kept so they can be destroyed before the next
    /// board is drawn.
    /// </summary>
    private ArrayList arrItemRank;

    public GoogleAnalyticsV3 sgoogleanalytics;

    /// <summary>
    /// Runs once, after the first OnEnable, and sets two shared flags on ShareNetWork.
    /// </summary>
    void Start()
    {
        ShareNetWork.iscothemoidau = true;
        ShareNetWork.iGameOver = 2;
    }

    /// <summary>
    /// Stops the per-board countdown flags, so only the board just drawn drives the timer.
    /// </summary>
    void disrefresh()
    {
        isrefreshday = false;
        isrefreshweek = false;
        isrefreshmonth = false;
    }

    /// <summary>
    /// Runs each time the screen is shown. It logs the screen, queues sound "0", clears the shared
    /// request and dialog flags, removes old rows and resets every flag before requesting the day
    /// board.
    /// </summary>
    void OnEnable()
    {
        sgoogleanalytics.LogScreen("RANK Scene");
        ListAudio.numsound.Add("0");
        // Clearing iscallrank here lets the CallRankDay call below send its request, even if an
        // earlier request left the flag set.
        ShareNetWork.iscallrank = false;
        ShareNetWork.isshowdialogpublic = false;
        // The list is created on the first enable. On later enables the previous rows are
        // destroyed and the list is emptied.
        if (arrItemRank == null)
        {
            arrItemRank = new ArrayList();
        }
        else
        {
            for (int i = 0; i < arrItemRank.Count; i++)
            {
                Destroy(arrItemRank[i] as GameObject);
            }
            arrItemRank.Clear();
        }
        refreshtime = 0;
        isnorank = false;
        isdonerankday = false;
        isdonerankweek = false;
        isdonerankmonth = false;
        isrefeshnorank = false;
        disrefresh();

        CallRankDay();
    }

    /// <summary>
    /// Ticks the countdown while any refresh flag is set. A tick happens on the first fixed step at
    /// which more than one second of Time.time has passed since refreshtime, so ticks are always
    /// more than one second apart.
    /// </summary>
    void FixedUpdate()
    {
        if (isrefreshday || isrefreshweek || isrefreshmonth || isrefeshnorank)
        {
            if (Time.time - refreshtime > 1.0f)
            {
                refreshtime = Time.time;
                // Seconds count down first. At zero, a minute is borrowed (59 s), and at zero
                // minutes an hour is borrowed (59 m 59 s). Days are never borrowed, so once hours,
                // minutes and seconds are all zero the values stay put. Example: 1d 1h 0m 0s
                // becomes 1d 0h 59m 59s.
                if (secrefresh > 0)
                {
                    secrefresh--;
                }
                else
                {
                    if (minrefresh > 0)
                    {
                        minrefresh--;
                        secrefresh = 59;
                    }
                    else
                    {
                        if (hourrefresh > 0)
                        {
                            hourrefresh--;
                            minrefresh = 59;
                            secrefresh = 59;
                        }
                    }
                }
                // Zero parts are left out and each shown part ends with a space, so 2d 0h 5m 0s
                // shows as "2d 5m ". When all four parts are zero the label becomes empty.
                string timecutoff = (dayrefresh > 0 ? dayrefresh + "d " : string.Empty) + (hourrefresh > 0 ? hourrefresh + "h " : string.Empty) + (minrefresh > 0 ? minrefresh + "m " : string.Empty) + (secrefresh > 0 ? secrefresh + "s " : string.Empty);
                ranktime.GetComponent<UILabel>().text = timecutoff;
            }
        }
    }

    /// <summary>
    /// Escape leaves the screen. Otherwise Update handles at most one pending result per frame,
    /// checked in the order no-rank, day, week, month.
    /// </summary>
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            CallBack();
        }
        else
        {
            // No-rank result: shows the empty panel and the prize labels, and starts the countdown
            // from now. bonusrank must split into at least three parts for the indexing; for
            // example "10:20:30" shows "3. 10", "2. 20" and "1. 30".
            if (isnorank)
            {
                isnorank = false;
                norank.SetActive(true);
                FrameLoading.SetActive(false);
                tvbonusrank3.GetComponent<UILabel>().text = "3. " + bonusrank.Split(':')[0];
                tvbonusrank2.GetComponent<UILabel>().text = "2. " + bonusrank.Split(':')[1];
                tvbonusrank1.GetComponent<UILabel>().text = "1. " + bonusrank.Split(':')[2];
                refreshtime = Time.time;
                isrefeshnorank = true;
            }
            else
            {
                // Day result: the countdown restarts from now with only the day flag set. The
                // scroll bar then goes back to the top before the rows are built from
                // ShareNetWork.player.vrankday.
                if (isdonerankday)
                {
                    refreshtime = Time.time;
                    disrefresh();
                    isrefreshday = true;
                    FrameLoading.SetActive(false);
                    isdonerankday = false;
                    norank.SetActive(false);
                    ScrollBar.GetComponent<UIScrollBar>().value = 0;
                    for (int i = 0; i < arrItemRank.Count; i++)
                    {
                        Destroy(arrItemRank[i] as GameObject);
                    }
                    for (int i = 0; i < ShareNetWork.player.vrankday.Count; i++)
                    {
                        GameObject obj = null;
                        // Places 1 to 3 (i from 0 to 2) use the sprite template with sprites
                        // "top1" to "top3". Later places use the label template with the place
                        // number, so i = 4 shows "5".
                        if (i < 3)
                        {
                            obj = Instantiate(itemrank) as GameObject;
                            obj.transform.Find("stop").gameObject.GetComponent<UISprite>().spriteName = "top" + (i + 1);
                        }
                        else
                        {
                            obj = Instantiate(itemrankother) as GameObject;
                            obj.transform.Find("stop").gameObject.GetComponent<UILabel>().text = string.Empty + (i + 1);
                        }
                        // If no row was made, Update returns at once and leaves the remaining
                        // rows, the prize labels and the own-rank display untouched. isdonerankday
                        // is already cleared, so this result is not handled again.
                        if (obj == null)
                        {
                            return;
                        }
                        obj.transform.parent = GridRank.transform;
                        obj.transform.localScale = new Vector3(1, 1, 1);
                        // Rows stack downward 80 units apart, so i = 0 sits at y 0 and i = 3 at y
                        // -240.
                        obj.transform.localPosition = new Vector3(0, -i * 80, 0);
                        arrItemRank.Add(obj);
                        // Level and achievement text come from ShareNetWork's conversions of the
                        // entry's xp and achievement values. Name and money are shown as received.
                        obj.transform.Find("tvlevel").gameObject.GetComponent<UILabel>().text = string.Empty + ShareNetWork.getLevel(ShareNetWork.player.vrankday[i].getXp());
                        obj.transform.Find("tvname").gameObject.GetComponent<UILabel>().text = ShareNetWork.player.vrankday[i].getName();
                        obj.transform.Find("tvachievement").gameObject.GetComponent<UILabel>().text = string.Empty + ShareNetWork.getAchievement(ShareNetWork.player.vrankday[i].getAchievement());
                        obj.transform.Find("tvmoney").gameObject.GetComponent<UILabel>().text = string.Empty + ShareNetWork.player.vrankday[i].getMoney();
                    }
                    tvbonusrank3.GetComponent<UILabel>().text = "3. " + bonusrank.Split(':')[0];
                    tvbonusrank2.GetComponent<UILabel>().text = "2. " + bonusrank.Split(':')[1];
                    tvbonusrank1.GetComponent<UILabel>().text = "1. " + bonusrank.Split(':')[2];
                    // Own place: 1 to 3 shows the matching top sprite, above 3 shows the number,
                    // and 0 or below shows the not-ranked text with both markers hidden.
                    if (ShareNetWork.player.myrankday <= 3)
                    {
                        if (ShareNetWork.player.myrankday > 0)
                        {
                        
                            myrankother.SetActive(false);
                            myranktop.SetActive(true);
                            tvnamemyrank.GetComponent<UILabel>().text = VN.xephangcuaban;
                            stopmyrank.GetComponent<UISprite>().spriteName = "top" + ShareNetWork.player.myrankday;
                        }
                        else
                        {
                            tvnamemyrank.GetComponent<UILabel>().text = VN.banchuadcxephang;
                            myrankother.SetActive(false);
                            myranktop.SetActive(false);
                        }
                    }
                    else
                    {
                        myranktop.SetActive(false);
                        myrankother.SetActive(true);
                        tvnamemyrank.GetComponent<UILabel>().text = VN.xephangcuaban;
                        tvtopmyrank.GetComponent<UILabel>().text = string.Empty + ShareNetWork.player.myrankday;
                    }
                }
                else
                {
                    // Week result: same steps as the day branch, using vrankweek and myrankweek
                    // and setting only the week countdown flag.
                    if (isdonerankweek)
                    {
                        isdonerankweek = false;
                        refreshtime = Time.time;
                        disrefresh();
                        isrefreshweek = true;
                        FrameLoading.SetActive(false);
                        norank.SetActive(false);
                        ScrollBar.GetComponent<UIScrollBar>().value = 0;
                        for (int i = 0; i < arrItemRank.Count; i++)
                        {
                            Destroy(arrItemRank[i] as GameObject);
                        }
                        for (int i = 0; i < ShareNetWork.player.vrankweek.Count; i++)
                        {
                            GameObject obj = null;
                            if (i < 3)
                            {
                                obj = Instantiate(itemrank) as GameObject;
                                obj.transform.Find("stop").gameObject.GetComponent<UISprite>().spriteName = "top" + (i + 1);
                            }
                            else
                            {
                                obj = Instantiate(itemrankother) as GameObject;
                                obj.transform.Find("stop").gameObject.GetComponent<UILabel>().text = string.Empty + (i + 1);
                            }
                            if (obj == null)
                            {
                                return;
                            }
                            obj.transform.parent = GridRank.transform;
                            obj.transform.localScale = new Vector3(1, 1, 1);
                            obj.transform.localPosition = new Vector3(0, -i * 80, 0);
                            arrItemRank.Add(obj);
                            obj.transform.Find("tvlevel").gameObject.GetComponent<UILabel>().text = string.Empty + ShareNetWork.getLevel(ShareNetWork.player.vrankweek[i].getXp());
                            obj.transform.Find("tvname").gameObject.GetComponent<UILabel>().text = ShareNetWork.player.vrankweek[i].getName();
                            obj.transform.Find("tvachievement").gameObject.GetComponent<UILabel>().text = string.Empty + ShareNetWork.getAchievement(ShareNetWork.player.vrankweek[i].getAchievement());
                            obj.transform.Find("tvmoney").gameObject.GetComponent<UILabel>().text = string.Empty + ShareNetWork.player.vrankweek[i].getMoney();
                        }
                        tvbonusrank3.GetComponent<UILabel>().text = "3. " + bonusrank.Split(':')[0];
                        tvbonusrank2.GetComponent<UILabel>().text = "2. " + bonusrank.Split(':')[1];
                        tvbonusrank1.GetComponent<UILabel>().text = "1. " + bonusrank.Split(':')[2];
                        if (ShareNetWork.player.myrankweek <= 3)
                        {
                            if (ShareNetWork.player.myrankweek > 0)
                            {
                                myrankother.SetActive(false);
                                myranktop.SetActive(true);
                                tvnamemyrank.GetComponent<UILabel>().text = VN.xephangcuaban;
                                stopmyrank.GetComponent<UISprite>().spriteName = "top" + ShareNetWork.player.myrankweek;
                            }
                            else
                            {
                                tvnamemyrank.GetComponent<UILabel>().text = VN.banchuadcxephang;
                                myrankother.SetActive(false);
                                myranktop.SetActive(false);
                            }
                        }
                        else
                        {
                            myranktop.SetActive(false);
                            myrankother.SetActive(true);
                            tvnamemyrank.GetComponent<UILabel>().text = VN.xephangcuaban;
                            tvtopmyrank.GetComponent<UILabel>().text = string.Empty + ShareNetWork.player.myrankweek;
                        }
                    }
                    else
                    {
                        // Month result: same steps again with vrankmonth and myrankmonth and only
                        // the month countdown flag.
                        if (isdonerankmonth)
                        {
                            isdonerankmonth = false;
                            disrefresh();
                            isrefreshmonth = true;
                            refreshtime = Time.time;
                            FrameLoading.SetActive(false);
                            norank.SetActive(false);
                            ScrollBar.GetComponent<UIScrollBar>().value = 0;
                            for (int i = 0; i < arrItemRank.Count; i++)
                            {
                                Destroy(arrItemRank[i] as GameObject);
                            }
                            for (int i = 0; i < ShareNetWork.player.vrankmonth.Count; i++)
                            {
                                GameObject obj = null;
                                if (i < 3)
                                {
                                    obj = Instantiate(itemrank) as GameObject;
                                    obj.transform.Find("stop").gameObject.GetComponent<UISprite>().spriteName = "top" + (i + 1);
                                }
                                else
                                {
                                    obj = Instantiate(itemrankother) as GameObject;
                                    obj.transform.Find("stop").gameObject.GetComponent<UILabel>().text = string.Empty + (i + 1);
                                }
                                if (obj == null)
                                {
                                    return;
                                }
                                obj.transform.parent = GridRank.transform;
                                obj.transform.localScale = new Vector3(1, 1, 1);
                                obj.transform.localPosition = new Vector3(0, -i * 80, 0);
                                arrItemRank.Add(obj);
                                obj.transform.Find("tvlevel").gameObject.GetComponent<UILabel>().text = string.Empty + ShareNetWork.getLevel(ShareNetWork.player.vrankmonth[i].getXp());
                                obj.transform.Find("tvname").gameObject.GetComponent<UILabel>().text = ShareNetWork.player.vrankmonth[i].getName();
                                obj.transform.Find("tvachievement").gameObject.GetComponent<UILabel>().text = string.Empty + ShareNetWork.getAchievement(ShareNetWork.player.vrankmonth[i].getAchievement()); 
                                obj.transform.Find("tvmoney").gameObject.GetComponent<UILabel>().text = string.Empty + ShareNetWork.player.vrankmonth[i].getMoney();
                                // Only month rows hide their "schip" child; day and week rows
                                // leave it as the template has it.
                                obj.transform.Find("schip").gameObject.SetActive(false);
                            }
                            tvbonusrank3.GetComponent<UILabel>().text = "3. " + bonusrank.Split(':')[0];
                            tvbonusrank2.GetComponent<UILabel>().text = "2. " + bonusrank.Split(':')[1];
                            tvbonusrank1.GetComponent<UILabel>().text = "1. " + bonusrank.Split(':')[2];
                            if (ShareNetWork.player.myrankmonth <= 3)
                            {
                                if (ShareNetWork.player.myrankmonth > 0)
                                {
                                    myrankother.SetActive(false);
                                    myranktop.SetActive(true);
                                    tvnamemyrank.GetComponent<UILabel>().text = VN.xephangcuaban;
                                    stopmyrank.GetComponent<UISprite>().spriteName = "top" + ShareNetWork.player.myrankmonth;
                                }
                                else
                                {
                                    tvnamemyrank.GetComponent<UILabel>().text = VN.banchuadcxephang;
                                    myrankother.SetActive(false);
                                    myranktop.SetActive(false);
                                }
                            }
                            else
                            {
                                myranktop.SetActive(false);
                                myrankother.SetActive(true);
                                tvnamemyrank.GetComponent<UILabel>().text = VN.xephangcuaban;
                                tvtopmyrank.GetComponent<UILabel>().text = string.Empty + ShareNetWork.player.myrankmonth;
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Parses timerank into the four countdown parts; for example, "1:02:30:05" gives 1 d, 2 h, 30
    /// m and 5 s. An empty string leaves the previous values in place. Any parse failure, such as a
    /// missing part, non-numeric text or a value above Int16's 32767, sets all four parts to zero,
    /// so the next tick writes an empty label.
    /// </summary>
    void gettimerefresh()
    {
        if (!timerank.Equals(string.Empty))
        {
            try
            {
                dayrefresh = Convert.ToInt16(timerank.Split(':')[0]);
                hourrefresh = Convert.ToInt16(timerank.Split(':')[1]);
                minrefresh = Convert.ToInt16(timerank.Split(':')[2]);
                secrefresh = Convert.ToInt16(timerank.Split(':')[3]);                
            }
            catch (Exception)
            {
                dayrefresh = 0;
                hourrefresh = 0;
                minrefresh = 0;
                secrefresh = 0;
            }

        }

    }

    /// <summary>
    /// Queues sound "3", hides the loading overlay and fades to the "Game" scene. Update calls it
    /// when Escape is pressed.
    /// </summary>
    public void CallBack()
    {
        ListAudio.numsound.Add("3");
        FrameLoading.SetActive(false);
        AutoFade.LoadLevel("Game", 0.5f, 0.2f, Color.clear);
    }

    /// <summary>
    /// Sets all three tab buttons to the normal sprite, so the caller can then mark its own tab
    /// with "butt_click".
    /// </summary>
    void resetbutton()
    {
        ButtonDay.GetComponent<UISprite>().spriteName = "button";
        ButtonWeek.GetComponent<UISprite>().spriteName = "button";
        ButtonMonth.GetComponent<UISprite>().spriteName = "button";
    }

    /// <summary>
    /// Requests the day board. If the session is flagged as disconnected, it returns to the "Game"
    /// scene instead. The title is set even when a request is pending, but while
    /// ShareNetWork.iscallrank is true none of the three Call methods sends anything.
    /// </summary>
    public void CallRankDay()
    {
        ListAudio.numsound.Add("3");
        if (ShareNetWork.disconnect)
        {
            AutoFade.LoadLevel("Game", 0.5f, 0.2f, Color.clear);
        }
        else
        {
            tvtitletienthangcuoc.GetComponent<UILabel>().text = "WINNINGS";
            if (ShareNetWork.iscallrank)
            {

            }
            else
            {
                // The flag is set before sending, so a tap on any tab sends nothing until the flag
                // is cleared. Within this class, only OnEnable clears it.
                ShareNetWork.iscallrank = true;
                FrameLoading.SetActive(true);
                sBgLoading.SetActive(true);
                resetbutton();
                ButtonDay.GetComponent<UISprite>().spriteName = "butt_click";
                for (int i = 0; i < arrItemRank.Count; i++)
                {
                    Destroy(arrItemRank[i] as GameObject);
                }
                arrItemRank.Clear();
                // Message type 64 carries one selector byte: 0 for day here, 1 for week and 2 for
                // month. The listener is registered before the send, so the reply is routed to
                // this object.
                Message msg = new Message((byte)64);
                myIO.writeByte((byte)0, msg);
                ShareNetWork.session.itsMessenger.setRankDayListener(this);
                ShareNetWork.session.sendMessageTCP(msg);
            }
        }
    }

    /// <summary>
    /// Same flow as CallRankDay, with selector 1, the week tab and the week listener.
    /// </summary>
    public void CallRankWeek()
    {
        ListAudio.numsound.Add("3");
        if (ShareNetWork.disconnect)
        {
            AutoFade.LoadLevel("Game", 0.5f, 0.2f, Color.clear);
        }
        else
        {
			tvtitletienthangcuoc.GetComponent<UILabel>().text = "WINNINGS";
            if (ShareNetWork.iscallrank)
            {

            }
            else
            {
                ShareNetWork.iscallrank = true;
                FrameLoading.SetActive(true);
                sBgLoading.SetActive(true);
                resetbutton();
                ButtonWeek.GetComponent<UISprite>().spriteName = "butt_click";
                for (int i = 0; i < arrItemRank.Count; i++)
                {
                    Destroy(arrItemRank[i] as GameObject);
                }
                arrItemRank.Clear();
                Message msg = new Message((byte)64);
                myIO.writeByte((byte)1, msg);
                ShareNetWork.session.itsMessenger.setRankWeekListener(this);
                ShareNetWork.session.sendMessageTCP(msg);
            }
        }
    }

    /// <summary>
    /// Same flow with selector 2, the month tab and the month listener. The title reads "VICTORIES"
    /// instead of "WINNINGS".
    /// </summary>
    public void CallRankMonth()
    {
        ListAudio.numsound.Add("3");
        if (ShareNetWork.disconnect)
        {
            AutoFade.LoadLevel("Game", 0.5f, 0.2f, Color.clear);
        }
        else
        {
			tvtitletienthangcuoc.GetComponent<UILabel>().text = "VICTORIES";
            if (ShareNetWork.iscallrank)
            {

            }
            else
            {
                ShareNetWork.iscallrank = true;
                FrameLoading.SetActive(true);
                sBgLoading.SetActive(true);
                resetbutton();
                ButtonMonth.GetComponent<UISprite>().spriteName = "butt_click";
                for (int i = 0; i < arrItemRank.Count; i++)
                {
                    Destroy(arrItemRank[i] as GameObject);
                }
                arrItemRank.Clear();
                Message msg = new Message((byte)64);
                myIO.writeByte((byte)2, msg);
                ShareNetWork.session.itsMessenger.setRankMonthListener(this);
                ShareNetWork.session.sendMessageTCP(msg);
            }
        }
    }

    /// <summary>
    /// Listener callback for a successful day reply. It stores the bonus and countdown strings,
    /// parses the countdown and raises the flag that Update acts on. Update reads the row data
    /// itself from ShareNetWork.player.vrankday.
    /// </summary>
    public virtual void donerankday(string timeday, string bonusday)
    {
        bonusrank = bonusday;
        timerank = timeday;
        gettimerefresh();
        isdonerankday = true;
    }

    /// <summary>
    /// Called when the day request yields no board. It stores and parses the strings and raises
    /// isnorank, so Update shows the no-rank panel with the prizes and countdown.
    /// </summary>
    public virtual void exceptiondayrank(string timeday, string bonusday)
    {
        timerank = timeday;
        bonusrank = bonusday;
        gettimerefresh();
        isnorank = true;
    }

    /// <summary>
    /// Week counterpart of donerankday; here the flag is raised before the strings are stored and
    /// parsed.
    /// </summary>
    public virtual void donerankweek(string timeweek, string bonusweek)
    {
        isdonerankweek = true;
        bonusrank = bonusweek;
        timerank = timeweek;
        gettimerefresh();
    }

    /// <summary>
    /// Week counterpart of exceptiondayrank, which leads to the same no-rank panel.
    /// </summary>
    public virtual void exceptionweekrank(string timeweek, string bonusweek)
    {
        timerank = timeweek;
        bonusrank = bonusweek;
        gettimerefresh();
        isnorank = true;
    }

    /// <summary>
    /// Month counterpart of donerankday; here too the flag is raised before the strings are stored
    /// and parsed.
    /// </summary>
    public virtual void donerankmonth(string timemonth, string bonusmonth)
    {
        isdonerankmonth = true;
        bonusrank = bonusmonth;
        timerank = timemonth;
        gettimerefresh();

    }

    /// <summary>
    /// Month counterpart of exceptiondayrank, which leads to the same no-rank panel.
    /// </summary>
    public virtual void exceptionmonthrank(string timemonth, string bonusmonth)
    {
        timerank = timemonth;
        bonusrank = bonusmonth;
        gettimerefresh();
        isnorank = true;
    }
}
