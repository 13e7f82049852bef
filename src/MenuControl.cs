using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityPluginForWindowsPhone;
using System;
using LitJson;
/// <summary>
/// Main menu controller; it also receives server callbacks for bonus spins, logout and the
/// online-player count. Those callbacks only set flags, and Update acts on them later.
/// </summary>
public class MenuControl : MonoBehaviour, bonusnumspinListener, logoutListener, songuoionlineListener {
    /// <summary>
    /// Mailbox tab hint read by other screens: 0 when unread info items exist, 2 when unread
    /// promotion items exist, and 1 (the reset value) otherwise. Promotions are counted after info
    /// items, so 2 wins when both kinds are unread.
    /// </summary>
    public static int numinbox = 1;

    public GameObject FrameButtonInvite, FrameDialogInvite, FrameMenu, FrameTour, ScrollMenu, ScrollTour, FrameLogin, FrameSimple, ScrollSimple, LogoPublic;
    public GameObject FrameLoading;
    public GameObject Next, Prev, pivotselect, pivotunselect, sSelectStyle, sSelectOffline;
    public GameObject ViewCamera, Simple, Tour, Luckybox, Challenge, BoxColiderScroll;
    public GameObject PublicBottom, PublicTotalMoney, FrameLuckyBox, FrameDialogOffline;
    public GameObject sAllProfile, sShareGame, sMailBox, sNews, tvNews;
    public GameObject sShop, sRank;
    public GameObject DialogInvite, DialogInviteTatTay;
    public GameObject sProfile, tvMoney, tvJewel, tvName, tvLevel, sAvatar, sBlue;
    public GameObject scrolltour, scrollsimple;
    public GameObject pivotscrollsimple, pivotscrolltour;
    public Sprite spritedefault;
    private TextAsset srcachievement;
    private int currView, countnews;
    private bool isShowTour;
    private bool isLogout, isStart, isSimple, iscall8ball, isbonussimspin;
    private bool isshowdialogoffline;
    private bool isdangvaosimpleplay, isdangvaotournament;
    public static bool isrefreshinbox, isreconnectdi;
    private float last_timebackgame, last_timeplaysimple, last_timenewsbox, last_timeplaytour;
    private int idnewbox;

    public GameObject sHopthu, sCaiDat, sAddGold, sAddJewel, sXepHang, sCuaHang, ssProfile;

    void Start() {
        currView = 0;
        FrameDialogOffline.SetActive(false);
        FrameLogin.SetActive(false);
        LogoPublic.SetActive(true);
        Next.SetActive(true);
        Prev.SetActive(true);

        // The achievement table is loaded from the bundled JSON only once and kept in the shared
        // list, so returning to the menu does not rebuild or duplicate it.
        if (ShareNetWork.arrthanhtich == null || ShareNetWork.arrthanhtich.Count == 0) {
            ShareNetWork.arrthanhtich = new List<ThanhTich>();
            srcachievement = (TextAsset) Resources.Load("data_achievement", typeof(TextAsset));
            JsonData arrtmp = JsonMapper.ToObject(srcachievement.text);
            for (int i = 0; i < arrtmp["thanhtich"].Count; i++) {
                String id = arrtmp["thanhtich"][i]["id"].ToString();
                // "number" must fit in a short, and money and jewel must fit in an int, or Convert
                // throws and Start stops partway through the list.
                short number = Convert.ToInt16(arrtmp["thanhtich"][i]["number"].ToString());
                String icon = arrtmp["thanhtich"][i]["icon"].ToString();
                String nameeng = arrtmp["thanhtich"][i]["nameeng"].ToString();
                long money = Convert.ToInt32(arrtmp["thanhtich"][i]["money"].ToString());
                long jewel = Convert.ToInt32(arrtmp["thanhtich"][i]["jewel"].ToString());
                ShareNetWork.arrthanhtich.Add(new ThanhTich(id, number, icon, nameeng, money, jewel));
            }
        }
    }

    /// <summary>
    /// Builds the avatar sprite from the cached Facebook texture, reusing the current sprite's
    /// rect. If that fails, it falls back to a download.
    /// </summary>
    private void GetTexture() {
        SpriteRenderer spr = sAvatar.GetComponent<SpriteRenderer>();
        try {
            spr.sprite = Sprite.Create(ShareNative.textFb2, spr.sprite.rect, new Vector2(.5f, .5f));
        } catch (Exception) {
            // Falls back to downloading the picture.
            StartCoroutine(LoadAvatar(ShareNetWork.player.nick));
        }
    }

    /// <summary>
    /// Fetches the profile picture for the given uid from the Facebook Graph API.
    /// </summary>
    private IEnumerator LoadAvatar(String uid) {
        WWW url = new WWW("https://graph.facebook.com/" + uid + "/picture?height=135&type=normal&width=135");
        yield return url;
        // A fresh texture is cached before the image is loaded into it, so GetTexture builds the
        // sprite from the still-empty texture. The downloaded pixels land in the same texture
        // object afterwards.
        ShareNative.textFb2 = new Texture2D(128, 128, TextureFormat.DXT1, true);
        GetTexture();
        url.LoadImageIntoTexture(ShareNative.textFb2);
    }

