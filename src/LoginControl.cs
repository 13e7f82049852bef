/*
 * Runs the login screen: it resets shared network and match state when enabled, picks an
 * auto-login or a remembered login path, and builds login or register messages that go out through
 * ShareNetWork.session. Before each send it registers itself as the listener for login, register,
 * update-version and reconnect replies. Those listener callbacks only store values and raise
 * flags. Update polls the flags every frame and does the visible work: showing dialogs, handling
 * timeouts, sending a UDP heartbeat and loading the next scene. DisButton and EnableButton bracket
 * each request, so the buttons stay blocked until a reply, a timeout or a dialog choice releases
 * them.
 */
using LitJson;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityPluginForWindowsPhone;

/// <summary>
/// Each listener interface method below is a callback target that the login and register methods
/// register on session.itsMessenger. None of them touches UI objects directly; the outcome is left
/// in fields or on ShareNetWork for Update to act on.
/// </summary>
public class LoginControl : MonoBehaviour , disvaolaiListner, loginListener, reconnectstartgameListener, reconnectstartgamecase2Listener, reconnectstartgamecase4Listener, registerListener, updateversionListener
{

    /// <summary>
    /// Scene objects assigned in the Inspector. The code only switches them with SetActive, reads
    /// their UIInput or UILabel components, or toggles their BoxCollider.
    /// </summary>
    public GameObject FrameLogin;
    public GameObject FrameMenu;
    public GameObject ScrollMenu;
    public GameObject DialogLoginUser;
    public GameObject ButtonLogin;
    public GameObject DialogSignUp;
    public GameObject LogoPublic;

    public GameObject Bottom;
    public GameObject TopTotalMoney;


    public GameObject Note;
    public GameObject NoteBut;

    public GameObject sBack; 
    public GameObject sQuit;
    public GameObject sBotton;
    public GameObject sPivotBotton;

    public GameObject DialogPlayOffline;
    public GameObject DialogInvite;
    public GameObject DialogInviteTatTay;


    public GameObject ackcontrol;

    public GameObject sButtonFace;
    public GameObject sButtonUser;
    public GameObject sButtonQuest;
    public GameObject sButtonGoogle;
    public GameObject sButtonDialogQuest;
    public GameObject sButtonDialogFace;

    public GameObject sUserName;
    public GameObject sPass;
    public GameObject sRUserName;
    public GameObject sRPass;
    public GameObject sRRePass;

    public GameObject PanelLoading;
    public GameObject sFrameDialogReconnect;
    public GameObject sDialogQuit;
  

    public GameObject sTroGiup;
    public GameObject sShare;
    public GameObject sDialogUpdate;

    public GameObject PanelBaotri;
    public GameObject tvminbaotri;
    public GameObject sButtonLogin;
    public GameObject sButtonRegister;

    /// <summary>
    /// Replaced by the link passed to doneupdateversion. CallYesUpdate falls back to a store URL
    /// only when this is empty.
    /// </summary>
    string linkupdate = "http://game-updates.example/";
    float logintime = -1f;
    /// <summary>
    /// The "no" defaults stay if reading SystemInfo in Start throws. versioncode is appended to the
    /// channel, as "channel:19", in every login and register header.
    /// </summary>
    string devicename = "no", devicemodel = "no", osname = "no", versioncode = "19";

    /// <summary>
    /// Time.time stamps for running requests. A value of -1 means no timer is running; Update
    /// compares Time.time minus the stamp against 10, 20 or 23 seconds.
    /// </summary>
    private float last_timeregister = 0;
    private float last_timelogin = 0;
    private float last_timereconnectyes = 0;
    /// <summary>
    /// Tournament and table ids read from prefs by sendInfofromPref while a login message is built.
    /// After a successful login, both being 0 or more switches the message to the match-ended text.
    /// </summary>
    private int tableidloadpref = -1, touridloadpref = -1, idtournamentpref = -1;

    /// <summary>
    /// isreconnectyes is raised by doWWW after connectServer succeeds, and Update clears it on
    /// connect or after 20 s. isbaotri makes the maintenance panel open only once.
    /// </summary>
    private bool isreconnectyes = false, isNote = false, isbaotri = false;
    /// <summary>
    /// Guards the scene changes in Update, so GamePlayScene or Tournament is loaded once, not on
    /// every frame the condition holds.
    /// </summary>
    private bool isvaolaidi = false;
    private bool isvaoscenetournamentdi = false;
    private bool isexceptionregister = false;
    private bool isnotconnected = false;

    private bool iscallloginuser = false;

    private bool isplayreconnectvirtualuser = false;

    private bool isupdateversion = false;

    /// <summary>
    /// Set by the listener callbacks and by GetTexture, and consumed in Update. isloadAvatar asks
    /// Update to fetch the avatar before declaring success.
    /// </summary>
    private bool isLoginSucess = false, isLoginException = false, isloadAvatar = false;

    /// <summary>
    /// The login path in progress. falsestylelogin clears all four, then one is set, so a
    /// successful reconnect in Update knows which request to resend.
    /// </summary>
    private bool isLoginFace = false;
    private bool isloginuser = false;
    private bool isregister = false;
    private bool isloginquest = false;

    /// <summary>
    /// Raised in Start when a stored login style exists. Update calls CallAutoLogin once the
    /// connection is up, then clears it.
    /// </summary>
    private bool issansanglogin = false;

    /// <summary>
    /// True while the loading panel raised in Awake waits for ShareNetWork.isdoccongxong. Update
    /// releases it when the flag turns true or after 20 s.
    /// </summary>
    private bool ischuadocxongcong = false;
    private string messExceptionLogin = "";
    private string messLoginSuccess = "";

    private string iddevice;
    private string messregisterexception = "";
    /// <summary>
    /// Caption and description text passed to the share feed in CallShare.
    /// </summary>
    private string cap = VN.duongcohuyenao;
    private string des = VN.gamebiadinhcao;
    /// <summary>
    /// -1 makes Update send the first heartbeat on the first frame after login; after that, one is
    /// sent every 2 s.
    /// </summary>
    private float lasttimeudpsyn = 0;
    private float last_autologin = 0;
    private float last_doccong = 0;

    /// <summary>
    /// Hides the three modal dialogs. Callers run it before opening one, so at most one of them is
    /// visible.
    /// </summary>
    void closedialog()
    {
        sFrameDialogReconnect.SetActive(false);
        sDialogQuit.SetActive(false);
        sDialogUpdate.SetActive(false);
    }
    void Awake()
    {
        // If the shared ShareNetWork.isdoccongxong flag is not yet set, the screen starts locked
        // behind the loading panel. Update is what unlocks it.
        ischuadocxongcong = false;

        if (!ShareNetWork.isdoccongxong)
        {
            ischuadocxongcong = true;
            last_doccong = Time.time;
            PanelLoading.SetActive(true);
            DisButton();
        }
       
    }

