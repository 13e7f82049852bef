/*
 * Shows a tournament bracket of four quarterfinals, two semifinals and a final, and moves the
 * local player from this screen into each of their matches. Start sets the logo and prize label,
 * resets audio and shared counters, draws the bracket from ShareNetWork.player.tournament, starts
 * the opening countdown when ShareNetWork.steptournament is 0, and then registers this object with
 * the messenger. The listener callbacks at the end only set a flag or queue a status, and Update
 * applies them one frame at a time. Update also polls shared ShareNetWork flags to redraw, record
 * table data or start a semifinal or final countdown. Each countdown ends by filling a two-seat
 * table and loading either the computer-opponent scene or the network game scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityPluginForWindowsPhone;
/// <summary>
/// Implements viewtourListner through doneviewtour and viewstatusmatch at the end of the class;
/// Start passes this object to the messenger through setViewTour only after the bracket and status
/// queue are ready.
/// </summary>
public class ViewTour : MonoBehaviour,viewtourListner
{
    /// <summary>
    /// Carries a UISprite whose sprite name and pixel size Start picks from
    /// ShareNetWork.player.tourId.
    /// </summary>
    public GameObject sLogo;
    /// <summary>
    /// Made active in Start and hidden by every countdown coroutine; nothing else in this class
    /// shows it again.
    /// </summary>
    public GameObject sBack;
    /// <summary>
    /// Marker that drawtour moves onto the avatar slot holding the local player's nick; blocks run
    /// from quarterfinals to final, so it ends on the latest round where that nick appears.
    /// </summary>
    public GameObject sMe;
    /// <summary>
    /// Label that Start fills with the tournament prize total.
    /// </summary>
    public GameObject totalmoneytour;
    /// <summary>
    /// Loss overlays for the quarterfinals, semifinals and final; drawtour moves each one onto the
    /// losing player's avatar and activates it once the match has a winner.
    /// </summary>
    public GameObject sbglosequaterfinal01;
     public GameObject sbglosequaterfinal02;
     public GameObject sbglosequaterfinal03;
     public GameObject sbglosequaterfinal04;
     public GameObject sbglosesemifinal01;
     public GameObject sbglosesemifinal02;
     public GameObject sbglosefinal;
    /// <summary>
    /// Win markers for the player-2 side, activated when the matching match's iwin is 2.
    /// </summary>
    public GameObject swonp2quaterfinal01;
    public GameObject swonp2quaterfinal02;
    public GameObject swonp2quaterfinal03;
    public GameObject swonp2quaterfinal04;
    public GameObject swonp2semifinal01;
    public GameObject swonp2semifinal02;
    public GameObject swonp2final;

    /// <summary>
    /// Win markers for the player-1 side, activated when the matching match's iwin is 1.
    /// </summary>
    public GameObject swonp1quaterfinal01;
    public GameObject swonp1quaterfinal02;
    public GameObject swonp1quaterfinal03;
    public GameObject swonp1quaterfinal04;
    public GameObject swonp1semifinal01;
    public GameObject swonp1semifinal02;
    public GameObject swonp1final;
    /// <summary>
    /// Countdown label rewritten once per second by CallStartTable, joinsemifinal01,
    /// joinsemifinal02 and joinfinal.
    /// </summary>
    public GameObject lbWait;

    /// <summary>
    /// Quarterfinal status labels; besides drawtour and CallStartTable, Update writes queued
    /// statuses with match ids 1 to 4 into them.
    /// </summary>
    public GameObject statusQuarterfinals01;
    public GameObject statusQuarterfinals02;
    public GameObject statusQuarterfinals03;
    public GameObject statusQuarterfinals04;

    /// <summary>
    /// Star labels show ShareNetWork.getLevel applied to each player's xp, turned into text by
    /// concatenating with an empty string.
    /// </summary>
    public GameObject starP1Quarterfinals01;
    public GameObject starP2Quarterfinals01;
    public GameObject starP1Quarterfinals02;
    public GameObject starP2Quarterfinals02;
    public GameObject starP1Quarterfinals03;
    public GameObject starP2Quarterfinals03;
    public GameObject starP1Quarterfinals04;
    public GameObject starP2Quarterfinals04;

    /// <summary>
    /// Avatar objects must carry a UI2DSprite with a sprite already assigned, because GetTexture
    /// reuses that sprite's rect when it builds the downloaded picture's sprite.
    /// </summary>
    public GameObject avatarP1Quarterfinals01;
    public GameObject avatarP2Quarterfinals01;
    public GameObject avatarP1Quarterfinals02;
    public GameObject avatarP2Quarterfinals02;
    public GameObject avatarP1Quarterfinals03;
    public GameObject avatarP2Quarterfinals03;
    public GameObject avatarP1Quarterfinals04;
    public GameObject avatarP2Quarterfinals04;

    /// <summary>
    /// Name labels are turned green for the local player; nothing in this class turns them back to
    /// another color.
    /// </summary>
    public GameObject nameP1Quarterfinals01;
    public GameObject nameP2Quarterfinals01;
    public GameObject nameP1Quarterfinals02;
    public GameObject nameP2Quarterfinals02;
    public GameObject nameP1Quarterfinals03;
    public GameObject nameP2Quarterfinals03;
    public GameObject nameP1Quarterfinals04;
    public GameObject nameP2Quarterfinals04;

    /// <summary>
    /// Semifinal status labels, targeted by queued statuses with match ids 5 and 6.
    /// </summary>
    public GameObject statusSemifinal01;
    public GameObject statusSemifinal02;

    public GameObject starP1Semifinal01;
    public GameObject starP2Semifinal01;
    public GameObject starP1Semifinal02;
    public GameObject starP2Semifinal02;

    public GameObject avatarP1Semifinal01;
    public GameObject avatarP2Semifinal01;
    public GameObject avatarP1Semifinal02;
    public GameObject avatarP2Semifinal02;

    public GameObject nameP1Semifinal01;
    public GameObject nameP2Semifinal01;
    public GameObject nameP1Semifinal02;
    public GameObject nameP2Semifinal02;

    /// <summary>
    /// Final status label, targeted by queued statuses with match id 7.
    /// </summary>
    public GameObject statusFinal;
    public GameObject starP1Final;
    public GameObject starP2Final;
    public GameObject avatarP1Final;
    /// <summary>
    /// Spelled avataarP2Final and used everywhere as the final's player-2 avatar, including as the
    /// loss-overlay position when player 1 wins the final.
    /// </summary>
    public GameObject avataarP2Final;


    public GameObject nameP1Final;
    public GameObject nameP2Final;
    /// <summary>
    /// Fallback avatar given to semifinal and final players whose login value is not 0;
    /// quarterfinal avatars are left as they are in that case.
    /// </summary>
    public Sprite sAvatarSprite;
    /// <summary>
    /// Played in Start only when ShareNetWork.isMusic is true.
    /// </summary>
    public AudioSource audioview;
    /// <summary>
    /// Set by doneviewtour and consumed by Update, which then redraws with start set to true.
    /// </summary>
    bool isdrawtour = false;
    /// <summary>
    /// Becomes true when a countdown loads the computer-opponent scene; OnApplicationPause reads
    /// and clears it, and OnEnable resets it.
    /// </summary>
    bool isdangchoivoivirtual = false;
    /// <summary>
    /// Set to true by Update's goi87id0type4 branch; every join step skips setnullUDP while it is
    /// true and then sets it back to false, so each join needs a fresh signal.
    /// </summary>
    bool taobanthanhcong = false;
    /// <summary>
    /// FIFO of StatusMatch entries filled by viewstatusmatch; Update removes and applies one entry
    /// per frame.
    /// </summary>
    System.Collections.ArrayList stautsmatch;
    /// <summary>
    /// Unity runs OnEnable before Start, so the table and pref reset in OnEnable has already
    /// happened by the time this runs.
    /// </summary>
    void Start()
    {
        if(ShareNetWork.isMusic)
        {
           audioview.Play();
        }
        // Restarts the 40-second inactivity timer that Update checks, so the first check counts
        // from scene start instead of from an older stamp.
        ShareNetWork.last_time_revdata_tour = System.DateTime.Now;
        this.sBack.SetActive(true);
        // tourId values 0 to 7 each pick one logo sprite and size; any other value leaves the logo
        // as it is set in the scene.
        if (ShareNetWork.player.tourId == 0)
        {
            this.sLogo.GetComponent<UISprite>().spriteName = "Untitled-1_07";
            this.sLogo.GetComponent<UISprite>().SetDimensions(360, 108);
        }
        else if (ShareNetWork.player.tourId == 1)
        {
            this.sLogo.GetComponent<UISprite>().spriteName = "Untitled-1_04";
            this.sLogo.GetComponent<UISprite>().SetDimensions(358, 98);
        }
        else if (ShareNetWork.player.tourId == 2)
        {
            this.sLogo.GetComponent<UISprite>().spriteName = "Untitled-1_12";
            this.sLogo.GetComponent<UISprite>().SetDimensions(286, 148);
        }
        else if (ShareNetWork.player.tourId == 3)
        {
            this.sLogo.GetComponent<UISprite>().spriteName = "Untitled-1_05";
            this.sLogo.GetComponent<UISprite>().SetDimensions(280, 134);
        }
        else if (ShareNetWork.player.tourId == 4)
        {
            this.sLogo.GetComponent<UISprite>().spriteName = "Untitled-1_09";
            this.sLogo.GetComponent<UISprite>().SetDimensions(358, 116);
        }
        else if (ShareNetWork.player.tourId == 5)
        {
            this.sLogo.GetComponent<UISprite>().spriteName = "Untitled-1_16";
            this.sLogo.GetComponent<UISprite>().SetDimensions(336, 122);
        }
        else if (ShareNetWork.player.tourId == 6)
        {
            this.sLogo.GetComponent<UISprite>().spriteName = "Untitled-1_20";
            this.sLogo.GetComponent<UISprite>().SetDimensions(290, 124);
        }
        else if (ShareNetWork.player.tourId == 7)
        {
            this.sLogo.GetComponent<UISprite>().spriteName = "Untitled-1_23";
            this.sLogo.GetComponent<UISprite>().SetDimensions(278, 132);
        }
        // The prize is moneytour(tourId) multiplied by the long literal 6, so the product is
        // computed as a long; if moneytour returned 2500, the label would show 6000 times...
        // precisely 15000.
        this.totalmoneytour.GetComponent<UILabel>().text = "" + ShareNetWork.moneytour(ShareNetWork.player.tourId) * 6L;
        // Restores full background volume; the countdowns later lower it to 0.25 for their first
        // second.
        AudioTour.volumebackground = 1F;
        // numsound is a shared ArrayList created on first use, so entries added by earlier scenes
        // stay in it.
        if (AudioTour.numsound == null)
            AudioTour.numsound = new System.Collections.ArrayList();
        AudioTour.numsound.Add("100");
        // Both shared counters are zeroed together through a chained assignment.
        ShareNetWork.gui105 = ShareNetWork.nhan105 = 0;
        lasttimeudpsyn = -1;
        // A new queue each time the scene starts drops any statuses queued during an earlier
        // visit.
        stautsmatch = new System.Collections.ArrayList();
        isdrawtour = false;
        // With no tournament data, the UDP session is reset and Start returns before setViewTour,
        // so this view is neither drawn nor registered as a listener.
        if (ShareNetWork.player.tournament == null)
        {
           
            ShareNetWork.session.setnullUDP();
            return;
        }
        else
        {
            // Drawing with start false means an undecided match with both players shows
            // trandaudangdienra whatever its label held before.
            drawtour(false);
            // Only step 0 starts the quarterfinal countdown here; other steps just show the
            // bracket and wait for Update to see ShareNetWork.isnextmatch.
            if (ShareNetWork.steptournament == 0)
            {
                StartCoroutine(CallStartTable());
            }   
        }
        // Registration happens last, so the status queue already exists when the messenger can
        // first call viewstatusmatch.
        ShareNetWork.session.itsMessenger.setViewTour(this);
    }
    /// <summary>
    /// Reacts only when the app is being paused while a computer-opponent game was launched from
    /// here; it clears the flag, so later pauses do nothing until a countdown sets it again.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus && isdangchoivoivirtual)
        {
            isdangchoivoivirtual = false;
            // Stores 1 under the "loadvirdatafirsttime" pref; OnEnable and the countdowns write
            // the separate "loadvirdata" pref instead.
            PlayerPrefs.SetInt("loadvirdatafirsttime", 1);
        }
    }
    /// <summary>
    /// Resets table identifiers, prefs and shared start-game flags each time this object is
    /// enabled, so values left by a finished game do not carry into the next join.
    /// </summary>
    void OnEnable()
    {
        // Runs only when a table object exists; the table id and the table and tour pref ids
        // become -1, while the saved tournament id is written back unchanged through
        // idtournamentpref.
        if (ShareNetWork.player.table != null)
        {
            ShareNetWork.player.table.tableId = -1;
            ShareNetWork.player.tableidpref = -1;
            ShareNetWork.player.touridpref = -1;
            ShareNetWork.player.simplepref = false;
            ShareNative.SaveInformationToPref(-1, -1, ShareNetWork.player.idtournamentpref, false);
        }
        // Clearing this means a join after re-enabling calls setnullUDP unless goi87id0type4
        // arrives first.
        taobanthanhcong = false;
        isdangchoivoivirtual = false;
        PlayerPrefs.SetInt("loadvirdata", 0);
        ShareNetWork.guigoitin5roi = false;
        ShareNetWork.startgamenum = -1;
        ShareNetWork.isstartgame = false;
        ShareNetWork.ischoilairoi = false;
    }
    /// <summary>
    /// Fills the bracket from ShareNetWork.player.tournament in seven blocks of the same pattern,
    /// skipping any null match. It only sets text, colors and positions and activates win and loss
    /// objects; it never deactivates them, so a marker shown earlier stays visible. The start flag
    /// matters only for undecided matches whose status label is still empty.
    /// </summary>
    private void drawtour(bool start)
    {
        // Quarterfinal block: both players' star and name labels are written first, then the local
        // player is highlighted, pictures are requested, and the status and winner are shown.
        if (ShareNetWork.player.tournament.quarterfinal01 != null)
        {
            this.starP1Quarterfinals01.GetComponent<UILabel>().text = "" + ShareNetWork.getLevel(ShareNetWork.player.tournament.quarterfinal01.player1.xp);
            this.nameP1Quarterfinals01.GetComponent<UILabel>().text = ShareNetWork.player.tournament.quarterfinal01.player1.name;
            this.starP2Quarterfinals01.GetComponent<UILabel>().text = "" + ShareNetWork.getLevel(ShareNetWork.player.tournament.quarterfinal01.player2.xp);
            this.nameP2Quarterfinals01.GetComponent<UILabel>().text = ShareNetWork.player.tournament.quarterfinal01.player2.name;
            
            // The player-1 check comes first, so if both nicks matched the local nick, only player
            // 1 would be highlighted.
            if (ShareNetWork.player.tournament.quarterfinal01.player1.nick.Equals(ShareNetWork.player.nick))
            {
                this.nameP1Quarterfinals01.GetComponent<UILabel>().color = Color.green;
                // Moves the marker onto this slot; a later block that also finds the local nick
                // moves it again.
                this.sMe.transform.position = avatarP1Quarterfinals01.transform.position;
            }
            else if (ShareNetWork.player.tournament.quarterfinal01.player2.nick.Equals(ShareNetWork.player.nick))
            {
                this.nameP2Quarterfinals01.GetComponent<UILabel>().color = Color.green;
                this.sMe.transform.position = avatarP2Quarterfinals01.transform.position;
            }
            // A login value of 0 starts a picture download keyed by the player's nick; any other
            // value leaves the quarterfinal avatar untouched.
            if (ShareNetWork.player.tournament.quarterfinal01.player1.login == 0)
            StartCoroutine(GetTexture(ShareNetWork.player.tournament.quarterfinal01.player1.nick, this.avatarP1Quarterfinals01));
            if (ShareNetWork.player.tournament.quarterfinal01.player2.login == 0)
            StartCoroutine(GetTexture(ShareNetWork.player.tournament.quarterfinal01.player2.nick, this.avatarP2Quarterfinals01));
            // With both players present, the text depends on iwin; a decided match gets its final
            // text in the branch below.
            if (ShareNetWork.player.tournament.quarterfinal01.player1 == null || ShareNetWork.player.tournament.quarterfinal01.player2 == null)
            {
                this.statusQuarterfinals01.GetComponent<UILabel>().text = UnityPluginForWindowsPhone.VN.dangchodoithu;
            }
            else
            {
                // iwin 0 marks an undecided match. With start true and an empty label it shows
                // trandaubatdau; for example, after CallStartTable already wrote that text, the
                // label is not empty, so a later redraw shows trandaudangdienra instead.
                if (ShareNetWork.player.tournament.quarterfinal01.iwin == 0)
                {
                    if (start && this.statusQuarterfinals01.GetComponent<UILabel>().text.Equals(""))
                    {
                        this.statusQuarterfinals01.GetComponent<UILabel>().text = UnityPluginForWindowsPhone.VN.trandaubatdau;
                    }
                    else
                    {
                        this.statusQuarterfinals01.GetComponent<UILabel>().text = UnityPluginForWindowsPhone.VN.trandaudangdienra;
                    }
                }
            }
            // iwin 1 means player 1 won: the player-1 win marker shows, the loss overlay moves
            // onto player 2's avatar, and the status turns yellow with the winner's name followed
            // by " Win". iwin 2 mirrors this, and any other value changes nothing.
            if (ShareNetWork.player.tournament.quarterfinal01.iwin == 1)
            {
                this.swonp1quaterfinal01.SetActive(true);
                this.sbglosequaterfinal01.transform.position = this.avatarP2Quarterfinals01.transform.position;
                this.sbglosequaterfinal01.SetActive(true);
                this.statusQuarterfinals01.GetComponent<UILabel>().color = Color.yellow;
                this.statusQuarterfinals01.GetComponent<UILabel>().text = ShareNetWork.player.tournament.quarterfinal01.player1.name + " Win";
            }
            else if (ShareNetWork.player.tournament.quarterfinal01.iwin == 2)
            {
                this.swonp2quaterfinal01.SetActive(true);
                this.sbglosequaterfinal01.transform.position = this.avatarP1Quarterfinals01.transform.position;
                this.sbglosequaterfinal01.SetActive(true);
                this.statusQuarterfinals01.GetComponent<UILabel>().color = Color.yellow;
                this.statusQuarterfinals01.GetComponent<UILabel>().text =ShareNetWork.player.tournament.quarterfinal01.player2.name + " Win";
            }
        }
        // Second quarterfinal, handled exactly like the first with its own labels, avatars and
        // markers.
        if (ShareNetWork.player.tournament.quarterfinal02 != null)
        {
            this.starP1Quarterfinals02.GetComponent<UILabel>().text = "" + ShareNetWork.getLevel(ShareNetWork.player.tournament.quarterfinal02.player1.xp);
            this.nameP1Quarterfinals02.GetComponent<UILabel>().text = ShareNetWork.player.tournament.quarterfinal02.player1.name;
            this.starP2Quarterfinals02.GetComponent<UILabel>().text = "" + ShareNetWork.getLevel(ShareNetWork.player.tournament.quarterfinal02.player2.xp);
            this.nameP2Quarterfinals02.GetComponent<UILabel>().text = ShareNetWork.player.tournament.quarterfinal02.player2.name;

           
            if (ShareNetWork.player.tournament.quarterfinal02.player1.nick.Equals(ShareNetWork.player.nick))
            {
                this.nameP1Quarterfinals02.GetComponent<UILabel>().color = Color.green;
                this.sMe.transform.position = avatarP1Quarterfinals02.transform.position;
            }
            else if (ShareNetWork.player.tournament.quarterfinal02.player2.nick.Equals(ShareNetWork.player.nick))
            {
                this.nameP2Quarterfinals02.GetComponent<UILabel>().color = Color.green;
                this.sMe.transform.position = avatarP2Quarterfinals02.transform.position;
            }
            if (ShareNetWork.player.tournament.quarterfinal02.player1.login == 0)
            StartCoroutine(GetTexture(ShareNetWork.player.tournament.quarterfinal02.player1.nick, this.avatarP1Quarterfinals02));
            if (ShareNetWork.player.tournament.quarterfinal02.player2.login == 0)
            StartCoroutine(GetTexture(ShareNetWork.player.tournament.quarterfinal02.player2.nick, this.avatarP2Quarterfinals02));
            if (ShareNetWork.player.tournament.quarterfinal02.player1 == null || ShareNetWork.player.tournament.quarterfinal02.player2 == null)
            {

                this.statusQuarterfinals02.GetComponent<UILabel>().text = UnityPluginForWindowsPhone.VN.dangchodoithu;
            }
            else
            {
                if (ShareNetWork.player.tournament.quarterfinal02.iwin == 0)
                {
                    if (start && this.statusQuarterfinals02.GetComponent<UILabel>().text.Equals(""))
                    {
                        this.statusQuarterfinals02.GetComponent<UILabel>().text = UnityPluginForWindowsPhone.VN.trandaubatdau;
                    }
                    else
                    {
                        this.statusQuarterfinals02.GetComponent<UILabel>().text = UnityPluginForWindowsPhone.VN.trandaudangdienra;
                    }
                }
            }
            if (ShareNetWork.player.tournament.quarterfinal02.iwin == 1)
            {
                this.swonp1quaterfinal02.SetActive(true);
                this.sbglosequaterfinal02.transform.position = this.avatarP2Quarterfinals02.transform.position;
                this.sbglosequaterfinal02.SetActive(true);
                this.statusQuarterfinals02.GetComponent<UILabel>().color = Color.yellow;
                this.statusQuarterfinals02.GetComponent<UILabel>().text = ShareNetWork.player.tournament.quarterfinal02.player1.name + " Win";
            }
            else if (ShareNetWork.player.tournament.quarterfinal02.iwin == 2)
            {
                this.swonp2quaterfinal02.SetActive(true);
                this.sbglosequaterfinal02.transform.position = this.avatarP1Quarterfinals02.transform.position;
                this.sbglosequaterfinal02.SetActive(true);
                this.statusQuarterfinals02.GetComponent<UILabel>().color = Color.yellow;
                this.statusQuarterfinals02.GetComponent<UILabel>().text = ShareNetWork.player.tournament.quarterfinal02.player2.name + " Win";
            }
        }
        // Third quarterfinal, same pattern with the slot-03 objects.
        if (ShareNetWork.player.tournament.quarterfinal03 != null)
        {
            this.starP1Quarterfinals03.GetComponent<UILabel>().text = "" + ShareNetWork.getLevel(ShareNetWork.player.tournament.quarterfinal03.player1.xp);
            this.nameP1Quarterfinals03.GetComponent<UILabel>().text = ShareNetWork.player.tournament.quarterfinal03.player1.name;
            this.starP2Quarterfinals03.GetComponent<UILabel>().text = "" + ShareNetWork.getLevel(ShareNetWork.player.tournament.quarterfinal03.player2.xp);
            this.nameP2Quarterfinals03.GetComponent<UILabel>().text = ShareNetWork.player.tournament.quarterfinal03.player2.name;
            
            if (ShareNetWork.player.tournament.quarterfinal03.player1.nick.Equals(ShareNetWork.player.nick))
            {
                this.nameP1Quarterfinals03.GetComponent<UILabel>().color =  Color.green;
                this.sMe.transform.position = avatarP1Quarterfinals03.transform.position;
            }
            else if (ShareNetWork.player.tournament.quarterfinal03.player2.nick.Equals(ShareNetWork.player.nick))
            {
                this.nameP2Quarterfinals03.GetComponent<UILabel>().color =  Color.green;
                this.sMe.transform.position = avatarP2Quarterfinals03.transform.position;
            }
            if (ShareNetWork.player.tournament.quarterfinal03.player1.login == 0)
            StartCoroutine(GetTexture(ShareNetWork.player.tournament.quarterfinal03.player1.nick, this.avatarP1Quarterfinals03));
            if (ShareNetWork.player.tournament.quarterfinal03.player2.login == 0)
            StartCoroutine(GetTexture(ShareNetWork.player.tournament.quarterfinal03.player2.nick, this.avatarP2Quarterfinals03));
            if (ShareNetWork.player.tournament.quarterfinal03.player1 == null || ShareNetWork.player.tournament.quarterfinal03.player2 == null)
            {
                this.statusQuarterfinals03.GetComponent<UILabel>().text = UnityPluginForWindowsPhone.VN.dangchodoithu;
            }
            else
            {
                if (ShareNetWork.player.tournament.quarterfinal03.iwin == 0)
                {
                    if (start && this.statusQuarterfinals03.GetComponent<UILabel>().text.Equals(""))
                    {
                        this.statusQuarterfinals03.GetComponent<UILabel>().text = UnityPluginForWindowsPhone.VN.trandaubatdau;
                    }
                    else
                    {
                        this.statusQuarterfinals03.GetComponent<UILabel>().text = UnityPluginForWindowsPhone.VN.trandaudangdienra;
                    }
                }
            }
            if (ShareNetWork.player.tournament.quarterfinal03.iwin == 1)
            {
                this.swonp1quaterfinal03.SetActive(true);
                this.sbglosequaterfinal03.transform.position = this.avatarP2Quarterfinals03.transform.position;
                this.sbglosequaterfinal03.SetActive(true);
                this.statusQuarterfinals03.GetComponent<UILabel>().color = Color.yellow;
                this.statusQuarterfinals03.GetComponent<UILabel>().text = ShareNetWork.player.tournament.quarterfinal03.player1.name + " Win";
            }
            else if (ShareNetWork.player.tournament.quarterfinal03.iwin == 2)
            {
                this.swonp2quaterfinal03.SetActive(true);
                this.sbglosequaterfinal03.transform.position = this.avatarP1Quarterfinals03.transform.position;
                this.sbglosequaterfinal03.SetActive(true);
                this.statusQuarterfinals03.GetComponent<UILabel>().color = Color.yellow;
                this.statusQuarterfinals03.GetComponent<UILabel>().text = ShareNetWork.player.tournament.quarterfinal03.player2.name + " Win";
            }
        }
        // Fourth quarterfinal, same pattern with the slot-04 objects.
        if (ShareNetWork.player.tournament.quarterfinal04 != null)
        {
            this.starP1Quarterfinals04.GetComponent<UILabel>().text = "" + ShareNetWork.getLevel(ShareNetWork.player.tournament.quarterfinal04.player1.xp);
            this.nameP1Quarterfinals04.GetComponent<UILabel>().text = ShareNetWork.player.tournament.quarterfinal04.player1.name;
            this.starP2Quarterfinals04.GetComponent<UILabel>().text = "" + ShareNetWork.getLevel(ShareNetWork.player.tournament.quarterfinal04.player2.xp);
            this.nameP2Quarterfinals04.GetComponent<UILabel>().text = ShareNetWork.player.tournament.quarterfinal04.player2.name;

            if (ShareNetWork.player.tournament.quarterfinal04.player1.nick.Equals(ShareNetWork.player.nick))
            {

                this.nameP1Quarterfinals04.GetComponent<UILabel>().color =  Color.green;
                this.sMe.transform.position = avatarP1Quarterfinals04.transform.position;
            }
            else if (ShareNetWork.player.tournament.quarterfinal04.player2.nick.Equals(ShareNetWork.player.nick))
            {
                this.nameP2Quarterfinals04.GetComponent<UILabel>().color =  Color.green;
                this.sMe.transform.position = avatarP2Quarterfinals04.transform.position;
            }
            if (ShareNetWork.player.tournament.quarterfinal04.player1.login == 0)
            StartCoroutine(GetTexture(ShareNetWork.player.tournament.quarterfinal04.player1.nick, this.avatarP1Quarterfinals04));
            if (ShareNetWork.player.tournament.quarterfinal04.player2.login == 0)
            StartCoroutine(GetTexture(ShareNetWork.player.tournament.quarterfinal04.player2.nick, this.avatarP2Quarterfinals04));
            if (ShareNetWork.player.tournament.quarterfinal04.player1 == null || ShareNetWork.player.tournament.quarterfinal04.player2 == null)
            {
                this.statusQuarterfinals04.GetComponent<UILabel>().text = UnityPluginForWindowsPhone.VN.dangchodoithu;
            }
            else
            {
                if (ShareNetWork.player.tournament.quarterfinal04.iwin == 0)
                {
                    if (start && this.statusQuarterfinals04.GetComponent<UILabel>().text.Equals(""))
                    {
                        this.statusQuarterfinals04.GetComponent<UILabel>().text = UnityPluginForWindowsPhone.VN.trandaubatdau;
                    }
                    else
                    {
                        this.statusQuarterfinals04.GetComponent<UILabel>().text = UnityPluginForWindowsPhone.VN.trandaudangdienra;
                    }
                }
            }
            if (ShareNetWork.player.tournament.quarterfinal04.iwin == 1)
            {
                this.swonp1quaterfinal04.SetActive(true);
                this.sbglosequaterfinal04.transform.position = this.avatarP2Quarterfinals04.transform.position;
                this.sbglosequaterfinal04.SetActive(true);
                this.statusQuarterfinals04.GetComponent<UILabel>().color = Color.yellow;
                this.statusQuarterfinals04.GetComponent<UILabel>().text = ShareNetWork.player.tournament.quarterfinal04.player1.name + " Win";
            }
            else if (ShareNetWork.player.tournament.quarterfinal04.iwin == 2)
            {
                this.swonp2quaterfinal04.SetActive(true);
                this.sbglosequaterfinal04.transform.position = this.avatarP1Quarterfinals04.transform.position;
                this.sbglosequaterfinal04.SetActive(true);
                this.statusQuarterfinals04.GetComponent<UILabel>().color = Color.yellow;
                this.statusQuarterfinals04.GetComponent<UILabel>().text = ShareNetWork.player.tournament.quarterfinal04.player2.name + " Win";
            }
        }
        // Semifinal slots may be half filled while the other quarterfinal is still running, so
        // each player is checked for null on its own before its labels are written.
        if (ShareNetWork.player.tournament.semifinal01 != null)
        {
            if (ShareNetWork.player.tournament.semifinal01.player1 != null)
            {

                this.starP1Semifinal01.GetComponent<UILabel>().text = "" + ShareNetWork.getLevel(ShareNetWork.player.tournament.semifinal01.player1.xp);
                this.nameP1Semifinal01.GetComponent<UILabel>().text = ShareNetWork.player.tournament.semifinal01.player1.name;
                if (ShareNetWork.player.tournament.semifinal01.player1.nick.Equals(ShareNetWork.player.nick))
                {
                    this.nameP1Semifinal01.GetComponent<UILabel>().color =  Color.green;
                    this.sMe.transform.position = avatarP1Semifinal01.transform.position;
                }
                // Unlike the quarterfinals, a non-zero login here puts the shared sAvatarSprite on
                // the avatar instead of leaving it as it is.
                if (ShareNetWork.player.tournament.semifinal01.player1.login == 0)
                {
                   StartCoroutine(GetTexture(ShareNetWork.player.tournament.semifinal01.player1.nick, this.avatarP1Semifinal01));
                }
                else
                {
                    this.avatarP1Semifinal01.GetComponent<UI2DSprite>().sprite2D = sAvatarSprite;
                }
            }
            if (ShareNetWork.player.tournament.semifinal01.player2 != null)
            {
                
                this.starP2Semifinal01.GetComponent<UILabel>().text = "" + ShareNetWork.getLevel(ShareNetWork.player.tournament.semifinal01.player2.xp);
                this.nameP2Semifinal01.GetComponent<UILabel>().text = ShareNetWork.player.tournament.semifinal01.player2.name;

                if (ShareNetWork.player.tournament.semifinal01.player2.nick.Equals(ShareNetWork.player.nick))
                {
                    this.nameP2Semifinal01.GetComponent<UILabel>().color = Color.green;
                    this.sMe.transform.position = avatarP2Semifinal01.transform.position;
                }
                if (ShareNetWork.player.tournament.semifinal01.player2.login == 0)
                {
                    StartCoroutine(GetTexture(ShareNetWork.player.tournament.semifinal01.player2.nick, this.avatarP2Semifinal01));
                }
                else
                {
                    this.avatarP2Semifinal01.GetComponent<UI2DSprite>().sprite2D = sAvatarSprite;
                }
            }
            // A missing player shows dangchodoithu; the status only depends on iwin once both
            // players are set.
            if (ShareNetWork.player.tournament.semifinal01.player1 == null || ShareNetWork.player.tournament.semifinal01.player2 == null)
            {
                this.statusSemifinal01.GetComponent<UILabel>().text = UnityPluginForWindowsPhone.VN.dangchodoithu;
            }
            else
            {
                if (ShareNetWork.player.tournament.semifinal01.iwin == 0)
                {
                    if (start && this.statusSemifinal01.GetComponent<UILabel>().text.Equals(""))
                    {
                        this.statusSemifinal01.GetComponent<UILabel>().text = UnityPluginForWindowsPhone.VN.trandaubatdau;
                    }
                    else
                    {
                        this.statusSemifinal01.GetComponent<UILabel>().text = UnityPluginForWindowsPhone.VN.trandaudangdienra;
                    }
                }
            }
            // Winner display uses the semifinal markers and overlay, and reads the winning
            // player's name for the yellow text.
            if (ShareNetWork.player.tournament.semifinal01.iwin == 1)
            {
                this.swonp1semifinal01.SetActive(true);
                this.sbglosesemifinal01.transform.position = this.avatarP2Semifinal01.transform.position;
                this.sbglosesemifinal01.SetActive(true);
                this.statusSemifinal01.GetComponent<UILabel>().color = Color.yellow;
                this.statusSemifinal01.GetComponent<UILabel>().text = ShareNetWork.player.tournament.semifinal01.player1.name + " Win";
            }
            else if (ShareNetWork.player.tournament.semifinal01.iwin == 2)
            {
                this.swonp2semifinal01.SetActive(true);
                this.sbglosesemifinal01.transform.position = this.avatarP1Semifinal01.transform.position;
                this.sbglosesemifinal01.SetActive(true);
                this.statusSemifinal01.GetComponent<UILabel>().color = Color.yellow;
                this.statusSemifinal01.GetComponent<UILabel>().text = ShareNetWork.player.tournament.semifinal01.player2.name + " Win";
            }
        }
        // Second semifinal, same pattern as the first with its own objects.
        if (ShareNetWork.player.tournament.semifinal02 != null)
        {
            if (ShareNetWork.player.tournament.semifinal02.player1 != null)
            {
                this.starP1Semifinal02.GetComponent<UILabel>().text = "" + ShareNetWork.getLevel(ShareNetWork.player.tournament.semifinal02.player1.xp);
                this.nameP1Semifinal02.GetComponent<UILabel>().text = ShareNetWork.player.tournament.semifinal02.player1.name;
                if (ShareNetWork.player.tournament.semifinal02.player1.nick.Equals(ShareNetWork.player.nick))
                {
                    this.nameP1Semifinal02.GetComponent<UILabel>().color = Color.green;
                    this.sMe.transform.position = avatarP1Semifinal02.transform.position;
                }
                if (ShareNetWork.player.tournament.semifinal02.player1.login == 0)
                {
                    StartCoroutine(GetTexture(ShareNetWork.player.tournament.semifinal02.player1.nick, this.avatarP1Semifinal02));
                }
                else
                {
                    this.avatarP1Semifinal02.GetComponent<UI2DSprite>().sprite2D = sAvatarSprite;
                }
            }
            if (ShareNetWork.player.tournament.semifinal02.player2 != null)
            {
                
                this.starP2Semifinal02.GetComponent<UILabel>().text = "" + ShareNetWork.getLevel(ShareNetWork.player.tournament.semifinal02.player2.xp);
                this.nameP2Semifinal02.GetComponent<UILabel>().text = ShareNetWork.player.tournament.semifinal02.player2.name;
                if (ShareNetWork.player.tournament.semifinal02.player2.nick.Equals(ShareNetWork.player.nick))
                {
                    this.nameP2Semifinal02.GetComponent<UILabel>().color = Color.green;
                    this.sMe.transform.position = avatarP2Semifinal02.transform.position;
                }
                if (ShareNetWork.player.tournament.semifinal02.player2.login == 0)
                {
                    StartCoroutine(GetTexture(ShareNetWork.player.tournament.semifinal02.player2.nick, this.avatarP2Semifinal02));
                }
                else
                {
                    this.avatarP2Semifinal02.GetComponent<UI2DSprite>().sprite2D = sAvatarSprite;
                }
            }
            if (ShareNetWork.player.tournament.semifinal02.player1 == null || ShareNetWork.player.tournament.semifinal02.player2 == null)
            {
                this.statusSemifinal02.GetComponent<UILabel>().text = UnityPluginForWindowsPhone.VN.dangchodoithu;
            }
            else
            {
                if (ShareNetWork.player.tournament.semifinal02.iwin == 0)
                {
                    if (start && this.statusSemifinal02.GetComponent<UILabel>().text.Equals(""))
                    {
                        this.statusSemifinal02.GetComponent<UILabel>().text = UnityPluginForWindowsPhone.VN.trandaubatdau;
                    }
                    else
                    {
                        this.statusSemifinal02.GetComponent<UILabel>().text = UnityPluginForWindowsPhone.VN.trandaudangdienra;
                    }
                }
            }
            if (ShareNetWork.player.tournament.semifinal02.iwin == 1)
            {
                this.swonp1semifinal02.SetActive(true);
                this.sbglosesemifinal02.transform.position = this.avatarP2Semifinal02.transform.position;
                this.sbglosesemifinal02.SetActive(true);
                this.statusSemifinal02.GetComponent<UILabel>().color = Color.yellow;
                this.statusSemifinal02.GetComponent<UILabel>().text = ShareNetWork.player.tournament.semifinal02.player1.name + " Win";
            }
            else if (ShareNetWork.player.tournament.semifinal02.iwin == 2)
            {
                this.swonp2semifinal02.SetActive(true);
                this.sbglosesemifinal02.transform.position = this.avatarP1Semifinal02.transform.position;
                this.sbglosesemifinal02.SetActive(true);
                this.statusSemifinal02.GetComponent<UILabel>().color = Color.yellow;
                this.statusSemifinal02.GetComponent<UILabel>().text = ShareNetWork.player.tournament.semifinal02.player2.name + " Win";
            }
        }
        // The final follows the semifinal pattern, with avataarP2Final as the player-2 avatar.
        if (ShareNetWork.player.tournament.finalmatch != null)
        {
            if (ShareNetWork.player.tournament.finalmatch.player1 != null)
            {
              
                this.starP1Final.GetComponent<UILabel>().text = "" + ShareNetWork.getLevel(ShareNetWork.player.tournament.finalmatch.player1.xp);
                this.nameP1Final.GetComponent<UILabel>().text = ShareNetWork.player.tournament.finalmatch.player1.name;
                if (ShareNetWork.player.tournament.finalmatch.player1.nick.Equals(ShareNetWork.player.nick))
                {
                    this.nameP1Final.GetComponent<UILabel>().color = Color.green;
                    this.sMe.transform.position = avatarP1Final.transform.position;
                }
                if (ShareNetWork.player.tournament.finalmatch.player1.login == 0)
                {
                    StartCoroutine(GetTexture(ShareNetWork.player.tournament.finalmatch.player1.nick, this.avatarP1Final));
                }
                else
                {
                    this.avatarP1Final.GetComponent<UI2DSprite>().sprite2D = sAvatarSprite;
                }
            }
            if (ShareNetWork.player.tournament.finalmatch.player2 != null)
            {
                this.starP2Final.GetComponent<UILabel>().text = "" + ShareNetWork.getLevel(ShareNetWork.player.tournament.finalmatch.player2.xp);
                this.nameP2Final.GetComponent<UILabel>().text = ShareNetWork.player.tournament.finalmatch.player2.name;
                if (ShareNetWork.player.tournament.finalmatch.player2.nick.Equals(ShareNetWork.player.nick))
                {
                    this.nameP2Final.GetComponent<UILabel>().color = Color.green;
                    this.sMe.transform.position = avataarP2Final.transform.position;
                }
                if (ShareNetWork.player.tournament.finalmatch.player2.login == 0)
                {
                    StartCoroutine(GetTexture(ShareNetWork.player.tournament.finalmatch.player2.nick, this.avataarP2Final));
                }
                else
                {
                    this.avataarP2Final.GetComponent<UI2DSprite>().sprite2D = sAvatarSprite;
                }
            }
            if (ShareNetWork.player.tournament.finalmatch.player1 == null || ShareNetWork.player.tournament.finalmatch.player2 == null)
            {
                this.statusFinal.GetComponent<UILabel>().text = UnityPluginForWindowsPhone.VN.dangchodoithu;
            }
            else
            {
                if (ShareNetWork.player.tournament.finalmatch.iwin == 0)
                {
                    if (start && this.statusFinal.GetComponent<UILabel>().text.Equals(""))
                    {
                        this.statusFinal.GetComponent<UILabel>().text = UnityPluginForWindowsPhone.VN.trandaubatdau;
                    }
                    else
                    {
                        this.statusFinal.GetComponent<UILabel>().text = UnityPluginForWindowsPhone.VN.trandaudangdienra;
                    }
                }
            }
            // A decided final shows its winner like the other rounds; Update also treats a
            // non-zero final iwin as the end of the tournament when its timeout fires.
            if (ShareNetWork.player.tournament.finalmatch.iwin == 1)
            {
                this.swonp1final.SetActive(true);
                this.sbglosefinal.transform.position = this.avataarP2Final.transform.position;
                this.sbglosefinal.SetActive(true);
                this.statusFinal.GetComponent<UILabel>().color = Color.yellow;
                this.statusFinal.GetComponent<UILabel>().text = ShareNetWork.player.tournament.finalmatch.player1.name + " Win";
            }
            else if (ShareNetWork.player.tournament.finalmatch.iwin == 2)
            {
                this.swonp2final.SetActive(true);
                this.sbglosefinal.transform.position = this.avatarP1Final.transform.position;
                this.sbglosefinal.SetActive(true);
                this.statusFinal.GetComponent<UILabel>().color = Color.yellow;
                this.statusFinal.GetComponent<UILabel>().text = ShareNetWork.player.tournament.finalmatch.player2.name + " Win";
            }
        }
    }
    /// <summary>
    /// Builds the two-seat table for a quarterfinal and loads the game scene. Players are paired by
    /// index in getArrPlayer: an even index plays the next one, an odd index the previous one. For
    /// example, index 5 gives seats 4 and 5, and index 2 gives seats 2 and 3.
    /// ShareNetWork.player.table must be non-null here; Update's goi87id0type4 branch creates a
    /// fresh one.
    /// </summary>
    private void jointable()
    {
        // Without the goi87id0type4 signal, the UDP session is reset before joining.
        if (!taobanthanhcong)
        {
            ShareNetWork.session.setnullUDP();
        }
        taobanthanhcong = false;
        // If the local nick is not found, iuser stays 0 and the pair at indexes 0 and 1 is used.
        int iuser = 0;
        for (int i = 0; i < ShareNetWork.player.tournament.getArrPlayer().Length; i++)
        {
            if (ShareNetWork.player.tournament.getArrPlayer()[i].nick.Equals(ShareNetWork.player.nick))
            {
                iuser = i;
                break;
            }
        }
        if (iuser % 2 == 0)
        {
            ShareNetWork.player.table.Listlayer.Add(ShareNetWork.player.tournament.getArrPlayer()[iuser]);
            ShareNetWork.player.table.Listlayer.Add(ShareNetWork.player.tournament.getArrPlayer()[(iuser + 1)]);
        }
        else
        {
            ShareNetWork.player.table.Listlayer.Add(ShareNetWork.player.tournament.getArrPlayer()[(iuser - 1)]);
            ShareNetWork.player.table.Listlayer.Add(ShareNetWork.player.tournament.getArrPlayer()[iuser]);
        }
        // Of the seated players, the one whose nick equals the local nick becomes you and any
        // other becomes sale, the opponent used to pick the scene.
        for (int j = 0; j < ShareNetWork.player.table.Listlayer.Count; j++)
        {
            if (ShareNetWork.player.table.Listlayer[j].nick.Equals(ShareNetWork.player.nick))
            {
                ShareNetWork.player.table.you = ShareNetWork.player.table.Listlayer[j];
            }
            else
            {
                ShareNetWork.player.table.sale = ShareNetWork.player.table.Listlayer[j];
            }
        }
        // An opponent with ishero set sends the game to the computer-opponent scene, marks
        // isdangchoivoivirtual for OnApplicationPause, sets virfirstturn and writes 0 to
        // "loadvirdata"; otherwise the network game scene is loaded through LoadingControl.
        if (ShareNetWork.player.table.sale.ishero)
        {
            OfflineBrimeZaLoadingControl.vaoscene = true;
            OfflineBrimeZaLoadingControl.vaosceneluon = false;
            isdangchoivoivirtual = true;
            ShareNetWork.virfirstturn = true;
            PlayerPrefs.SetInt("loadvirdata", 0);
            AutoFade.LoadLevel("GamePlayBrimeZaComputerScene", 0.5F, 0.2F, Color.clear);
        }
        else
        {
            LoadingControl.vaoscene = true;
            LoadingControl.vaosceneluon = false;
            AutoFade.LoadLevel("GamePlayScene", 0.5F, 0.2F, Color.clear);
        }
       
    }
    /// <summary>
    /// Quarterfinal countdown: it sets stage 0, marks all four quarterfinals as starting, and
    /// counts down from 6 to 1 on lbWait with one-second waits, so jointable runs about six seconds
    /// of scaled time after this starts. The first step shows "6s..." without the giaidaubatdausau
    /// prefix; the later steps include it.
    /// </summary>
    private IEnumerator CallStartTable()
    {
        // Background volume drops to 0.25 for the first second and returns to 1 after it; numsound
        // gets "100" at the drop and "0" after the first wait.
        AudioTour.volumebackground = 0.25F;
        AudioTour.numsound.Add("100");
        ShareNetWork.stagetournament = 0;
        ShareNative.textFbOther = null;
        // sBack stays hidden from here until the scene changes.
        this.sBack.SetActive(false);
        this.statusQuarterfinals01.GetComponent<UILabel>().text = UnityPluginForWindowsPhone.VN.trandaubatdau;
        this.statusQuarterfinals02.GetComponent<UILabel>().text = UnityPluginForWindowsPhone.VN.trandaubatdau;
        this.statusQuarterfinals03.GetComponent<UILabel>().text = UnityPluginForWindowsPhone.VN.trandaubatdau;
        this.statusQuarterfinals04.GetComponent<UILabel>().text = UnityPluginForWindowsPhone.VN.trandaubatdau;
        this.lbWait.GetComponent<UILabel>().text = "6s...";
        yield return new WaitForSeconds(1f);
        AudioTour.volumebackground = 1F;
        AudioTour.numsound.Add("0");
        this.lbWait.GetComponent<UILabel>().text = UnityPluginForWindowsPhone.VN.giaidaubatdausau + "5s...";
        yield return new WaitForSeconds(1f);
        this.lbWait.GetComponent<UILabel>().text = UnityPluginForWindowsPhone.VN.giaidaubatdausau + "4s...";
        yield return new WaitForSeconds(1f);
        this.lbWait.GetComponent<UILabel>().text = UnityPluginForWindowsPhone.VN.giaidaubatdausau + "3s...";
        yield return new WaitForSeconds(1f);
        this.lbWait.GetComponent<UILabel>().text = UnityPluginForWindowsPhone.VN.giaidaubatdausau + "2s...";
        yield return new WaitForSeconds(1f);
        this.lbWait.GetComponent<UILabel>().text = UnityPluginForWindowsPhone.VN.giaidaubatdausau + "1s...";
        yield return new WaitForSeconds(1f);
        jointable();
    }
    /// <summary>
    /// Downloads a profile picture for uid from the Facebook Graph picture endpoint, asking for 135
    /// by 135, then waits for the request to finish. The picture becomes a new sprite with a
    /// centered pivot that reuses the avatar's current sprite rect, so the avatar must already have
    /// a sprite and that rect must fit inside the loaded image. Each drawtour call starts a new
    /// download for every login-0 player it draws.
    /// </summary>
    private IEnumerator GetTexture(string uid, GameObject avatar)
    {
        WWW url = new WWW("https://graph.facebook.com/" + uid + "/picture?height=135" + "&" + "type=normal" + "&" + "width=135");
        yield return url;
        // The 128 by 128 DXT1 settings only set up the texture; LoadImageIntoTexture then replaces
        // its contents with the downloaded image.
        Texture2D textFb2 = new Texture2D(128, 128, TextureFormat.DXT1, false);
        url.LoadImageIntoTexture(textFb2);
        UI2DSprite spriteRenderer = avatar.GetComponent<UI2DSprite>();
        spriteRenderer.sprite2D = Sprite.Create(textFb2, spriteRenderer.sprite2D.rect, new Vector2(0.5f, 0.5f));
    }
    float lasttimeudpsyn;
    /// <summary>
    /// Runs steps in a fixed order each frame: the 40-second timeout, the goi87id0type4 table data,
    /// the drawtournament redraw, the doneviewtour redraw, one queued status, then the next-match
    /// dispatch. The goi87id0type4 branch and the doneviewtour redraw both return early, so later
    /// steps wait for the next frame.
    /// </summary>
    void Update()
    {
        // After more than 40 seconds since last_time_revdata_tour, a decided final sets
        // PublicTour.isbackgame; otherwise, with a tournament present, the UDP session is reset.
        // The stamp is reset either way, so with no other updates this fires at about 40, 80, 120
        // seconds and so on.
        if ((DateTime.Now - ShareNetWork.last_time_revdata_tour).TotalSeconds > 40)
        {
            if (ShareNetWork.player.tournament != null && ShareNetWork.player.tournament.finalmatch != null && ShareNetWork.player.tournament.finalmatch.iwin != 0)//nếu đã thắng final
            {
                PublicTour.isbackgame = true;
            }
            else
            {
                if (ShareNetWork.player.tournament != null)
                    ShareNetWork.session.setnullUDP();
            }
           
            ShareNetWork.last_time_revdata_tour = DateTime.Now;
        }
        // Handles the shared goi87id0type4 signal: a new Table replaces the old one, dropping its
        // seated players, and the table id, tour id and tournament id are copied from the shared
        // goi87id0type4 values into the player, tournament and pref fields.
        // ShareNetWork.player.tournament must be non-null here. Setting taobanthanhcong makes the
        // next join skip setnullUDP.
        if (ShareNetWork.goi87id0type4)
        {
            ShareNetWork.goi87id0type4 = false;
            ShareNetWork.player.table = new UnityPluginForWindowsPhone.Table();
            ShareNetWork.player.tournament.tableid = ShareNetWork.goi87id0type4tableid;
            ShareNetWork.player.tourId = ShareNetWork.goi87id0type4tourId;
            ShareNetWork.player.tournament.idtournament = ShareNetWork.goi87id0type4idtournamentpref;
            ShareNetWork.player.tableidpref = ShareNetWork.player.tournament.tableid;
            ShareNetWork.player.touridpref = ShareNetWork.player.tourId;
            ShareNetWork.player.table.tableId = ShareNetWork.player.tournament.tableid;
            ShareNetWork.player.idtournamentpref = ShareNetWork.player.tournament.idtournament;
            // A negative tourId skips saving to prefs, but the in-memory ids above are still
            // updated.
            if (ShareNetWork.player.tourId >= 0)
            {
                ShareNetWork.player.simplepref = false;
                ShareNative.SaveInformationToPref(ShareNetWork.player.tourId, ShareNetWork.player.tournament.tableid, ShareNetWork.player.idtournamentpref, false);
            }
            taobanthanhcong = true;
            return;
        }
        
        // A shared redraw request uses start false, so undecided matches show trandaudangdienra.
        if (ShareNetWork.drawtournament)
        {
            ShareNetWork.drawtournament = false;
            drawtour(false);
        }
        // A doneviewtour redraw uses start true, so undecided matches whose status is still empty
        // show trandaubatdau; if both redraw flags are set in the same frame, drawtour runs twice.
        if (isdrawtour)
        {
            isdrawtour = false;
            drawtour(true);
            return;
        }
        // Applies only the oldest queued status this frame, in arrival order; for example, three
        // queued statuses take three frames. Ids 1 to 4 go to the quarterfinals, 5 and 6 to the
        // semifinals and 7 to the final; other ids are removed without effect. The label's color
        // is not changed, so a status written after a winner keeps the winner's yellow.
        if (this.stautsmatch.Count > 0)
        {
            StatusMatch statusm = this.stautsmatch[0] as StatusMatch;
            int idm = statusm.idmatch;
            string mes = statusm.status;
            this.stautsmatch.RemoveAt(0);
            if (idm == 1)
            {
                this.statusQuarterfinals01.GetComponent<UILabel>().text = mes;
            }
            if (idm == 2)
            {
                this.statusQuarterfinals02.GetComponent<UILabel>().text = mes;
            }
            if (idm == 3)
            {
                this.statusQuarterfinals03.GetComponent<UILabel>().text = mes;
            }
            if (idm == 4)
            {
                this.statusQuarterfinals04.GetComponent<UILabel>().text = mes;
            }
            if (idm == 5)
            {
                this.statusSemifinal01.GetComponent<UILabel>().text = mes;
            }
            if (idm == 6)
            {
                this.statusSemifinal02.GetComponent<UILabel>().text = mes;
            }
            if (idm == 7)
            {
                this.statusFinal.GetComponent<UILabel>().text = mes;
            }
        }
        // The flag is cleared before the switch, so a step other than 5, 6 or 7 is dropped without
        // starting any countdown.
        if (ShareNetWork.isnextmatch)
        {
            ShareNetWork.isnextmatch = false;
            switch (ShareNetWork.istepnextmatch)
            {
                case 5:
                    StartCoroutine(joinsemifinal01());
                    break;
                case 6:
                    StartCoroutine(joinsemifinal02());
                    break;
                case 7:
                    StartCoroutine(joinfinal());
                    break;
            }
        }
    }
    
    /// <summary>
    /// Final countdown with stage 2: it runs the same six one-second steps with the
    /// chungketbatdausau prefix, then sets dangdautranfinaltour, seats finalmatch's two players
    /// directly, and loads the scene chosen by the opponent's ishero flag.
    /// ShareNetWork.player.table and both final players must be set by then.
    /// </summary>
    private IEnumerator joinfinal()
    {
        AudioTour.volumebackground = 0.25F;
        AudioTour.numsound.Add("100");
        ShareNetWork.stagetournament = 2;
        this.sBack.SetActive(false);
        ShareNative.textFbOther = null;
        statusFinal.GetComponent<UILabel>().text = UnityPluginForWindowsPhone.VN.trandaubatdau;
        lbWait.GetComponent<UILabel>().text = UnityPluginForWindowsPhone.VN.chungketbatdausau + "6s...";
        yield return new WaitForSeconds(1f);
        AudioTour.volumebackground = 1F;
        AudioTour.numsound.Add("0");
        lbWait.GetComponent<UILabel>().text = UnityPluginForWindowsPhone.VN.chungketbatdausau + "5s...";
        yield return new WaitForSeconds(1f);
        lbWait.GetComponent<UILabel>().text = UnityPluginForWindowsPhone.VN.chungketbatdausau + "4s...";
        yield return new WaitForSeconds(1f);
        lbWait.GetComponent<UILabel>().text = UnityPluginForWindowsPhone.VN.chungketbatdausau + "3s...";
        yield return new WaitForSeconds(1f);
        lbWait.GetComponent<UILabel>().text = UnityPluginForWindowsPhone.VN.chungketbatdausau + "2s...";
        yield return new WaitForSeconds(1f);
        lbWait.GetComponent<UILabel>().text = UnityPluginForWindowsPhone.VN.chungketbatdausau + "1s...";
        yield return new WaitForSeconds(1f);
        // dangdautranfinaltour is set only here, after the final countdown and before the table is
        // filled.
        ShareNetWork.dangdautranfinaltour = true;
        if (!taobanthanhcong)
        {
            ShareNetWork.session.setnullUDP();
        }
        taobanthanhcong = false;
        // Seats are added to whatever Listlayer already holds; the goi87id0type4 branch in Update
        // is where a new, empty Table is created.
        ShareNetWork.player.table.Listlayer.Add(ShareNetWork.player.tournament.finalmatch.player1);
        ShareNetWork.player.table.Listlayer.Add(ShareNetWork.player.tournament.finalmatch.player2);
        for (int j = 0; j < ShareNetWork.player.table.Listlayer.Count; j++)
        {
            if (ShareNetWork.player.table.Listlayer[j].nick.Equals(ShareNetWork.player.nick))
            {
                ShareNetWork.player.table.you = ShareNetWork.player.table.Listlayer[j];
            }
            else
            {
                ShareNetWork.player.table.sale = ShareNetWork.player.table.Listlayer[j];
            }
        }
        // Together with the next check, an ishero opponent both marks the computer-opponent state
        // and loads GamePlayBrimeZaComputerScene; other opponents go to GamePlayScene.
        if (ShareNetWork.player.table.sale.ishero)
        {
            isdangchoivoivirtual = true;
            ShareNetWork.virfirstturn = true;
            PlayerPrefs.SetInt("loadvirdata", 0);
        }
        if (ShareNetWork.player.table.sale.ishero)
        {
            OfflineBrimeZaLoadingControl.vaoscene = true;
            OfflineBrimeZaLoadingControl.vaosceneluon = false;
            AutoFade.LoadLevel("GamePlayBrimeZaComputerScene", 0.5F, 0.2F, Color.clear);
        }
        else
        {
            LoadingControl.vaoscene = true;
            LoadingControl.vaosceneluon = false;
            AutoFade.LoadLevel("GamePlayScene", 0.5F, 0.2F, Color.clear);
        }
    }
    /// <summary>
    /// Second semifinal countdown with stage 1 and the banke2tbatdausau prefix; its first step uses
    /// a different suffix from the other countdowns, and it then seats semifinal02's players the
    /// same way joinfinal seats the final.
    /// </summary>
    private IEnumerator joinsemifinal02()
    {
        AudioTour.volumebackground = 0.25F;
        AudioTour.numsound.Add("100");
        ShareNetWork.stagetournament = 1;
        this.sBack.SetActive(false);
        ShareNative.textFbOther = null;
        statusSemifinal02.GetComponent<UILabel>().text = UnityPluginForWindowsPhone.VN.trandaubatdau;
        lbWait.GetComponent<UILabel>().text = UnityPluginForWindowsPhone.VN.banke2tbatdausau + "6s nữa...";
        yield return new WaitForSeconds(1f);
        AudioTour.volumebackground = 1F;
        AudioTour.numsound.Add("0");
        lbWait.GetComponent<UILabel>().text = UnityPluginForWindowsPhone.VN.banke2tbatdausau + "5s...";
        yield return new WaitForSeconds(1f);
        lbWait.GetComponent<UILabel>().text = UnityPluginForWindowsPhone.VN.banke2tbatdausau + "4s...";
        yield return new WaitForSeconds(1f);
        lbWait.GetComponent<UILabel>().text = UnityPluginForWindowsPhone.VN.banke2tbatdausau + "3s...";
        yield return new WaitForSeconds(1f);
        lbWait.GetComponent<UILabel>().text = UnityPluginForWindowsPhone.VN.banke2tbatdausau + "2s...";
        yield return new WaitForSeconds(1f);
        lbWait.GetComponent<UILabel>().text = UnityPluginForWindowsPhone.VN.banke2tbatdausau + "1s...";
        yield return new WaitForSeconds(1f);
        // Same UDP rule as the other joins: reset unless taobanthanhcong was set, then clear it.
        if (!taobanthanhcong)
        {
            ShareNetWork.session.setnullUDP();
        }
        taobanthanhcong = false;
        ShareNetWork.player.table.Listlayer.Add(ShareNetWork.player.tournament.semifinal02.player1);
        ShareNetWork.player.table.Listlayer.Add(ShareNetWork.player.tournament.semifinal02.player2);
        for (int j = 0; j < ShareNetWork.player.table.Listlayer.Count; j++)
        {
            if (ShareNetWork.player.table.Listlayer[j].nick.Equals(ShareNetWork.player.nick))
            {
                ShareNetWork.player.table.you = ShareNetWork.player.table.Listlayer[j];
            }
            else
            {
                ShareNetWork.player.table.sale = ShareNetWork.player.table.Listlayer[j];
            }
        }
        if (ShareNetWork.player.table.sale.ishero)
        {
            isdangchoivoivirtual = true;
            ShareNetWork.virfirstturn = true;
            PlayerPrefs.SetInt("loadvirdata", 0);
        }
        if (ShareNetWork.player.table.sale.ishero)
        {
            OfflineBrimeZaLoadingControl.vaoscene = true;
            OfflineBrimeZaLoadingControl.vaosceneluon = false;
            AutoFade.LoadLevel("GamePlayBrimeZaComputerScene", 0.5F, 0.2F, Color.clear);
        }
        else
        {
            LoadingControl.vaoscene = true;
            LoadingControl.vaosceneluon = false;
            AutoFade.LoadLevel("GamePlayScene", 0.5F, 0.2F, Color.clear);
        }
    }
    /// <summary>
    /// First semifinal countdown with stage 1 and the banke1tbatdausau prefix; after six seconds it
    /// seats semifinal01's players and loads the scene chosen by the opponent's ishero flag.
    /// </summary>
    private IEnumerator joinsemifinal01()
    {
        AudioTour.volumebackground = 0.25F;
        AudioTour.numsound.Add("100");
        ShareNetWork.stagetournament = 1;
        this.sBack.SetActive(false);
        ShareNative.textFbOther = null;
        statusSemifinal01.GetComponent<UILabel>().text = UnityPluginForWindowsPhone.VN.trandaubatdau;
        lbWait.GetComponent<UILabel>().text = UnityPluginForWindowsPhone.VN.banke1tbatdausau + "6s...";
        yield return new WaitForSeconds(1f);
        AudioTour.volumebackground = 1F;
        AudioTour.numsound.Add("0");
        lbWait.GetComponent<UILabel>().text = UnityPluginForWindowsPhone.VN.banke1tbatdausau + "5s...";
        yield return new WaitForSeconds(1f);
        lbWait.GetComponent<UILabel>().text = UnityPluginForWindowsPhone.VN.banke1tbatdausau + "4s...";
        yield return new WaitForSeconds(1f);
        lbWait.GetComponent<UILabel>().text = UnityPluginForWindowsPhone.VN.banke1tbatdausau + "3s...";
        yield return new WaitForSeconds(1f);
        lbWait.GetComponent<UILabel>().text = UnityPluginForWindowsPhone.VN.banke1tbatdausau + "2s...";
        yield return new WaitForSeconds(1f);
        lbWait.GetComponent<UILabel>().text = UnityPluginForWindowsPhone.VN.banke1tbatdausau + "1s...";
        yield return new WaitForSeconds(1f);
        // Same UDP rule as the other joins: reset unless taobanthanhcong was set, then clear it.
        if (!taobanthanhcong)
        {
            ShareNetWork.session.setnullUDP();
        }
        taobanthanhcong = false;
        ShareNetWork.player.table.Listlayer.Add(ShareNetWork.player.tournament.semifinal01.player1);
        ShareNetWork.player.table.Listlayer.Add(ShareNetWork.player.tournament.semifinal01.player2);
        for (int j = 0; j < ShareNetWork.player.table.Listlayer.Count; j++)
        {
            if (ShareNetWork.player.table.Listlayer[j].nick.Equals(ShareNetWork.player.nick))
            {
                ShareNetWork.player.table.you = ShareNetWork.player.table.Listlayer[j];
            }
            else
            {
                ShareNetWork.player.table.sale = ShareNetWork.player.table.Listlayer[j];
            }
        }
        if (ShareNetWork.player.table.sale.ishero)
        {
            isdangchoivoivirtual = true;
            ShareNetWork.virfirstturn = true;
            PlayerPrefs.SetInt("loadvirdata", 0);
        }
        if (ShareNetWork.player.table.sale.ishero)
        {
            OfflineBrimeZaLoadingControl.vaoscene = true;
            OfflineBrimeZaLoadingControl.vaosceneluon = false;
            AutoFade.LoadLevel("GamePlayBrimeZaComputerScene", 0.5F, 0.2F, Color.clear);
        }
        else
        {
            LoadingControl.vaoscene = true;
            LoadingControl.vaosceneluon = false;
            AutoFade.LoadLevel("GamePlayScene", 0.5F, 0.2F, Color.clear);
        }
    }
    /// <summary>
    /// Listener callback that only raises a flag; the redraw happens in the next Update, and
    /// several calls before that frame lead to one redraw.
    /// </summary>
    public void doneviewtour()
    {
        isdrawtour = true;
    }
    /// <summary>
    /// Listener callback that queues a status for Update to apply later; the queue is created in
    /// Start before setViewTour registers this object, so callbacks routed through that
    /// registration find it ready.
    /// </summary>
    public void viewstatusmatch(int idmatch, string mess)
    {
        stautsmatch.Add(new StatusMatch(idmatch, mess));
    }
}