    /// <summary>
    /// Closes any open notification and offline dialogs so they are not still showing when the menu
    /// is enabled again.
    /// </summary>
    void OnDisable() {
        sScrollText.SetActive(false);
        CallNoNotification();
        if (isshowdialogoffline) {
            CallCloseDialogOffline();
        }
    }

    void OnEnable() {
        sScrollText.SetActive(true);
        sDialog1.SetActive(false);
        sDialog2.SetActive(false);
        sDialog3.SetActive(false);
        sDialog4.SetActive(false);
        sDialog5.SetActive(false);
        sDialog6.SetActive(false);
        sDialog7.SetActive(false);
        sDialog8.SetActive(false);
        sDialog9.SetActive(false);
        // Resets the shared match, tournament and invite state each time the menu appears, so
        // flags left over from the last game do not carry into the next one.
        ShareNetWork.sizewaittour = 0;
        ShareNetWork.sizeplayerwait = 0;
        ShareNetWork.isdonefind = false;
        ShareNetWork.isdonefindplayer = false;

        ShareNetWork.iscothemoidau = true;
        ShareNetWork.isshowdialogpublic = false;
        ListAudio.numsound.Add("10");
        ShareNetWork.stagetournament = 0;
        ShareNetWork.steptournament = 0;

        ShareNetWork.dangdautranfinaltour = false;
        ShareNetWork.gameovertour = false;
        ShareNetWork.matchinvite = false;
        ShareNetWork.isdangogameovertattay = false;
        ShareNetWork.isplaywithvirtual = false;

        ShareNetWork.guigoitin5roi = false;

        ShareNetWork.startgamenum = -1;
        ShareNetWork.islencaproikia = false;
        ShareNetWork.iskhonglencapdau = false;
        ShareNetWork.ischoilairoi = false;
        ShareNetWork.isstartgame = false;

        FrameLogin.SetActive(false);
        DialogInvite.SetActive(true);
        DialogInviteTatTay.SetActive(true);
        ShareNetWork.isplaywithvirtual = false;
        // Clears the table, tournament and simple-play ids and saves them to prefs, so a later
        // launch does not try to rejoin the match that just ended.
        ShareNetWork.player.simpleplayId = -1;
        if (ShareNetWork.player.table != null) {
            ShareNetWork.player.table.tableId = -1;
            ShareNetWork.player.tableidpref = -1;
            ShareNetWork.player.touridpref = -1;
            ShareNetWork.player.idtournamentpref = -1;
            ShareNetWork.player.simplepref = true;
            ShareNative.SaveInformationToPref(ShareNetWork.player.simpleplayId, ShareNetWork.player.table.tableId, ShareNetWork.player.idtournamentpref, true);
        }
        if (ShareNetWork.isshowinvitefriend) {
            FrameButtonInvite.SetActive(true);
        }
        else {
            FrameButtonInvite.SetActive(false);
        }
        FrameDialogInvite.SetActive(false);
        // The Messenger counters are reset here, on every return to the menu.
        Messenger.resetvalue();
        ListAudio.volumebackground = 1f;
        // -1 means no back-key press has happened yet; the first Escape stores its time for the
        // 5-second reconnect timeout in Update.
        last_timebackgame = -1;
        currView = 0;
        ShareNetWork.player.iswaitvaolai = false;
        ShareNetWork.player.numvaolai = 0;
        // Opens on the tournament panel only when the player can afford the first tournament stake
        // and the last mode played was 1 or 4; every other case opens on simple play.
        if (ShareNetWork.player.moneys >= ShareNetWork.moneytour(0)) {
            if (ShareNetWork.vuachoidon == 1 || ShareNetWork.vuachoidon == 4) {
                iTween.MoveTo(ViewCamera, this.Tour.transform.position, 0.5f);
            } else {
                iTween.MoveTo(ViewCamera, this.Simple.transform.position, 0.5f);
            }
        } else {
            iTween.MoveTo(ViewCamera, this.Simple.transform.position, 0.5f);
        }

        iscall8ball = false;
        isShowTour = false;
        isLogout = false;
        isbonussimspin = false;
        isshowdialogoffline = false;
        isrefreshinbox = false;
        isreconnectdi = false;
        isdangvaosimpleplay = false;
        isdangvaotournament = false;
        ShareNetWork.isLogin = true;
        isStart = true;
        isSimple = true;
        countnews = 0;
        numinbox = 1;
        idnewbox = 0;
        sProfile.SetActive(true);
        // Re-registers this instance as the bonus-spin listener, because the previous menu
        // instance is gone after a scene change.
        ShareNetWork.session.itsMessenger.setBonusSpinListener(this);

        ShareNetWork.iApps = 1;
        ShareNetWork.addxp = 0;
        tvMoney.GetComponent<UILabel>().text = "" + ShareNetWork.player.moneys;
        tvJewel.GetComponent<UILabel>().text = "" + ShareNetWork.player.jewel;
        // Names of up to 13 characters are shown as they are. Longer names show the first word,
        // cut to 12 characters if that word is longer than 13. Example: "Alexanderandrew Smith"
        // becomes "Alexanderandr".
        tvName.GetComponent<UILabel>().text = (ShareNetWork.player.name.Length <= 13) ? ShareNetWork.player.name : ((ShareNetWork.player.name.Split(' ')[0].Length <= 13 ? ShareNetWork.player.name.Split(' ')[0] : ShareNetWork.player.name.Split(' ')[0].Substring(0, 12)));
        tvLevel.GetComponent<TextMesh>().text = "" + ShareNetWork.player.getLevel();
        // This is the fraction of progress through the current level. Example: xp 150, MaxOldXp
        // 100, MaxXp 200 gives 0.5. If MaxXp equals MaxOldXp, the division is by zero.
        float xicon = (float) (ShareNetWork.player.record.getXp() - ShareNetWork.player.MaxOldXp) / (ShareNetWork.player.MaxXp - ShareNetWork.player.MaxOldXp);
        sBlue.transform.localScale = new Vector3(xicon, sBlue.transform.localScale.y, sBlue.transform.localScale.z);
        // ilogin 0 means a Facebook login. If the texture is already cached it is reused;
        // otherwise the picture is downloaded. Any other login type shows the default sprite.
        if (ShareNative.textFb2 != null && ShareNetWork.player.ilogin == 0) {
            GetTexture();
        }
        else if (ShareNetWork.player.ilogin == 0) {
            StartCoroutine(LoadAvatar(ShareNetWork.player.nick));
        }
        else {
            sAvatar.GetComponent<SpriteRenderer>().sprite = spritedefault;
        }
        // Puts both mode scrolls back at their pivots, so CallCard and Update can slide them in
        // from there again.
        scrolltour.transform.position = pivotscrolltour.transform.position;
        scrollsimple.transform.position = pivotscrollsimple.transform.position;
        callnuminbox();
        if (countnews > 0) {
            last_timenewsbox = Time.time;
            sMailBox.GetComponent<UISprite>().spriteName = "button_mail";
            sNews.SetActive(true);
            tvNews.GetComponent<UILabel>().text = "" + countnews;
        }
        else {
            sMailBox.GetComponent<UISprite>().spriteName = "button_mail_click";
            sNews.SetActive(false);
            tvNews.GetComponent<UILabel>().text = "" + countnews;
        }
    }