    // Use this for initialization
    void Start()
    {
        // Start runs once per instance, after the OnEnable reset. Only this method decides whether
        // the stored auto-login style is used.
        Provider.setprovider(1);
        issansanglogin = false;
        last_autologin = -1;
        // Device info goes into every login header. If SystemInfo throws, the exception is dropped
        // and the "no" defaults are sent.
        try
        {
            devicename = SystemInfo.deviceName;
            devicemodel = SystemInfo.deviceModel;
            osname = SystemInfo.operatingSystem;
        }
        catch (System.Exception)
        {

        }
        // Auto-login runs only when a style was stored and isBackLogin is still false. The panel
        // then stays up until Update calls CallAutoLogin after connecting, or until its 12 s
        // timeout.
        if (PlayerPrefs.GetInt("stylelogin") > 0 && !ShareNetWork.isBackLogin)
        {
            issansanglogin = true;
            PanelLoading.SetActive(true);

            DisButton();
            last_autologin = Time.time;
        }
        isbaotri = false;
        // Once isBackLogin is true, later Start calls in this run skip the stored style.
        // OnEnable's iSettingLogin switch is what picks a path instead.
        ShareNetWork.isBackLogin = true;
    }
    void OnEnable()
    {
        // Clears all state a previous match or session may have left on the shared statics, so
        // reconnect data from an old game cannot trigger the scene loads in Update.
        ShareNetWork.resetpck();
        // Counters of heartbeat messages 105 sent and received. The send side is incremented in
        // Update.
        ShareNetWork.gui105 = ShareNetWork.nhan105 = 0;
        lasttimeudpsyn = -1;
        if (ShareNetWork.player!=null)
        {
            ShareNetWork.player.numvaolai = 0;
            ShareNetWork.player.iswaitvaolai = false;
        }
       
        ShareNative.textFb2 = null;
        ShareNative.textFbOther = null;

        ShareNetWork.vaoscenetournament = false;

        ShareNetWork.newarc = null;
        ShareNetWork.newpos = null;
        ShareNetWork.reconnewarc = null;
        ShareNetWork.reconnewpos = null;
        ShareNetWork.sposx = null;
        ShareNetWork.sposy = null;
        ShareNetWork.singame = null;
        ShareNetWork.guigoitin5roi = false;
        ShareNetWork.startgamenum = -1;
        Messenger.resetvalue();
        logintime = Time.time;
        last_timereconnectyes = -1;
        iddevice = SystemInfo.deviceUniqueIdentifier;
        // Queues sound id "10" into the shared list, the same way the button handlers queue "3"
        // and "0".
        ListAudio.numsound.Add("10");
        ListAudio.volumebackground = 0.5f;
        last_timeregister = -1;
        tableidloadpref = -1;
        touridloadpref = -1;
        idtournamentpref = -1;
        last_timelogin = -1;
        isreconnectyes = false;
        isLoginSucess = false;
        isupdateversion = false;
        isLoginException = false;
        ShareNetWork.isLogin = false;
        ShareNetWork.isshowinvitefriend = false;
        ShareNetWork.ishoanthanhmoiban = false;
        ShareNetWork.isinvitecommit = false;
        ShareNetWork.isvuacongtieninvite = false;
        ShareNetWork.datainvitefriend = string.Empty;
        ShareNetWork.virtualuser = false;
        isexceptionregister = false;
        isloadAvatar = false;
        isLoginFace = false;
        isvaolaidi = false;
        isvaoscenetournamentdi = false;
        isloginuser = false;
        isregister = false;
        iscallloginuser = false;
        isnotconnected = false;
        isplayreconnectvirtualuser = false;
        ShareNetWork.iApps = 0;
        ShareNetWork.addxp = 0;
        PanelLoading.SetActive(false);
        EnableButton();
        DialogInvite.SetActive(false);
        DialogInviteTatTay.SetActive(false);
        EnableButton();
        // iSettingLogin chooses the path to run on return to this screen: 1 Facebook login, 2 the
        // user dialog, 3 guest login, and 4 does nothing. It is reset to 0, so the choice applies
        // only once.
        if (ShareNetWork.isBackLogin && ShareNetWork.iSettingLogin > 0)
        {
            if (ShareNetWork.iSettingLogin == 1)
            {
                CallLoginFace();
            }
            else if (ShareNetWork.iSettingLogin == 2)
            {
                CallDialogLoginUser();
            }
            else if (ShareNetWork.iSettingLogin == 3)
            {
                CallLoginQuest();
            }
            else if (ShareNetWork.iSettingLogin == 4)
            {

            }
            ShareNetWork.iSettingLogin = 0;
        }
        // Offline play counters survive restarts in PlayerPrefs. The money is stored as a string,
        // so Convert.ToInt32 throws a FormatException if the stored text is not numeric.
        ShareNetWork.numplayofflinenotlogin = PlayerPrefs.GetInt("numplayofflinenotlogin", 0);
        ShareNetWork.moneyusingplayoffline = System.Convert.ToInt32(PlayerPrefs.GetString("moneyusingplayoffline", "0"));
        // loginnote 1 means remember the credentials. isNote then decides whether Update writes
        // the typed name and password to prefs on success.
        if (PlayerPrefs.GetInt("loginnote") == 1)
        {
            isNote = true;
            Note.SetActive(true);
            NoteBut.SetActive(false);
        }
        else
        {
            Note.SetActive(false);
            NoteBut.SetActive(true);
            isNote = false;
        }

        // Prefills the login fields from stored values. An empty stored string leaves the field as
        // it is.
        if (!PlayerPrefs.GetString("loginname").Equals(string.Empty))
        {
            sUserName.GetComponent<UIInput>().value = PlayerPrefs.GetString("loginname");
        }

        if (!PlayerPrefs.GetString("loginpass").Equals(string.Empty))
        {
            sPass.GetComponent<UIInput>().value = PlayerPrefs.GetString("loginpass");
        }

        // Slides sBotton to the pivot's world position over one second each time the screen is
        // enabled.
        iTween.MoveTo(sBotton, new Vector3(sPivotBotton.transform.position.x, sPivotBotton.transform.position.y, sPivotBotton.transform.position.z), 1f);
    }
    /// <summary>
    /// Clears every login path flag before a new attempt sets exactly one of them.
    /// </summary>
    void falsestylelogin()
    {
        isloginquest = false;
        isLoginFace = false;
        isloginuser = false;
        isregister = false;
    }
    void CallAutoLogin()
    {

        // The stored values line up with what each path saves: CallLoginFace stores 1,
        // CallLoginQuest stores 2, and a successful user login stores 3 in Update. Any other value
        // sends nothing, and the loading panel waits for the 12 s timeout in Update.
        if (PlayerPrefs.GetInt("stylelogin") == 1)
        {
            CallLoginFace();
        }
        else if (PlayerPrefs.GetInt("stylelogin") == 2)
        {
            CallLoginQuest();
        }
        else if (PlayerPrefs.GetInt("stylelogin") == 3)
        {
            // Style 3 needs both a stored name and a password. If either is missing, the UI is
            // released at once instead of sending an empty login.
            if (!PlayerPrefs.GetString("loginname").Equals(string.Empty) && !PlayerPrefs.GetString("loginpass").Equals(string.Empty))
            {
                CallLoginToServer(PlayerPrefs.GetString("loginname"), PlayerPrefs.GetString("loginpass"));
            }
            else
            {
                EnableButton();
                PanelLoading.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Uses the same three-way check as the login methods. With no network, it shows a message.
    /// With network but no session, or while disconnect is set, it opens the reconnect dialog.
    /// Otherwise it sends message 1 after the 2 s delay of CallSendMessenger.
    /// </summary>
    void CallLayCong()
    {
        if (ShareNetWork.IsConnected())
        {
            if (ShareNetWork.session != null && !ShareNetWork.disconnect)
            {
                Message mes = new Message(1);
                myIO.writeByte(1, mes);
                myIO.writeString(ShareNetWork.channel + ":" + versioncode, mes);
                StartCoroutine(CallSendMessenger(mes));
            }
            else
            {
                isnotconnected = true;
                PanelLoading.SetActive(false);
               
                closedialog();
                sFrameDialogReconnect.SetActive(true);
            }
        }
        else
        {
            PublicControl.tvmessage = VN.chuaketnoimangvuilongketnoidesudung;
            PublicControl.iscallmessage = true;
            EnableButton();
            PanelLoading.SetActive(false);
        }
    }
    // Update is called once per frame
    void Update()
    {
        // Releases the loading state raised in Awake as soon as ShareNetWork reports
        // isdoccongxong.
        if (ShareNetWork.isdoccongxong && ischuadocxongcong)
        {
            ischuadocxongcong = false;
            PanelLoading.SetActive(false);
            EnableButton();
        }
        // Fallback: after 20 s without the flag, the panel is released anyway so the screen is not
        // stuck.
        if ((Time.time - last_doccong) >20 && !ShareNetWork.isdoccongxong&& ischuadocxongcong)
        {
            last_doccong = Time.time;
            ischuadocxongcong = false;
            PanelLoading.SetActive(false);
            EnableButton();
        }
        // The pending auto-login waits for a live connection. It fires once because the flag is
        // cleared first.
        if (issansanglogin && !ShareNetWork.disconnect && ShareNetWork.isConnect)
        {
            issansanglogin = false;
            CallAutoLogin();
        }
        // After 12 s the auto-login UI is unlocked. The request itself is not cancelled, so a late
        // reply can still log in.
        if ((last_autologin>0) && ((Time.time - last_autologin) > 12))
        {
            last_autologin = -1;
            PanelLoading.SetActive(false);
            EnableButton();
        }
        // Heartbeat: every 2 s while logged in, message 105 with the user id and byte 1 is sent
        // over UDP, and gui105 is counted.
        if (lasttimeudpsyn < 0 || (Time.time - lasttimeudpsyn) > 2)
        {
            if (ShareNetWork.session != null && ShareNetWork.player != null && ShareNetWork.isLogin)
            {
                lasttimeudpsyn = Time.time;
                ShareNetWork.gui105++;
                Message message = new Message(105);
                myIO.writeInt(ShareNetWork.player.userid, message);
                myIO.writeByte(1, message);
                ShareNetWork.session.sendMessageUDP(message, 0);
            }
        }

        // A reconnect attempt that has not connected within 20 s is abandoned, and the buttons
        // come back.
        if (isreconnectyes && (Time.time - last_timereconnectyes) > 20)
        {
            last_timereconnectyes = -1;
            isreconnectyes = false;
            closedialog();
            EnableButton();
           PanelLoading.SetActive(false);
        }
        // After a successful reconnect, the request is resent on the path that was in progress.
        // Registration rereads the sign-up fields. User login uses only the stored name and
        // password, which exist only if remembering was on. Otherwise it simply unlocks the UI.
        if (ShareNetWork.isConnect && isreconnectyes)
        {
            isreconnectyes = false;
            PublicControl.tvmessage = VN.ketnoithanhcong;
            PublicControl.iscallmessage = true;
            isnotconnected = false;
            sFrameDialogReconnect.SetActive(false);
            PanelLoading.SetActive(false);
            if (isregister)
            {


                CallRegisterToServer(sRUserName.GetComponent<UIInput>().value.ToString(), sRPass.GetComponent<UIInput>().value.ToString(), sRRePass.GetComponent<UIInput>().value.ToString());
            }
            else if (isLoginFace)
            {
                CallLoginFace();
            }
            else if (isloginquest)
            {
                CallLoginQuest();
            }
            else if (isloginuser)
            {
                if (!PlayerPrefs.GetString("loginname").Equals(string.Empty) && !PlayerPrefs.GetString("loginpass").Equals(string.Empty))
                {
                    CallLoginToServer(PlayerPrefs.GetString("loginname"), PlayerPrefs.GetString("loginpass"));
                }
                else
                {
                    EnableButton();
                    PanelLoading.SetActive(false);
                }
            }


        }
        // Login timeout: 23 s after a send without an answer, the reconnect dialog opens. The
        // buttons stay disabled until that dialog is answered or Escape is pressed.
        if (last_timelogin>0 && (Time.time - last_timelogin) > 23)
        {
            last_timelogin = -1;
            closedialog();
            DisButton();
            PanelLoading.SetActive(false);
            sFrameDialogReconnect.SetActive(true);
        }

        // Maintenance notice, shown once. The label joins ShareNetWork.timebaotri with the
        // VN.phutnua suffix.
        if (ShareNetWork.baotri == 1 && !isbaotri)
        {
            isbaotri = true;
            DisButton();
            PanelLoading.SetActive(false);
            tvminbaotri.GetComponent<UILabel>().text = ShareNetWork.timebaotri + VN.phutnua;
            PanelBaotri.SetActive(true);
        }

        // Reconnect into a running match needs four things: donevaolai has set iswaitvaolai, a
        // reconnect callback has set numvaolai to 19 or 17, ShareNetWork.ssl matches this player's
        // nick, and the scene has not been loaded yet. This if/else chain runs at most one of the
        // scene-changing branches per frame.
        if (ShareNetWork.player != null && ShareNetWork.player.iswaitvaolai && !isvaolaidi && ShareNetWork.player.numvaolai != 0 && ShareNetWork.ssl!=null && ShareNetWork.ssl.Equals(ShareNetWork.player.nick))
        {
            isvaolaidi = true;
            ShareNetWork.isLogin = true;
            if (isLoginFace)
            {
                StartCoroutine(GetTexture(ShareNetWork.player.nick, 128, 128));
                
            }
            LoadingControl.vaoscene = true;
            LoadingControl.vaosceneluon = true;
            ShareNetWork.timevaogameplay = Time.time;
            Application.LoadLevel("GamePlayScene");
        }
        else
        {
            // Entered when the shared vaoscenetournament flag is set after login.
            // isvaoscenetournamentdi keeps the fade from being started twice.
            if (ShareNetWork.player != null && ShareNetWork.vaoscenetournament && !isvaoscenetournamentdi)
            {
                isvaoscenetournamentdi = true;
                AutoFade.LoadLevel("Tournament", 0.5f, 0.2f, Color.clear);
            }
            else
            {
                // Set by playwithuservirtual. The table it built is played in the
                // computer-opponent scene.
                if (isplayreconnectvirtualuser)
                {
                    isplayreconnectvirtualuser = false;
                    ShareNetWork.isLogin = true;

                    OfflineBrimeZaLoadingControl.vaoscene = true;
                    OfflineBrimeZaLoadingControl.vaosceneluon = true;
                    AutoFade.LoadLevel("GamePlayBrimeZaComputerScene", 0.5f, 0.2f, Color.clear);
                }
                else
                {
                    // A version update reply locks the screen behind the update dialog. Only
                    // CallNoUpdate or CallYesUpdate leaves it.
                    if (isupdateversion)
                    {
                        isupdateversion = false;
                        PanelLoading.SetActive(false);
                        DisButton();
                        closedialog();
                        sDialogUpdate.SetActive(true);
                    }
                    if (isexceptionregister)
                    {
                        isexceptionregister = false;
                        last_timelogin = -1;
                        EnableButton();
                        PublicControl.tvmessage = messregisterexception;
                        PublicControl.iscallmessage = true;
                    }
                    // The else below belongs only to this check. A register error and a success
                    // can therefore both be handled in the same frame, but a login error blocks
                    // success handling for that frame.
                    if (isLoginException)
                    {
                        isLoginException = false;
                        last_timelogin = -1;
                        EnableButton();
                        PanelLoading.SetActive(false);
                        PublicControl.tvmessage = messExceptionLogin;
                        PublicControl.iscallmessage = true;
                    }

                    else
                    {
                        // isLoginSucess comes from exceptionvaolai or from GetTexture, not from
                        // doneLogin. The null check on player keeps it from running before
                        // doneLogin has stored the player.
                        if (isLoginSucess && ShareNetWork.player != null)
                        {
                            sDialogQuit.SetActive(false);

                            // Saves what is in the input fields, not what was sent. For guest or
                            // Facebook logins these may be empty or stale strings.
                            if (isNote)
                            {
                                PlayerPrefs.SetString("loginname", sUserName.GetComponent<UIInput>().value.ToString());
                                PlayerPrefs.SetString("loginpass", sPass.GetComponent<UIInput>().value.ToString());
                            }
                            // Only the user path stores its style here. The Facebook and guest
                            // paths store theirs when sending, before any reply.
                            if (isloginuser)
                            {
                                isloginuser = false;
                                PlayerPrefs.SetInt("stylelogin", 3);
                            }
                            // Offline spending is charged once a login succeeds. For example,
                            // moneys 120 with 150 spent gives -30, which is clamped to 0 and sent
                            // as a long in message 79. Both counters are then zeroed and written
                            // back to prefs.
                            if (ShareNetWork.moneyusingplayoffline > 0)
                            {
                                ShareNetWork.player.moneys -= ShareNetWork.moneyusingplayoffline;
                                if (ShareNetWork.player.moneys < 0)
                                {
                                    ShareNetWork.player.moneys = 0;
                                }
                                Message mes = new Message(79);
             
                                myIO.writeLong(ShareNetWork.player.moneys, mes);
                                ShareNetWork.session.sendMessageTCP(mes);
                                ShareNetWork.moneyusingplayoffline = 0;
                                ShareNetWork.numplayofflinenotlogin = 0;
                                PlayerPrefs.SetInt("numplayofflinenotlogin", ShareNetWork.numplayofflinenotlogin);
                                PlayerPrefs.SetString("moneyusingplayoffline", string.Empty+ShareNetWork.moneyusingplayoffline);
                            }
                            // Clears all login and sign-up fields so the next visit starts empty.
                            // Remembered values come back only from prefs in OnEnable.
                            sUserName.GetComponent<UIInput>().value = string.Empty;
                            sPass.GetComponent<UIInput>().value = string.Empty;
                            sRUserName.GetComponent<UIInput>().value = string.Empty;
                            sRPass.GetComponent<UIInput>().value = string.Empty;
                            sRRePass.GetComponent<UIInput>().value = string.Empty;
                            EnableButton();
                            ButtonLogin.SetActive(true);
                            sQuit.SetActive(true);
                            sTroGiup.SetActive(true);

                            DialogLoginUser.SetActive(false);
                            DialogSignUp.SetActive(false);
                            sBack.SetActive(false);

                            isLoginSucess = false;
                            FrameLogin.SetActive(false);
                            // On the first successful login on this install, chaygamelandau is 0.
                            // The flag is set and the help scene is loaded instead of the menu.
                            if (PlayerPrefs.GetInt("chaygamelandau", 0) == 0)
                            {
                                PlayerPrefs.SetInt("chaygamelandau",1);
                                PanelLoading.SetActive(true);
                                AutoFade.LoadLevel("GamePlayHelpScene", 0.5f, 0.2f, Color.clear);
                            }
                            else
                            {
                                PanelLoading.SetActive(false);
                                // Both pref ids being 0 or more means a stored table or tournament
                                // was sent in the login. That case gets the match-ended text
                                // instead of the server's welcome message.
                                if (tableidloadpref >= 0 && touridloadpref >= 0)
                                {
                                    PublicControl.tvmessage = VN.trandaucuabandaketthuc;
                                    PublicControl.iscallmessage = true;
                                }
                                else
                                {
                                    PublicControl.tvmessage = messLoginSuccess;
                                    PublicControl.iscallmessage = true;
                                }
                                FrameMenu.SetActive(true);
                                ScrollMenu.SetActive(true);
                                Bottom.SetActive(true);
                                TopTotalMoney.SetActive(true);

                            }
                        }
                        else
                        {
                            // isloadAvatar comes from exceptionvaolai on the Facebook path.
                            // GetTexture later sets isLoginSucess, so success is handled on a
                            // later frame, once the avatar is loaded.
                            if (isloadAvatar)
                            {
                                isloadAvatar = false;
                                if (isLoginFace)
                                {
                                    StartCoroutine(GetTexture(ShareNetWork.player.nick, 128, 128));
                                }
                            }

                            // Back button
                            else
                            {
                                    // Escape is handled in priority order: first close the
                                    // reconnect dialog, then back out of the login or sign-up
                                    // dialog, and otherwise ask to quit. The quit prompt is not
                                    // shown during maintenance.
                                    if (Input.GetKeyDown(KeyCode.Escape))
                                    {
                                        if (isnotconnected)
                                        {
                                            isnotconnected = false;
                                            sFrameDialogReconnect.SetActive(false);
                                            EnableButton();
                                        }
                                      
                                        else
                                        {
                                            if (iscallloginuser || isregister)
                                            {
                                                iscallloginuser = false;
                                                isregister = false;
                                                CallBack();
                                            }
                                            else
                                            {
                                            if (ShareNetWork.baotri == 1)
                                            {
                                                return;
                                            }
                                            DisButton();
                                            closedialog();
                                            sDialogQuit.SetActive(true);
                                        }
                                        }
                                    }
                                
                            }
                        }
                    }
                }
            }
        }
       
    }

    /// <summary>
    /// Downloads the profile picture for uid and waits until the download ends. It loads the image
    /// into a new w×h texture kept in ShareNative.textFb2, then sets isLoginSucess. The flag is set
    /// whether or not the download returned an image.
    /// </summary>
    IEnumerator GetTexture(string uid, int w, int h)
    {

        WWW url = new WWW("https://graph.facebook.com/" + uid + "/picture?height=135&type=normal&width=135");
        yield return url;
       
        ShareNative.textFb2 = new Texture2D(w, h, TextureFormat.DXT1, false);

        url.LoadImageIntoTexture(ShareNative.textFb2);
        isLoginSucess = true;
    }

    /// <summary>
    /// Button handler. It sends the typed name and password; CallLoginToServer does all the checks.
    /// </summary>
    public void CallLogin()
    {
        ListAudio.numsound.Add("3");
        DisButton();
        CallLoginToServer(sUserName.GetComponent<UIInput>().value.ToString(), sPass.GetComponent<UIInput>().value.ToString());
    }
    /// <summary>
    /// An empty name or password is rejected locally, with no message sent and no timer started.
    /// Otherwise the 23 s timer starts and the user path is marked before the connection check.
    /// </summary>
    public void CallLoginToServer(string uid, string pass)
    {
        ListAudio.numsound.Add("3");
        if (uid.Equals(string.Empty) || pass.Equals(string.Empty))
        {
            PublicControl.tvmessage = VN.tendangnhaphoacmatkhaukoderong;
            PublicControl.iscallmessage = true;
            EnableButton();
            PanelLoading.SetActive(false);
        }
        else
        {
            last_timelogin = Time.time;
            falsestylelogin();
            isloginuser = true;
            DisButton();
            if (ShareNetWork.IsConnected())
            {
                if (ShareNetWork.session != null && !ShareNetWork.disconnect)
                {
                    PanelLoading.SetActive(true);

                    // Login message 1 layout: byte 1, "channel:version", the client info string,
                    // "ENG", byte 0, the device id, uid, pass, then four ints from
                    // sendInfofromPref. The guest and Facebook variants differ in the first byte
                    // and in the credential strings.
                    Message mes = new Message(1);
                    myIO.writeByte(1, mes);
                    myIO.writeString(ShareNetWork.channel + ":" + versioncode, mes);
                    myIO.writeString("androideng" + ":" + devicename + ":" + devicemodel + ":" + osname, mes);
                    myIO.writeString("ENG", mes);
                    myIO.writeByte(0, mes);
                    myIO.writeString(iddevice, mes);
                    myIO.writeString(uid, mes);
                    myIO.writeString(pass, mes);

                    sendInfofromPref(mes);
                    // Listeners are registered before the delayed send, so a reply cannot arrive
                    // before this object is registered to receive it.
                    ShareNetWork.session.itsMessenger.setLoginListener(this);
                    ackcontrol.SetActive(true);


                    ShareNetWork.session.itsMessenger.setUpdateVersionListener(this);
                    ShareNetWork.session.itsMessenger.setDisVaoLaiListener(this);
                    ShareNetWork.session.itsMessenger.setReConnectStartGameListener(this);
                    ShareNetWork.session.itsMessenger.setReConnectStartGameCase4Listener(this);
                    ShareNetWork.session.itsMessenger.setReConnectStartGameCase2Listener(this);
                    StartCoroutine(CallSendMessenger(mes));
                }
                else
                {
                    isnotconnected = true;
                    PanelLoading.SetActive(false);
             
                    closedialog();
                    sFrameDialogReconnect.SetActive(true);
                }
            }
            else
            {
                PublicControl.tvmessage = VN.chuaketnoimangvuilongketnoidesudung;
                PublicControl.iscallmessage = true;
                EnableButton();
                PanelLoading.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Waits 2 s and then sends. ShareNetWork.session is read only at send time, so it must still
    /// be non-null after the wait.
    /// </summary>
    IEnumerator CallSendMessenger(Message message)
    {
        yield return new WaitForSeconds(2.0f);
        ShareNetWork.session.sendMessageTCP(message);
    }
    /// <summary>
    /// Throttles registration to one attempt per 10 s. For example, a send at t=100 blocks a second
    /// one at t=105, and allows one at t=111. isregister is set even when throttled, so Escape
    /// still backs out of the sign-up form.
    /// </summary>
    public void CallRegister()
    {
        ListAudio.numsound.Add("3");
        falsestylelogin();
        isregister = true;
        if (last_timeregister == -1 || (last_timeregister > 0 && (Time.time - last_timeregister) > 10))
        {
            last_timeregister = Time.time;
            last_timelogin = Time.time;
            
        DisButton();
        CallRegisterToServer(sRUserName.GetComponent<UIInput>().value.ToString(), sRPass.GetComponent<UIInput>().value.ToString(), sRRePass.GetComponent<UIInput>().value.ToString());

        }
        else
        {
            EnableButton();
            PublicControl.tvmessage = VN.vuilongthuchienlaithaotacsau10s;
            PublicControl.iscallmessage = true;
        }
    }
    /// <summary>
    /// Register message 3 layout: byte 0, "channel:version", the client info string, "ENG", the
    /// device id, uid, pass, repass. There are no pref ints and no extra byte. It is sent at once,
    /// not through the 2 s delay.
    /// </summary>
    public void CallRegisterToServer(string uid, string pass, string repass)
    {
        if (ShareNetWork.IsConnected())
        {
            if (ShareNetWork.session != null && !ShareNetWork.disconnect)
            {
                Message mes = new Message(3);
                myIO.writeByte(0, mes);
                myIO.writeString(ShareNetWork.channel + ":" + versioncode, mes);
                myIO.writeString("androideng" + ":" + devicename + ":" + devicemodel + ":" + osname, mes);
                myIO.writeString("ENG", mes);
                myIO.writeString(iddevice, mes);
                myIO.writeString(uid, mes);
                myIO.writeString(pass, mes);
                myIO.writeString(repass, mes);

                ShareNetWork.session.itsMessenger.setLoginListener(this);
                ackcontrol.SetActive(true);
                ShareNetWork.session.itsMessenger.setUpdateVersionListener(this);
                ShareNetWork.session.itsMessenger.setRegisterListener(this);
                ShareNetWork.session.itsMessenger.setDisVaoLaiListener(this);
                ShareNetWork.session.itsMessenger.setReConnectStartGameListener(this);
                ShareNetWork.session.itsMessenger.setReConnectStartGameCase4Listener(this);
                ShareNetWork.session.itsMessenger.setReConnectStartGameCase2Listener(this);

                ShareNetWork.session.sendMessageTCP(mes);
            }
            else
            {
                // The reconnect dialog opens without hiding the loading panel or clearing the
                // register timer. If no reconnect happens, the 23 s check in Update runs again.
                DisButton();
                isnotconnected = true;
                closedialog();
                sFrameDialogReconnect.SetActive(true);
            }
        }
        else
        {
            EnableButton();
            PanelLoading.SetActive(false);
            PublicControl.tvmessage = VN.chuaketnoimangvuilongketnoidesudung;
            PublicControl.iscallmessage = true;
        }

    }
    /// <summary>
    /// Setting iscallloginuser makes Escape and CallQuit return to the main buttons through
    /// CallBack instead of offering to quit.
    /// </summary>
    public void CallDialogLoginUser()
    {
        ListAudio.numsound.Add("0");
        falsestylelogin();
        iscallloginuser = true;
        DialogLoginUser.SetActive(true);
        ButtonLogin.SetActive(false);
        sBack.SetActive(true);
        sQuit.SetActive(false);
        sTroGiup.SetActive(false);
    }
    /// <summary>
    /// Marking isregister lets Escape leave the sign-up form. It also makes a successful reconnect
    /// resend the registration.
    /// </summary>
    public void CallDialogSignUp()
    {
        ListAudio.numsound.Add("0");
        falsestylelogin();
        isregister = true;
        DialogLoginUser.SetActive(false);
        DialogSignUp.SetActive(true);
    }
    /// <summary>
    /// Guest login: the style is stored as 2 before any reply. The message uses first byte 2 and
    /// carries no name or password. Any exception is caught and dropped, and the 23 s timer set
    /// above still runs.
    /// </summary>
    public void CallLoginQuest()
    {
        ListAudio.numsound.Add("3");
        last_timelogin = Time.time;
        try
        {
            falsestylelogin();
            isloginquest = true;
            if (ShareNetWork.IsConnected())
            {
                if (ShareNetWork.session != null && !ShareNetWork.disconnect)
                {
                    isLoginFace = false;
                    PlayerPrefs.SetInt("stylelogin", 2);
                    DisButton();
                    PanelLoading.SetActive(true);
                    Message mes = new Message(1);
                    myIO.writeByte(2, mes);
                    myIO.writeString(ShareNetWork.channel + ":" + versioncode, mes);
                    myIO.writeString("androideng" + ":" + devicename + ":" + devicemodel + ":" + osname, mes);
                    myIO.writeString("ENG", mes);
                    myIO.writeByte(0, mes);
                    myIO.writeString(iddevice, mes);
                    sendInfofromPref(mes);
                    ShareNetWork.session.itsMessenger.setLoginListener(this);
                    ackcontrol.SetActive(true);


                    ShareNetWork.session.itsMessenger.setUpdateVersionListener(this);
                    ShareNetWork.session.itsMessenger.setDisVaoLaiListener(this);
                    ShareNetWork.session.itsMessenger.setReConnectStartGameListener(this);
                    ShareNetWork.session.itsMessenger.setReConnectStartGameCase4Listener(this);
                    ShareNetWork.session.itsMessenger.setReConnectStartGameCase2Listener(this);
                    StartCoroutine(CallSendMessenger(mes));
                }
                else
                {
                    DisButton();
                    isnotconnected = true;
                    PanelLoading.SetActive(false);
                  
                    closedialog();
                    sFrameDialogReconnect.SetActive(true);
                }
            }
            else
            {
                EnableButton();
                PanelLoading.SetActive(false);
                PublicControl.tvmessage = VN.chuaketnoimangvuilongketnoidesudung;
                PublicControl.iscallmessage = true;
            }
        }
        catch (System.Exception)
        {
            
        }
    }

    /// <summary>
    /// Before reconnecting, doWWW refreshes the port from ShareNetWork.porturl.
    /// </summary>
    public void CallYesReconnect()
    {
        ListAudio.numsound.Add("3");
        StartCoroutine(doWWW());
    }

    /// <summary>
    /// The fetched text is split on ':' and the second part is parsed as the port. For example,
    /// "host:5000" gives 5000. Text without ':' or with a non-numeric part keeps the old port. On
    /// success, Update takes over by watching isreconnectyes.
    /// </summary>
    IEnumerator doWWW()
    {
        string url = ShareNetWork.porturl;
        WWW www = new WWW(url);
        yield return www;
        if (www != null && www.text != null && !www.text.Equals(string.Empty))
        {
            string[] parts = www.text.Split(':');
            int newport;
            if (parts.Length > 1 && int.TryParse(parts[1], out newport))
            {
                ShareNetWork.port = newport;
            }
        }
        Debug.Log("port = " + ShareNetWork.port);
        if (ShareNetWork.connectServer())
        {
            isreconnectyes = true;
            Debug.Log("ket noi server thanh cong");
            last_timereconnectyes = Time.time;
            isnotconnected = false;
            sFrameDialogReconnect.SetActive(false);
            PanelLoading.SetActive(true);
        }
        else
        {
            PublicControl.tvmessage = VN.ketnoithatbai;
            PublicControl.iscallmessage = true;
        }
    }
    /// <summary>
    /// Dismisses the reconnect dialog without reconnecting. A later request fails the same
    /// connection check again.
    /// </summary>
    public void CallNoReConnect()
    {
        ListAudio.numsound.Add("3");
        isnotconnected = false;
        sFrameDialogReconnect.SetActive(false);
        EnableButton();
    }

    /// <summary>
    /// The Facebook path stores style 1 and starts the SDK through a new Face bound to this
    /// controller. The login message itself is built in CallLoginFaceToServer from the uid and name
    /// it is given.
    /// </summary>
    public void CallLoginFace()
    {
        ListAudio.numsound.Add("3");
        last_timelogin = Time.time;
        
        falsestylelogin();
        isLoginFace = true;

        if (ShareNetWork.IsConnected())
        {
            if (ShareNetWork.session != null && !ShareNetWork.disconnect)
            {

                PlayerPrefs.SetInt("stylelogin", 1);
                DisButton();
                PanelLoading.SetActive(true);

                ShareNative.face = new Face(this);
                ShareNative.face.CallFBInit();
            }
            else
            {
                DisButton();
                isnotconnected = true;
                PanelLoading.SetActive(false);
              
                closedialog();
                sFrameDialogReconnect.SetActive(true);
            }
        }
        else
        {
            EnableButton();
            PanelLoading.SetActive(false);
            PublicControl.tvmessage = VN.chuaketnoimangvuilongketnoidesudung;
            PublicControl.iscallmessage = true;
        }
    }

   
    /// <summary>
    /// Same layout as message 1 with first byte 0, carrying uid and name in place of credentials.
    /// There is no connection check here, so session must be non-null when it is called.
    /// </summary>
    public void CallLoginFaceToServer(string uid, string name)
    {

        Message mes = new Message(1);

        myIO.writeByte(0, mes);
        myIO.writeString(ShareNetWork.channel + ":" + versioncode, mes);
        myIO.writeString("androideng" + ":" + devicename + ":" + devicemodel + ":" + osname, mes);
        myIO.writeString("ENG", mes);
        myIO.writeByte(0, mes);
        myIO.writeString(iddevice, mes);
        myIO.writeString(uid, mes);
        myIO.writeString(name, mes);

        sendInfofromPref(mes);
        ShareNetWork.session.itsMessenger.setLoginListener(this);
        ackcontrol.SetActive(true);

        ShareNetWork.session.itsMessenger.setUpdateVersionListener(this);
        ShareNetWork.session.itsMessenger.setDisVaoLaiListener(this);

        ShareNetWork.session.itsMessenger.setReConnectStartGameListener(this);
        ShareNetWork.session.itsMessenger.setReConnectStartGameCase4Listener(this);
        ShareNetWork.session.itsMessenger.setReConnectStartGameCase2Listener(this);
        StartCoroutine(CallSendMessenger(mes));
    }
    /// <summary>
    /// Turns off remembering. Already stored names and passwords stay in prefs; only future saves
    /// stop.
    /// </summary>
    public void CallNoteBut()
    {
        ListAudio.numsound.Add("3");
        Note.SetActive(false);
        NoteBut.SetActive(true);
        PlayerPrefs.SetInt("loginnote", 0);
        isNote = false;
    }
    /// <summary>
    /// Turns on remembering, persisted as loginnote 1 for OnEnable to read.
    /// </summary>
    public void CallNote()
    {
        ListAudio.numsound.Add("3");
        Note.SetActive(true);
        NoteBut.SetActive(false);
        PlayerPrefs.SetInt("loginnote", 1);
        isNote = true;
    }
    /// <summary>
    /// Restores the main login buttons and hides every sub-dialog. Unlike the Escape path, it does
    /// not clear isregister.
    /// </summary>
    void CallBack()
    {
        ListAudio.numsound.Add("3");
        iscallloginuser = false;
        closedialog();
        EnableButton();
        ButtonLogin.SetActive(true);
        sQuit.SetActive(true);
        sTroGiup.SetActive(true);

        DialogLoginUser.SetActive(false);
        sDialogUpdate.SetActive(false);
        DialogSignUp.SetActive(false);
        sBack.SetActive(false);
    }
    /// <summary>
    /// Same priority as the Escape handler in Update, but without the maintenance check. A sign-up
    /// form that is open with only isregister set still gets the quit dialog.
    /// </summary>
    void CallQuit()
    {
        ListAudio.numsound.Add("3");
        if (isnotconnected)
        {
            isnotconnected = false;
            sFrameDialogReconnect.SetActive(false);
            EnableButton();
        }
        
        else
        {
            if (iscallloginuser)
            {
                CallBack();
            }
            
            else
            {
                DisButton();
                closedialog();
                sDialogQuit.SetActive(true);
            }
        }
    }
    public void CallYes()
    {
        ListAudio.numsound.Add("3");
        Application.Quit();
    }
    /// <summary>
    /// Opens the link from doneupdateversion, or the default store link if it is empty, then quits
    /// the app.
    /// </summary>
    public void CallYesUpdate()
    {
        ListAudio.numsound.Add("3");
        if (linkupdate.Equals(string.Empty)) linkupdate = "https://play.google.com/store/apps/details?id=com.example.game";
        Application.OpenURL(linkupdate);
        Application.Quit();
    }
    public void CallNo()
    {
        ListAudio.numsound.Add("3");
        EnableButton();
        sDialogQuit.SetActive(false);
    }
    public void CallNoUpdate()
    {
        ListAudio.numsound.Add("3");
        EnableButton();
        sDialogUpdate.SetActive(false);
    }

    /// <summary>
    /// shopstick holds ':'-separated entries of the form "id&amp;flag". The first entry whose flag
    /// is 1 sets idstick; for example, "4&amp;0:7&amp;1" gives idstick 7. The flag conversion is
    /// outside the try, so a malformed flag throws out of doneLogin; a bad id is dropped. This only
    /// stores data, and the UI reacts once isLoginSucess is set.
    /// </summary>
    public virtual void doneLogin(Player player, string mess)
    {
        ShareNetWork.player = player;
        for (int i = 0; i < ShareNetWork.player.shopstick.Split(':').Length; i++)
        {
            if (System.Convert.ToInt16(player.shopstick.Split(':')[i].Split('&')[1]) == 1)
            {
                try
                {
                    ShareNetWork.player.idstick = System.Convert.ToInt16(player.shopstick.Split(':')[i].Split('&')[0]);
                }
                catch (System.Exception)
                {

                }
                break;
            }
        }
        ShareNetWork.isLogin = true;
        messLoginSuccess = mess;
    }

    /// <summary>
    /// Stores the server text. Update shows it and clears the login timer on the next frame.
    /// </summary>
    public virtual void exceptionLogin(string mess)
    {
        isLoginException = true;
        messExceptionLogin = mess;
    }

    /// <summary>
    /// Blocks taps on all eleven screen buttons by disabling their BoxColliders; EnableButton
    /// reverses exactly this set.
    /// </summary>
    void DisButton()
    {
        sButtonFace.GetComponent<BoxCollider>().enabled = false;
        sButtonUser.GetComponent<BoxCollider>().enabled = false;
        sButtonQuest.GetComponent<BoxCollider>().enabled = false;
        sButtonGoogle.GetComponent<BoxCollider>().enabled = false;
        sButtonDialogQuest.GetComponent<BoxCollider>().enabled = false;
        sButtonDialogFace.GetComponent<BoxCollider>().enabled = false;
        sTroGiup.GetComponent<BoxCollider>().enabled = false;
        sShare.GetComponent<BoxCollider>().enabled = false;
        sQuit.GetComponent<BoxCollider>().enabled = false;
        sButtonLogin.GetComponent<BoxCollider>().enabled = false;
        sButtonRegister.GetComponent<BoxCollider>().enabled = false;
    }

    void EnableButton()
    {
        sButtonFace.GetComponent<BoxCollider>().enabled = true;
        sButtonUser.GetComponent<BoxCollider>().enabled = true;
        sButtonQuest.GetComponent<BoxCollider>().enabled = true;
        sButtonGoogle.GetComponent<BoxCollider>().enabled = true;
        sButtonDialogQuest.GetComponent<BoxCollider>().enabled = true;
        sButtonDialogFace.GetComponent<BoxCollider>().enabled = true;
        sTroGiup.GetComponent<BoxCollider>().enabled = true;
        sShare.GetComponent<BoxCollider>().enabled = true;
        sQuit.GetComponent<BoxCollider>().enabled = true;
        sButtonLogin.GetComponent<BoxCollider>().enabled = true;
        sButtonRegister.GetComponent<BoxCollider>().enabled = true;
    }

    /// <summary>
    /// Unlocks the screen when the Facebook step does not complete. The Facebook path flag stays
    /// set.
    /// </summary>
    internal void CallCancelLoginFace()
    {
        PanelLoading.SetActive(false);
        EnableButton();
    }

    /// <summary>
    /// One of the four conditions Update checks before loading GamePlayScene for a reconnect.
    /// </summary>
    public virtual void donevaolai()
    {
        ShareNetWork.player.iswaitvaolai = true;
    }

    /// <summary>
    /// Rebuilds the table for a match against a virtual user and attaches it to the local player.
    /// Each seat whose nick equals the player's becomes you, and every other seat becomes sale. For
    /// example, if nick2 matches, then you is player 2 and sale is player 1. Update then loads the
    /// computer scene.
    /// </summary>
    public virtual void playwithuservirtual(int tourid, int tableid, long money, bool simple, int userid1, string nick1, string name1, long xp1, int login1, int idstick1, int userid2, string nick2, string name2, long xp2, int login2, int idstick2)
    {
        ShareNetWork.temptable = new Table();

        ShareNetWork.temptable.money = money;
        ShareNetWork.temptable.tableId = tableid;
        ShareNetWork.temptable.tourid = tourid;
        ShareNetWork.temptable.simple = simple;
        ShareNetWork.player.table = ShareNetWork.temptable;
        ShareNetWork.player.table.money = money;
        ShareNetWork.tempplayer1 = new Player(userid1, nick1, name1, xp1, login1, idstick1);
        ShareNetWork.tempplayer2 = new Player(userid2, nick2, name2, xp2, login2, idstick2);
        ShareNetWork.player.table.Listlayer.Add(ShareNetWork.tempplayer1);
        ShareNetWork.player.table.Listlayer.Add(ShareNetWork.tempplayer2);
        for (int i = 0; i < ShareNetWork.player.table.Listlayer.Count; i++)
        {
            if (ShareNetWork.player.table.Listlayer[i].nick.Equals(ShareNetWork.player.nick))
            {
                ShareNetWork.player.table.you = ShareNetWork.player.table.Listlayer[i];
            }
            else
            {
                ShareNetWork.player.table.sale = ShareNetWork.player.table.Listlayer[i];
            }
        }
        ShareNetWork.virtualuser = true;
        isplayreconnectvirtualuser = true;
    }

    #region ma moi

    /// <summary>
    /// On this reply, the Facebook path first fetches the avatar through isloadAvatar; every other
    /// path is marked successful at once.
    /// </summary>
    public virtual void exceptionvaolai()
    {
        if (isLoginFace)
        {
            isloadAvatar = true;
        }
        else
        {
            isLoginSucess = true;
        }
    }
    /// <summary>
    /// Reconnect state for a match that is in progress. A reply for another nick clears
    /// Messenger.isrecv17 and is ignored. Otherwise the shot, cue and ball data are copied onto
    /// ShareNetWork, and numvaolai is set to 19, one of the conditions for the GamePlayScene load
    /// in Update.
    /// </summary>
    public virtual void donereconnectstartgamecase2(string sml, string ssl, string ml, string sl, string tc, bool sishootable, bool sisnewshot, int hostplayerin, float sxtimeline, bool hasshoted, bool spenalty, int sfirstmove, bool spenaltyadv, int sfirstmoveadv, int tourid, int tableid, long money, bool simple, int userid1, string nick1, string name1, long xp1, int login1, int idstick1, int userid2, string nick2, string name2, long xp2, int login2, int idstick2, int isaftershot, double dx, double dy, double dz, double hitx, double hity, double power, double cuex, double cuey, int[] newpos, double[] newarc)
    {
        if (!ssl.Equals(ShareNetWork.player.nick))
        {
            Messenger.isrecv17 = false;
            return;
        }
        // Clears these three receive flags on Messenger before the new game state is copied in.
        Messenger.isrecvforshootball = Messenger.isrecvforcallhole = Messenger.isrecvforxinthua = false;
        ShareNetWork.sml = sml;
        ShareNetWork.sl = sl;
        ShareNetWork.ml = ml;
        ShareNetWork.tc = tc;
        ShareNetWork.sishootable = sishootable;
        ShareNetWork.sisnewshot = sisnewshot;
        ShareNetWork.sxtimeline = sxtimeline;
        ShareNetWork.hostplayerin = hostplayerin;
        ShareNetWork.hasshoted = hasshoted;
        ShareNetWork.spenalty = spenalty;
        ShareNetWork.sfirstmove = sfirstmove;
        ShareNetWork.sfirstmoveadv = sfirstmoveadv;
        ShareNetWork.spenaltyadv = spenaltyadv;
        ShareNetWork.temptable = new Table();

        ShareNetWork.temptable.money = money;
        ShareNetWork.temptable.tableId = tableid;
        ShareNetWork.temptable.tourid = tourid;
        ShareNetWork.temptable.simple = simple;
        ShareNetWork.player.table = ShareNetWork.temptable;
        ShareNetWork.tempplayer1 = new Player(userid1, nick1, name1, xp1, login1, idstick1);
        ShareNetWork.tempplayer2 = new Player(userid2, nick2, name2, xp2, login2, idstick2);
        ShareNetWork.player.table.Listlayer.Add(ShareNetWork.tempplayer1);
        ShareNetWork.player.table.Listlayer.Add(ShareNetWork.tempplayer2);
        for (int i = 0; i < ShareNetWork.player.table.Listlayer.Count; i++)
        {
            if (ShareNetWork.player.table.Listlayer[i].nick.Equals(ShareNetWork.player.nick))
            {
                ShareNetWork.player.table.you = ShareNetWork.player.table.Listlayer[i];
            }
            else
            {
                ShareNetWork.player.table.sale = ShareNetWork.player.table.Listlayer[i];
            }
        }
        ShareNetWork.isaftershot = isaftershot;
        ShareNetWork.dx = dx;
        ShareNetWork.dy = dy;
        ShareNetWork.dz = dz;
        ShareNetWork.hitx = hitx;
        ShareNetWork.hity = hity;
        ShareNetWork.power = power;
        ShareNetWork.cuex = cuex;
        ShareNetWork.cuey = cuey;
        ShareNetWork.reconnewpos = newpos;
        ShareNetWork.reconnewarc = newarc;
        ShareNetWork.ssl = ssl;
        ShareNetWork.player.numvaolai = 19;
    }
    public virtual void donereconnectstartgamecase4(string sml, string ssl, string ml, string sl, string tc, bool sishootable, bool sisnewshot, int hostplayerin, float sxtimeline, float[] sposx, float[] sposy, int[] singame, bool[] ssmallball, bool[] sbigball, bool spenalty, int sfirstmove, bool spenaltyadv, int sfirstmoveadv, int snbih, int[] slocalbih, bool sselectballforfirstplayer, bool sselectballforsecondplayer, bool sendgameplayer1, bool sendgameplayer2, bool sisselectball, int slocalballfirsttouch, bool localnewballinhole, bool localball0inhole, bool localball8inhole, int localnumberballinwall, bool localsmallballinwall, bool localbigballinwall, int tourid, int tableid, long money, bool simple, int userid1, string nick1, string name1, long xp1, int login1, int userid2, string nick2, string name2, long xp2, int login2)
    {
    }
    /// <summary>
    /// Fuller reconnect variant: besides shot data, it copies ball positions, pocketed balls, group
    /// choices and hole selection. Seats are assigned by nick as in playwithuservirtual, and
    /// numvaolai is set to 17.
    /// </summary>
    public virtual void donereconnectstartgame(string sml, string ssl, string ml, string sl, string tc, bool sishootable, bool sisnewshot, int hostplayerin, float sxtimeline, double[] sposx, double[] sposy, int[] singame, bool[] ssmallball, bool[] sbigball, bool spenalty, int sfirstmove, bool spenaltyadv, int sfirstmoveadv, int snbih, int[] slocalbih, bool sselectballforfirstplayer, bool sselectballforsecondplayer, bool sendgameplayer1, bool sendgameplayer2, bool sisselectball, int slocalballfirsttouch, bool localnewballinhole, bool localball0inhole, bool localball8inhole, int localnumberballinwall, bool localsmallballinwall, bool localbigballinwall, bool localselectholehasball, bool localselectholehasbigball, bool localselectholehassmallball, int tourid, int tableid, long money, bool simple, int userid1, string nick1, string name1, long xp1, int login1, int idstick1, int userid2, string nick2, string name2, long xp2, int login2, int idstick2, int isaftershot, double dx, double dy, double dz, double hitx, double hity, double power, double cuex, double cuey, int hshr, bool ishr)
    {
        if (!ssl.Equals(ShareNetWork.player.nick))
        {
            Messenger.isrecv17 = false;
            return;
        }
        Messenger.isrecvforshootball = Messenger.isrecvforcallhole = Messenger.isrecvforxinthua = false;
        ShareNetWork.sml = sml;
        ShareNetWork.sl = sl;
        ShareNetWork.ml = ml;
        ShareNetWork.tc = tc;
        ShareNetWork.sishootable = sishootable;
        ShareNetWork.sisnewshot = sisnewshot;
        ShareNetWork.sxtimeline = sxtimeline;
        ShareNetWork.hostplayerin = hostplayerin;
        ShareNetWork.sposx = sposx;
        ShareNetWork.sposy = sposy;
        ShareNetWork.singame = singame;
        ShareNetWork.ssmallball = ssmallball;
        ShareNetWork.sbigball = sbigball;
        ShareNetWork.spenalty = spenalty;
        ShareNetWork.sfirstmove = sfirstmove;
        ShareNetWork.sfirstmoveadv = sfirstmoveadv;
        ShareNetWork.spenaltyadv = spenaltyadv;
        ShareNetWork.snbih = snbih;
        ShareNetWork.slocalbih = slocalbih;
        ShareNetWork.sselectballforfirstplayer = sselectballforfirstplayer;
        ShareNetWork.sselectballforsecondplayer = sselectballforsecondplayer;
        ShareNetWork.sendgameplayer1 = sendgameplayer1;
        ShareNetWork.sendgameplayer2 = sendgameplayer2;
        ShareNetWork.sisselectball = sisselectball;
        ShareNetWork.slocalballfirsttouch = slocalballfirsttouch;
        ShareNetWork.localnewballinhole = localnewballinhole;
        ShareNetWork.localball0inhole = localball0inhole;
        ShareNetWork.localball8inhole = localball8inhole;
        ShareNetWork.localnumberballinwall = localnumberballinwall;
        ShareNetWork.localsmallballinwall = localsmallballinwall;
        ShareNetWork.localbigballinwall = localbigballinwall;
        ShareNetWork.localselectholehasball = localselectholehasball;
        ShareNetWork.localselectholehasbigball = localselectholehasbigball;
        ShareNetWork.localselectholehassmallball = localselectholehassmallball;
        ShareNetWork.temptable = new Table();

        ShareNetWork.temptable.money = money;
        ShareNetWork.temptable.tableId = tableid;
        ShareNetWork.temptable.tourid = tourid;
        ShareNetWork.temptable.simple = simple;
        ShareNetWork.player.table = ShareNetWork.temptable;
        ShareNetWork.tempplayer1 = new Player(userid1, nick1, name1, xp1, login1, idstick1);
        ShareNetWork.tempplayer2 = new Player(userid2, nick2, name2, xp2, login2, idstick2);
        ShareNetWork.player.table.Listlayer.Add(ShareNetWork.tempplayer1);
        ShareNetWork.player.table.Listlayer.Add(ShareNetWork.tempplayer2);
        for (int i = 0; i < ShareNetWork.player.table.Listlayer.Count; i++)
        {
            if (ShareNetWork.player.table.Listlayer[i].nick.Equals(ShareNetWork.player.nick))
            {
                ShareNetWork.player.table.you = ShareNetWork.player.table.Listlayer[i];
            }
            else
            {
                ShareNetWork.player.table.sale = ShareNetWork.player.table.Listlayer[i];
            }
        }
        ShareNetWork.isaftershot = isaftershot;
        ShareNetWork.dx = dx;
        ShareNetWork.dy = dy;
        ShareNetWork.dz = dz;
        ShareNetWork.hitx = hitx;
        ShareNetWork.hity = hity;
        ShareNetWork.power = power;
        ShareNetWork.cuex = cuex;
        ShareNetWork.cuey = cuey;
        ShareNetWork.hasselectholerecv = hshr;
        ShareNetWork.isselectholerecv = ishr;
        ShareNetWork.ssl = ssl;
        ShareNetWork.player.numvaolai = 17;
    }

    /// <summary>
    /// Update shows this message on the next frame and clears the login timer that CallRegister
    /// started.
    /// </summary>
    public virtual void exceptionRegister(string mess)
    {
        isexceptionregister = true;
        messregisterexception = mess;
    }

    /// <summary>
    /// Update opens the update dialog; CallYesUpdate then opens this link.
    /// </summary>
    public virtual void doneupdateversion(string link)
    {
        isupdateversion = true;
        linkupdate = link;
    }

    #endregion

    /// <summary>
    /// Appends four ints in fixed order: tour id, table id, simple, tournament id. The tour and
    /// table ids are also kept in fields, so the success handling can choose the match-ended
    /// message.
    /// </summary>
    void sendInfofromPref(Message mes)
    {
        touridloadpref = ShareNative.LoadTouridFromPref();
        tableidloadpref = ShareNative.LoadTableidFromPref();
        idtournamentpref = ShareNative.LoadIdTournamentFromPref();

        myIO.writeInt(touridloadpref, mes);
        myIO.writeInt(tableidloadpref, mes);
        myIO.writeInt(ShareNative.LoadSimpleFromPref(), mes);
        myIO.writeInt(idtournamentpref, mes);
    }
    /// <summary>
    /// The offline dialog keeps the other buttons blocked until CallCloseDialogOffline.
    /// </summary>
    public void CallPlayOffline()
    {

        DisButton();
        DialogPlayOffline.SetActive(true);
    }
    /// <summary>
    /// Without a login, offline games are capped at 10. Each one adds 50 to the spent money,
    /// persisted right away; for example, three games give 150, charged after the next successful
    /// login.
    /// </summary>
    public void CallComPlay()
    {
        if (ShareNetWork.numplayofflinenotlogin < 10)
        {
            ShareNetWork.numplayofflinenotlogin++;
            PlayerPrefs.SetInt("numplayofflinenotlogin", ShareNetWork.numplayofflinenotlogin);
            ShareNetWork.moneyusingplayoffline += 50;
            PlayerPrefs.SetString("moneyusingplayoffline", string.Empty + ShareNetWork.moneyusingplayoffline);
            AutoFade.LoadLevel("GamePlayLowAIComputerScene", 0.5f, 0.2f, Color.clear);
        }
        else
        {
            PublicControl.tvmessage = VN.bancandangnhapdetieptucchoi;
            PublicControl.iscallmessage = true;
        }
    }
    /// <summary>
    /// Same limit and charge as CallComPlay, but loads the other computer scene.
    /// </summary>
    public void Call2Play()
    {
        if (ShareNetWork.numplayofflinenotlogin < 10)
        {
            ShareNetWork.numplayofflinenotlogin++;
            PlayerPrefs.SetInt("numplayofflinenotlogin", ShareNetWork.numplayofflinenotlogin);
            ShareNetWork.moneyusingplayoffline += 50;
            PlayerPrefs.SetString("moneyusingplayoffline", string.Empty + ShareNetWork.moneyusingplayoffline);
            AutoFade.LoadLevel("GamePlayComputerScene", 0.5f, 0.2f, Color.clear);
        }
        else
        {
            PublicControl.tvmessage = VN.bancandangnhapdetieptucchoi;
            PublicControl.iscallmessage = true;
        }
    }
    public void CallCloseDialogOffline()
    {
        DialogPlayOffline.SetActive(false);
        EnableButton();
    }

    public void CallTroGiup()
    {
        ListAudio.numsound.Add("3");
        AutoFade.LoadLevel("TroGiup", 0.5f, 0.2f, Color.clear);
    }

    /// <summary>
    /// Reuses an existing Face to post the feed. Otherwise it creates one with the share arguments
    /// and initializes it.
    /// </summary>
    public void CallShare()
    {
        ListAudio.numsound.Add("3");
        if (ShareNative.face != null)
        {
            ShareNative.face.CallFBFeed(cap, des, "http://media.example:8086/adicons/banner/quang-cao_shareface.jpg");
        }
        else
        {
            ShareNative.face = new Face(this,true,cap,des, "http://media.example:8086/adicons/banner/quang-cao_shareface.jpg");
            ShareNative.face.CallFBInit();
        }
    }
}