    /// <summary>
    /// Counts unread mailbox items. Seen ids are kept as colon-separated strings, where "0" or null
    /// means nothing has been seen, and in that case every item counts as unread.
    /// </summary>
    private void callnuminbox() {
        countnews = 0;
        // Ids the user deleted in Inbox are persisted here. They count as read so they do not
        // reappear as new.
        Inbox.deletethongtin = PlayerPrefs.GetString("deletethongtinsss", "0");
        if (ShareNetWork.player.vThongtin != null && ShareNetWork.player.vThongtin.Count > 0) {
            if (ShareNetWork.oldthongtin != null && !ShareNetWork.oldthongtin.Equals("0")) {
                // Every info item is checked against the seen list.
                for (int i = 0; i < ShareNetWork.player.vThongtin.Count; i++) {
                    bool isold = false;
                    for (int j = 0; j < ShareNetWork.oldthongtin.Split(':').Length; j++) {
                        if (ShareNetWork.oldthongtin.Split(':')[j].Equals("" + ShareNetWork.player.vThongtin[i].id)) {
                            isold = true;
                            break;
                        }
                    }
                    for (int j = 0; j < Inbox.deletethongtin.Split(':').Length; j++) {
                        if (Inbox.deletethongtin.Split(':')[j].Equals("" + ShareNetWork.player.vThongtin[i].id)) {
                            isold = true;
                            break;
                        }
                    }
                    if (!isold) {
                        countnews++;
                        numinbox = 0;
                    }
                }
            }
            else {
                countnews += ShareNetWork.player.vThongtin.Count;
                numinbox = 0;
            }
        }
        if (ShareNetWork.player.vKhuyenMai != null && ShareNetWork.player.vKhuyenMai.Count > 0) {
            if (ShareNetWork.oldkhuyenmai != null && !ShareNetWork.oldkhuyenmai.Equals("0")) {
                // Every promotion is checked, like the info loop above. Deleted ids are not checked for
                // promotions.
                for (int i = 0; i < ShareNetWork.player.vKhuyenMai.Count; i++) {
                    bool isold = false;
                    for (int j = 0; j < ShareNetWork.oldkhuyenmai.Split(':').Length; j++) {
                        if (ShareNetWork.oldkhuyenmai.Split(':')[j].Equals("" + ShareNetWork.player.vKhuyenMai[i].id)) {
                            isold = true;
                        }
                    }
                    if (!isold) {
                        countnews++;
                        numinbox = 2;
                    }
                }
            }
            else {
                countnews += ShareNetWork.player.vKhuyenMai.Count;
                numinbox = 2;
            }
        }
        // Rewards are always counted as new, with no seen-id filtering.
        if (ShareNetWork.player.vThuong != null) {
            countnews += ShareNetWork.player.vThuong.Count;
        }
    }


    #region Enable Disable Button Scroll
    /// <summary>
    /// Returns the menu to normal browsing: the mode buttons become clickable again, the overlay
    /// collider is turned off, and both selection panels slide back to the unselect pivot.
    /// </summary>
    private void EnableButtonScroll() {
        isShowTour = false;
        Simple.GetComponent<BoxCollider>().enabled = true;
        Tour.GetComponent<BoxCollider>().enabled = true;
        Luckybox.GetComponent<BoxCollider>().enabled = true;
        Challenge.GetComponent<BoxCollider>().enabled = true;
        BoxColiderScroll.GetComponent<BoxCollider>().enabled = false;

        sProfile.SetActive(true);

        iTween.MoveTo(this.sSelectStyle, this.pivotunselect.transform.position, 0.75f);
        iTween.MoveTo(this.sSelectOffline, this.pivotunselect.transform.position, 0.75f);
    }

    /// <summary>
    /// The overlay collider catches taps while a sub-selection panel is open, so the mode buttons
    /// underneath cannot be hit.
    /// </summary>
    private void DisableButtonScroll() {
        Simple.GetComponent<BoxCollider>().enabled = false;
        Tour.GetComponent<BoxCollider>().enabled = false;
        Luckybox.GetComponent<BoxCollider>().enabled = false;
        Challenge.GetComponent<BoxCollider>().enabled = false;
        BoxColiderScroll.GetComponent<BoxCollider>().enabled = true;
    }

    /// <summary>
    /// Locks the top and bottom bar buttons while a dialog is open. EnaButton must be paired with
    /// it, or the bar stays dead.
    /// </summary>
    void DisButton() {
        sHopthu.GetComponent<BoxCollider>().enabled = false;
        sCaiDat.GetComponent<BoxCollider>().enabled = false;
        sAddGold.GetComponent<BoxCollider>().enabled = false;
        sAddJewel.GetComponent<BoxCollider>().enabled = false;
        sXepHang.GetComponent<BoxCollider>().enabled = false;
        sCuaHang.GetComponent<BoxCollider>().enabled = false;
        ssProfile.GetComponent<BoxCollider>().enabled = false;
        sShareGame.GetComponent<BoxCollider>().enabled = false;
    }

    void EnaButton() {
        sHopthu.GetComponent<BoxCollider>().enabled = true;
        sCaiDat.GetComponent<BoxCollider>().enabled = true;
        sAddGold.GetComponent<BoxCollider>().enabled = true;
        sAddJewel.GetComponent<BoxCollider>().enabled = true;
        sXepHang.GetComponent<BoxCollider>().enabled = true;
        sCuaHang.GetComponent<BoxCollider>().enabled = true;
        ssProfile.GetComponent<BoxCollider>().enabled = true;
        sShareGame.GetComponent<BoxCollider>().enabled = true;
    }

    public void CallScroll() {
        EnableButtonScroll();
    }

    public void CallInbox() {
        ListAudio.numsound.Add("3");
        AutoFade.LoadLevel("Inbox", 0.5f, 0.2f, Color.clear);
    }

    /// <summary>
    /// This set is separate from DisButton/EnaButton. It covers only mailbox, settings, shop and
    /// rank, and is used while a mode request is pending.
    /// </summary>
    private void enableButton() {
        sMailBox.GetComponent<BoxCollider>().enabled = true;
        sCaiDat.GetComponent<BoxCollider>().enabled = true;
        sShop.GetComponent<BoxCollider>().enabled = true;
        sRank.GetComponent<BoxCollider>().enabled = true;
    }

    void disButton() {
        sMailBox.GetComponent<BoxCollider>().enabled = false;
        sCaiDat.GetComponent<BoxCollider>().enabled = false;
        sShop.GetComponent<BoxCollider>().enabled = false;
        sRank.GetComponent<BoxCollider>().enabled = false;
    }

    public void CallInvite() {
        DisButton();
        FrameButtonInvite.SetActive(false);
        ScrollMenu.SetActive(false);
        sAllProfile.SetActive(false);
        FrameDialogInvite.SetActive(true);
    }

    /// <summary>
    /// The first tap only initializes Facebook; the friend selector opens on a later tap, once face
    /// exists.
    /// </summary>
    public void CallFaceRequest() {
        FrameDialogInvite.SetActive(false);
        ScrollMenu.SetActive(true);
        sAllProfile.SetActive(true);
        if (ShareNative.face != null) {
            ShareNative.face.CallAppRequestAsFriendSelector();
        }
        else {
            ShareNative.face = new Face(this);
            ShareNative.face.CallFBInit();
        }
    }

    public void CallCloseDialogInviteFriend() {
        EnaButton();
        FrameDialogInvite.SetActive(false);
        FrameButtonInvite.SetActive(true);
        ScrollMenu.SetActive(true);
        sAllProfile.SetActive(true);
    }

    /// <summary>
    /// Sends message 57 with mode byte 1 to ask how many players are online. The reply comes
    /// through donesonguoionline, and Update then opens the mode panel.
    /// </summary>
    public void CallPlayTour() {
        ListAudio.numsound.Add("3");
        // isshowdialogpublic is a shared lock that stops a second screen or request from starting
        // while one is already in progress. OnEnable clears it.
        if (ShareNetWork.isshowdialogpublic) {
            return;
        }
        ShareNetWork.isshowdialogpublic = true;
        isSimple = false;
        ScrollMenu.SetActive(false);
        sAllProfile.SetActive(false);
        FrameLoading.SetActive(true);
        disButton();
        // Starts the 5-second timeout in Update, which drops the TCP session if no reply arrives.
        isdangvaosimpleplay = true;
        last_timeplaysimple = Time.time;

        Message m1 = new Message((byte) 57);
        myIO.writeByte(1, m1);
        ShareNetWork.session.itsMessenger.setSoNguoiOnline(this);
        ShareNetWork.session.sendMessageTCP(m1);
    }

    public void CallPlaySimple() {
        ListAudio.numsound.Add("3");
        if (ShareNetWork.isshowdialogpublic) {
            return;
        }
        ShareNetWork.isshowdialogpublic = true;
        isSimple = true;
        ScrollMenu.SetActive(false);
        sAllProfile.SetActive(false);
        FrameLoading.SetActive(true);
        disButton();
        isdangvaosimpleplay = true;
        last_timeplaysimple = Time.time;
        Message m1 = new Message((byte) 57);
        myIO.writeByte(0, m1);
        ShareNetWork.session.itsMessenger.setSoNguoiOnline(this);
        ShareNetWork.session.sendMessageTCP(m1);
    }

    public void CallTournament() {
        ListAudio.numsound.Add("3");
        if (ShareNetWork.isshowdialogpublic) {
            return;
        }
        ShareNetWork.isshowdialogpublic = true;
        isSimple = false;
        ScrollMenu.SetActive(false);
        sAllProfile.SetActive(false);
        FrameLoading.SetActive(true);
        disButton();
        isdangvaotournament = true;
        last_timeplaytour = Time.time;
        Message m1 = new Message((byte) 57);
        myIO.writeByte(1, m1);
        ShareNetWork.session.itsMessenger.setSoNguoiOnline(this);
        ShareNetWork.session.sendMessageTCP(m1);
    }

    /// <summary>
    /// Switches the whole menu to the lucky box screen. Update also calls this when a bonus spin
    /// arrives.
    /// </summary>
    public void CallPlayLuckybox() {
        ListAudio.numsound.Add("3");
        if (ShareNetWork.isshowdialogpublic) {
            return;
        }
        ShareNetWork.isshowdialogpublic = true;
        FrameMenu.SetActive(false);
        ScrollMenu.SetActive(false);
        PublicBottom.SetActive(false);
        LogoPublic.SetActive(false);
        PublicTotalMoney.SetActive(false);
        FrameLuckyBox.SetActive(true);
        iTween.MoveTo(ViewCamera, this.Luckybox.transform.position, 0.2f);
    }

    public void CallPlayChallenge() {
        iTween.MoveTo(ViewCamera, this.Challenge.transform.position, 0.2f);
    }


    public void Call8Ball() {
        if (ShareNetWork.isshowdialogpublic) {
            return;
        }
        ShareNetWork.isshowdialogpublic = true;
        FrameLoading.SetActive(true);
        Message m1 = new Message((byte) 57);
        myIO.writeByte(0, m1);
        ShareNetWork.session.itsMessenger.setSoNguoiOnline(this);
        ShareNetWork.session.sendMessageTCP(m1);
    }

    public void CallCard() {
        sProfile.SetActive(true);
        FrameMenu.SetActive(false);
        ScrollMenu.SetActive(false);

        if (isSimple) {
            FrameSimple.SetActive(true);
            ScrollSimple.SetActive(true);
            iTween.MoveTo(this.scrollsimple, new Vector3(0, 0, 0), 0.75f);
        }
        else {
            FrameTour.SetActive(true);
            ScrollTour.SetActive(true);
            iTween.MoveTo(this.scrolltour, new Vector3(0, 0, 0), 0.75f);
        }
        EnableButtonScroll();
    }
    #endregion

    /// <summary>
    /// Finds the panel nearest the camera on x, then moves to the next one. If distances tie, it
    /// falls back to panel 0.
    /// </summary>
    public void CallNext() {
        ListAudio.numsound.Add("3");
        if (isShowTour) {
            EnableButtonScroll();
        }
        float cam = this.ViewCamera.transform.position.x;
        float sim = this.Simple.transform.position.x;
        float tou = this.Tour.transform.position.x;
        float lut = this.Luckybox.transform.position.x;
        float cha = this.Challenge.transform.position.x;
        if (Math.Abs(cam - sim) < Math.Abs(cam - tou) && Math.Abs(cam - sim) < Math.Abs(cam - lut) && Math.Abs(cam - sim) < Math.Abs(cam - cha))
            currView = 0;
        else if (Math.Abs(cam - tou) < Math.Abs(cam - sim) && Math.Abs(cam - tou) < Math.Abs(cam - lut) && Math.Abs(cam - tou) < Math.Abs(cam - cha))
            currView = 1;
        else if (Math.Abs(cam - lut) < Math.Abs(cam - sim) && Math.Abs(cam - lut) < Math.Abs(cam - tou) && Math.Abs(cam - lut) < Math.Abs(cam - cha))
            currView = 2;
        else if (Math.Abs(cam - cha) < Math.Abs(cam - sim) && Math.Abs(cam - cha) < Math.Abs(cam - lut) && Math.Abs(cam - cha) < Math.Abs(cam - tou))
            currView = 3;
        else
            currView = 0;
        // Stops at the last panel (3). The == 0 branch cannot run after the increment.
        if (currView < 3) {
            currView++;
            if (currView == 0) {
                iTween.MoveTo(this.ViewCamera, this.Simple.transform.position, 0.5f);
            }
            else if (currView == 1) {
                iTween.MoveTo(this.ViewCamera, this.Tour.transform.position, 0.5f);
            }
            else if (currView == 2) {
                iTween.MoveTo(this.ViewCamera, this.Luckybox.transform.position, 0.5f);
            }
            else if (currView == 3) {
                iTween.MoveTo(this.ViewCamera, this.Challenge.transform.position, 0.5f);
            }
        }
    }

    public void CallPrev() {
        ListAudio.numsound.Add("3");
        if (isShowTour) {
            EnableButtonScroll();
        }
        float cam = this.ViewCamera.transform.position.x;
        float sim = this.Simple.transform.position.x;
        float tou = this.Tour.transform.position.x;
        float lut = this.Luckybox.transform.position.x;
        float cha = this.Challenge.transform.position.x;
        if (Math.Abs(cam - sim) < Math.Abs(cam - tou) && Math.Abs(cam - sim) < Math.Abs(cam - lut) && Math.Abs(cam - sim) < Math.Abs(cam - cha))
            currView = 0;
        else if (Math.Abs(cam - tou) < Math.Abs(cam - sim) && Math.Abs(cam - tou) < Math.Abs(cam - lut) && Math.Abs(cam - tou) < Math.Abs(cam - cha))
            currView = 1;
        else if (Math.Abs(cam - lut) < Math.Abs(cam - sim) && Math.Abs(cam - lut) < Math.Abs(cam - tou) && Math.Abs(cam - lut) < Math.Abs(cam - cha))
            currView = 2;
        else if (Math.Abs(cam - cha) < Math.Abs(cam - sim) && Math.Abs(cam - cha) < Math.Abs(cam - lut) && Math.Abs(cam - cha) < Math.Abs(cam - tou))
            currView = 3;
        else
            currView = 0;
        // Stops at the first panel (0); the == 3 branch cannot run after the decrement.
        if (currView > 0) {
            currView--;
            if (currView == 0) {
                iTween.MoveTo(this.ViewCamera, this.Simple.transform.position, 0.5f);
            }
            else if (currView == 1) {
                iTween.MoveTo(this.ViewCamera, this.Tour.transform.position, 0.5f);
            }
            else if (currView == 2) {
                iTween.MoveTo(this.ViewCamera, this.Luckybox.transform.position, 0.5f);
            }
            else if (currView == 3) {
                iTween.MoveTo(this.ViewCamera, this.Challenge.transform.position, 0.5f);
            }
        }
    }

    public void CallSetting() {
        ListAudio.numsound.Add("3");
        if (ShareNetWork.isshowdialogpublic) {
            return;
        }
        ShareNetWork.isshowdialogpublic = true;
        AutoFade.LoadLevel("Setting", 0.5f, 0.2f, Color.clear);
    }

    #region Dialog Notification

    /// <summary>
    /// Same badge refresh as the end of OnEnable. It restarts the blink timer whenever unread items
    /// exist.
    /// </summary>
    private void callnuminboxupdate() {
        callnuminbox();
        if (countnews > 0) {
            last_timenewsbox = Time.time;
            sMailBox.GetComponent<UISprite>().spriteName = "button_mail";
            sNews.SetActive(true);
            tvNews.GetComponent<UILabel>().text = "" + countnews;
        }
        else {
            sMailBox.GetComponent<UISprite>().spriteName = "button_mail_click";
            sNews.SetActive(false);
            tvNews.GetComponent<UILabel>().text = "" + countnews;
        }
    }

    public void CallYesNotification() {
        this.ScrollMenu.SetActive(true);
        this.sAllProfile.SetActive(true);
        EnaButton();
        if (ShareNetWork.linkdialognotification != null && !ShareNetWork.linkdialognotification.Equals(string.Empty)) {
            Application.OpenURL(ShareNetWork.linkdialognotification);
        }
        sFrameDialogNotification.SetActive(false);
    }
    /// <summary>
    /// Also runs from OnDisable, where the referenced objects may already be destroyed, so any
    /// exception here is swallowed.
    /// </summary>
    public void CallNoNotification() {
        try {
            this.ScrollMenu.SetActive(true);
            this.sAllProfile.SetActive(true);
            EnaButton();
            sFrameDialogNotification.SetActive(false);
        } catch (Exception) {

        }
    }
    #endregion

    /// <summary>
    /// Network callbacks run off the main thread and only set flags. This method applies them on
    /// Unity's thread, at most one branch of each else-if chain per frame.
    /// </summary>
    void Update() {

        #region update dialog notification
        if (ShareNetWork.isshowdialognotification) {
            ShareNetWork.isshowdialognotification = false;
            this.ScrollMenu.SetActive(false);
            this.sAllProfile.SetActive(false);
            DisButton();

            tvcontentnotification.GetComponent<UILabel>().text = ShareNetWork.iscontentdialognotification;

            sFrameDialogNotification.SetActive(true);
        }
        #endregion

        #region hoan thanh moi ban load 51
        if (ShareNetWork.ishoanthanhmoiban) {
            ShareNetWork.ishoanthanhmoiban = false;
            EnaButton();
        }
        #endregion

        // Rewards an invite batch by friend count: 1-4 gives 1, 5-9 gives 5, 10-19 gives 10, 20-29
        // gives 20, and 30 or more gives 30. Zero sends nothing. Malformed JSON is ignored, and
        // the frame ends here.
        if (ShareNetWork.isinvitecommit) {
            ShareNetWork.isinvitecommit = false;
            try {
                JsonData arrnoiung = JsonMapper.ToObject(ShareNetWork.datainvitefriend);
                int numfriend = arrnoiung["to"].Count;
                int iapp = 0;
                if (numfriend > 0 && numfriend < 5)
                    iapp = 1;
                else if (numfriend >= 5 && numfriend < 10)
                    iapp = 5;
                else if (numfriend >= 10 && numfriend < 20)
                    iapp = 10;
                else if (numfriend >= 20 && numfriend < 30)
                    iapp = 20;
                else if (numfriend >= 30)
                    iapp = 30;

                if (iapp != 0) {
                    Message m1 = new Message((byte) 85);
                    myIO.writeByte(iapp, m1);
                    ShareNetWork.session.sendMessageTCP(m1);
                }
            } catch (Exception) {

            }
            return;
        }
        // Each mailbox-related server reply sets one of these flags, and only one is handled per
        // frame. With no pending reply, the badge flips between two sprites every second.
        if (ShareNetWork.send110) {
            ShareNetWork.send110 = false;
            callnuminboxupdate();
        }
        else if (ShareNetWork.send115) {
            ShareNetWork.send115 = false;
            callnuminboxupdate();
        }
        else if (ShareNetWork.send112) {
            ShareNetWork.send112 = false;
            callnuminboxupdate();
        }
        else if (ShareNetWork.send111) {
            ShareNetWork.send111 = false;
            callnuminboxupdate();
        }
        else if (ShareNetWork.send113) {
            ShareNetWork.send113 = false;
            callnuminboxupdate();
        }
        else if (countnews > 0 && Time.time - last_timenewsbox > 1f) {
            last_timenewsbox = Time.time;
            if (idnewbox == 0) {
                idnewbox++;
                sNews.GetComponent<UISprite>().spriteName = "tb_homthu_anim";
            }
            else {
                idnewbox = 0;
                sNews.GetComponent<UISprite>().spriteName = "tb_homthu";
            }
        }
        // Five seconds after Escape with no logout reply, the TCP session is dropped.
        if (isreconnectdi && Time.time - last_timebackgame > 5f) {
            isreconnectdi = false;
            ShareNetWork.session.setnullTCP();
        }
        else if (isdangvaosimpleplay && Time.time - last_timeplaysimple > 5f) {
            isdangvaosimpleplay = false;
            enableButton();
            ShareNetWork.session.setnullTCP();
        }
        else if (isdangvaotournament && Time.time - last_timeplaytour > 5f) {
            isdangvaotournament = false;
            enableButton();
            ShareNetWork.session.setnullTCP();
        }
        else if (isrefreshinbox) {
            isrefreshinbox = false;
            callnuminbox();
            if (countnews > 0) {
                sNews.SetActive(true);
                sMailBox.GetComponent<UISprite>().spriteName = "button_mail";
                tvNews.GetComponent<UILabel>().text = "" + countnews;
            }
            else {
                sMailBox.GetComponent<UISprite>().spriteName = "button_mail_click";
                sNews.SetActive(false);
                tvNews.GetComponent<UILabel>().text = "" + countnews;
            }

        }

        else if (iscall8ball) {
            iscall8ball = false;
            isdangvaosimpleplay = false;
            isdangvaotournament = false;
            enableButton();
            FrameLoading.SetActive(false);
            sAllProfile.SetActive(true);
            FrameMenu.SetActive(false);
            ScrollMenu.SetActive(false);
            if (isSimple) {
                FrameSimple.SetActive(true);
                ScrollSimple.SetActive(true);
                iTween.MoveTo(this.scrollsimple, new Vector3(0, 0, 0), 0.75f);
            }
            else {
                FrameTour.SetActive(true);
                ScrollTour.SetActive(true);
                iTween.MoveTo(this.scrolltour, new Vector3(0, 0, 0), 0.75f);
            }
            EnableButtonScroll();
        }
        else if (Input.GetKeyDown(KeyCode.Escape)) {
            if (isshowdialogoffline) {
                CallCloseDialogOffline();
            }
            else {
                isreconnectdi = true;
                if (last_timebackgame == -1) {
                    last_timebackgame = Time.time;
                }
                if (ShareNetWork.disconnect) {
                    isLogout = true;
                }
                else {
                    Message m1 = new Message((byte) 99);
                    myIO.writeInt(ShareNetWork.player.userid, m1);
                    ShareNetWork.session.itsMessenger.setLogoutListner(this);
                    ShareNetWork.session.sendMessageTCP(m1);
                }
            }
        }
        else if (isbonussimspin || ShareNetWork.bonusspin > 0) {
            if (ShareNetWork.bonusspin > 0) {
                ShareNetWork.player.numspin = ShareNetWork.bonusspin;
                ShareNetWork.bonusspin = 0;
            }
            else {
                isbonussimspin = false;
            }
            CallPlayLuckybox();
        }
        else if (isLogout) {
            isLogout = false;
            isStart = true;
            FrameMenu.SetActive(false);
            ScrollMenu.SetActive(false);
            PublicBottom.SetActive(false);
            PublicTotalMoney.SetActive(false);
            FrameLogin.SetActive(true);
        }

    }

    public void CallPlayOffline() {
        isShowTour = true;
        ListAudio.numsound.Add("3");
        DisableButtonScroll();
        sProfile.SetActive(false);
        sSelectOffline.SetActive(true);
        iTween.MoveTo(this.sSelectOffline, this.pivotselect.transform.position, 0.75f);
        iTween.MoveTo(this.ViewCamera, this.Challenge.transform.position, 0.2f);
        isshowdialogoffline = true;
    }

    public void CallCloseDialogOffline() {
        isshowdialogoffline = false;
        EnaButton();
        ScrollMenu.SetActive(true);
        sAllProfile.SetActive(true);
        FrameDialogOffline.SetActive(false);
        EnableButtonScroll();

    }
    public void CallPlayWithCom() {
        ListAudio.numsound.Add("3");
        if (ShareNetWork.isshowdialogpublic) {
            return;
        }
        ShareNetWork.isshowdialogpublic = true;
        // An offline game needs at least 50 money. Message 78 tells the server which mode starts
        // (0 computer, 1 local player); otherwise the player is sent to the shop, with iCallShop
        // set to 2.
        if (ShareNetWork.player.moneys >= 50) {
            Message messagere = new Message((byte) 78);
            myIO.writeByte(0, messagere);
            ShareNetWork.session.sendMessageTCP(messagere);

            isshowdialogoffline = false;
            AutoFade.LoadLevel("GamePlayLowAIComputerScene", 0.5f, 0.2f, Color.clear);
        }
        else {
            CallCloseDialogOffline();
            ShareNetWork.iCallShop = 2;
            AutoFade.LoadLevel("Shop", 0.5f, 0.2f, Color.clear);
        }
    }
    public void CallPlayWithPersion() {
        ListAudio.numsound.Add("3");
        if (ShareNetWork.isshowdialogpublic) {
            return;
        }
        ShareNetWork.isshowdialogpublic = true;
        if (ShareNetWork.player.moneys >= 50) {
            Message messagere = new Message((byte) 78);
            myIO.writeByte(1, messagere);
            ShareNetWork.session.sendMessageTCP(messagere);

            isshowdialogoffline = false;
            AutoFade.LoadLevel("GamePlayComputerScene", 0.5f, 0.2f, Color.clear);
        }
        else {
            CallCloseDialogOffline();
            ShareNetWork.iCallShop = 2;
            AutoFade.LoadLevel("Shop", 0.5f, 0.2f, Color.clear);
        }
    }

    /// <summary>
    /// These callbacks may run on the network thread, so they only set flags for Update to handle.
    /// </summary>
    public virtual void donelogout() {
        isLogout = true;
    }

    public virtual void donesonguoionline() {
        iscall8ball = true;
    }

    public virtual void donebonusnumspin(int numspin) {
        ShareNetWork.player.numspin = numspin;
        isbonussimspin = true;
    }
    public GameObject sDialog1, sDialog2, sDialog3, sDialog4, sDialog5, sDialog6, sDialog7, sDialog8, sDialog9;
    public GameObject sScrollText;
    public GameObject sFrameDialogNotification, tvcontentnotification;
}
