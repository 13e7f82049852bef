/*
 * Runs a single-player tour picker in which a camera slides along a row of nine cards, and each
 * card can flip between a front face and an info face. A tap on a front face checks the player's
 * money (and, for most cards, the level) before the FindPlayer scene is loaded. OnEnable reads the
 * shared ShareNetWork.player state to fill the profile labels, hide level-lock stars and park the
 * camera on a card chosen from money and level bands. CallNext and CallPrev step from whichever
 * card is nearest the camera. Each flip is two iTween half-turns chained through named oncomplete
 * callbacks on this object, and a per-card bool records which face is up. A failed check opens a
 * requirement frame whose buttons lead to the shop or close it, and a rate prompt can appear on
 * enable.
 */
using System;
using System.Collections;
using LitJson;
using UnityEngine;
using UnityPluginForWindowsPhone;

public class SelectSimpleTour : MonoBehaviour
{
    /// <summary>
    /// Scene references set in the Inspector. The nine card roots, sHochiMinh through sMonaco, are
    /// rotated by iTween and used as camera targets. Each card has a Content object for its front
    /// face and an Info object for its back face; for sToRonTo the pair is sWorldContent and
    /// sWorldInfo. The seven sStar objects are lock markers shown on cards whose level gate is not
    /// met. sYes, sNo and sAccept are the buttons of the requirement frame.
    /// </summary>
    public GameObject sHochiMinh, sToRonTo, sJakarta, sMoscow,
        sLasVeGas, sToKyO, sSyDney, sLonDon, sMonaco, sHoChiMinhContent, sHoChiMinhInfo,
        sWorldContent, sWorldInfo, sJakataContent, sJakataInfo, sMoscowContent, sMoscowInfo,
        sLasvegasContent, sLasvegasInfo, sTokyoContent, sTokyoInfo, sSydneyContent, sSydneyInfo,
        sLodonInfo, sLondonContent, sMonacoContent, sMonacoInfo, sStarJakata, sStarMoscow,
        sStarLasVeGas, sStarTokyo, sStarSydney, sStarLondon, sStarMonaco, FrameTour, ScrollTour,
        BottomPublic, TopLogo, sYes, sNo, sAccept;
    /// <summary>
    /// Filled in OnEnable from ShareNetWork.player._simplenumberplayer, index for index. The array
    /// must have at least as many entries as that one, or the loop throws.
    /// </summary>
    public GameObject[] NumPlayer;
    /// <summary>
    /// ViewCamera only changes x when OnEnable places it. sBlue is a bar whose x scale shows
    /// progress through the current XP band. sFrameReq is the requirement frame, and each Call
    /// method fills its tvReq labels before showing it.
    /// </summary>
    public GameObject ViewCamera, tvMoney, tvJewel, tvName, tvLevel, sBlue, sAvatar, sAllProfile, scrollsimple,
       ScrollMenuView, PanelMenu, PanelTour, tvReqContent, tvReqMoney, tvReqStar, sFrameReq, sFrofile;
    /// <summary>
    /// Per-card face flags: true means the front face is up, false means the card was flipped to
    /// its info face or is in the first half-turn back. isshowdialog is true while the rate prompt
    /// or the requirement frame is open; it redirects CallBack and makes OnDisable restore the
    /// hidden views.
    /// </summary>
    private bool ishochiminh, isworld, isjakata, ismoscow, islasvegas, istokyo, issysdey, islondon, ismonaco, isshowdialog;
    /// <summary>
    /// One-shot switch for the jump to sHochiMinh in OnEnable. Only Start sets it true, so that
    /// jump happens at most once after each Start.
    /// </summary>
    private bool isinsimple;
    /// <summary>
    /// Index of the card the camera is on, in row order: 0 sHochiMinh, 1 sToRonTo, 2 sJakarta, 3
    /// sMoscow, 4 sLasVeGas, 5 sToKyO, 6 sSyDney, 7 sLonDon, 8 sMonaco. This differs from the
    /// simpleid numbering used by checkmoney and checkstar, where sToRonTo is 0 and sHochiMinh is
    /// 8.
    /// </summary>
    private int currView;
    /// <summary>
    /// Analytics logger; each card tap that passes its checks logs one event just before the
    /// FindPlayer load.
    /// </summary>
    public GoogleAnalyticsV3 sgoogleanalytics;
    /// <summary>
    /// Rate prompt: OnEnable opens it on certain stored counts, and CallRate or CallNoRate closes
    /// it.
    /// </summary>
    public GameObject sDialogRate;

    /// <summary>
    /// Unity calls Start after the first OnEnable, so during that first OnEnable the face flags and
    /// isinsimple still hold their default false. That means the sHochiMinh jump cannot happen
    /// before a later enable.
    /// </summary>
    void Start()
    {
        isworld = true;
        ishochiminh = true;
        isjakata = true;
        ismoscow = true;
        isinsimple = true;
        islasvegas = true;
        istokyo = true;
        issysdey = true;
        islondon = true;
        ismonaco = true;
        currView = 1;
        ShareNetWork.iscothemoidau = true;
    }

    /// <summary>
    /// Runs each time the panel is shown. It clears shared dialog and match flags, refreshes the
    /// lock stars and may open the rate prompt. When ShareNetWork.iGameOver is 3 it also refreshes
    /// the profile, and finally it places the camera on a card.
    /// </summary>
    void OnEnable()
    {
        ShareNetWork.isshowdialogpublic = false;
        checklocklevel(ShareNetWork.player.getLevel());
        ListAudio.numsound.Add("10");
        isshowdialog = false;
        ShareNetWork.matchinvite = false;
        ShareNetWork.isplaywithvirtual = false;
        // The prompt opens only when the stored count is exactly 1, 5 or 10. CallRate stores 99,
        // which never matches again. A decline at 1 stores 2, which does not open it.
        ShareNetWork.numrate = PlayerPrefs.GetInt("rateapp", 0);
        if (ShareNetWork.numrate == 1 || ShareNetWork.numrate == 5 || ShareNetWork.numrate == 10)
        {
            // Marking the prompt as a dialog lets Back and OnDisable treat it like the requirement
            // frame while the tour scroll and profile are hidden.
            isshowdialog = true;
            scrollsimple.SetActive(false);
            sAllProfile.SetActive(false);
            sDialogRate.SetActive(true);
        }
        ListAudio.volumebackground = 1.0f;
        // A value of 3 triggers a one-time profile refresh. It is set to -1 at once, so a later
        // enable skips this block unless the value is set to 3 again.
        if (ShareNetWork.iGameOver == 3)
        {
            ShareNetWork.iGameOver = -1;
			tvMoney.GetComponent<UILabel>().text = "" + ShareNetWork.player.moneys;
			tvJewel.GetComponent<UILabel>().text = "" + ShareNetWork.player.jewel;
			// Names of up to 13 characters are shown whole. Longer ones fall back to the first
			// space-separated word, and that word is cut to 12 characters when it is also longer
			// than 13. For example, a 20-character name whose first word has 9 characters shows
			// that word, and one whose first word has 15 shows the first 12 of them.
			tvName.GetComponent<UILabel>().text = ShareNetWork.player.name.Length <= 13 ? ShareNetWork.player.name : (ShareNetWork.player.name.Split(' ')[0].Length <= 13 ? ShareNetWork.player.name.Split(' ')[0] : ShareNetWork.player.name.Split(' ')[0].Substring(0, 12));
			tvLevel.GetComponent<TextMesh>().text = "" + ShareNetWork.player.getLevel();
            // Fraction of the current level's XP band already earned. With xp 150, MaxOldXp 100
            // and MaxXp 300 it is 50 / 200 = 0.25, which becomes sBlue's x scale while y and z are
            // kept.
            float value = (float)(ShareNetWork.player.record.getXp() - ShareNetWork.player.MaxOldXp) /
                          (float)(ShareNetWork.player.MaxXp - ShareNetWork.player.MaxOldXp);
            sBlue.transform.localScale = new Vector3(value, sBlue.transform.localScale.y, sBlue.transform.localScale.z);
            // The avatar sprite is rebuilt only when ShareNative.textFb2 holds a texture;
            // otherwise the existing sprite stays.
            if (ShareNative.textFb2 != null)
            {
                GetTexture();
            }

            // Slides scrollsimple back to the origin over 0.75 seconds.
            iTween.MoveTo(scrollsimple, new Vector3(0, 0, 0), 0.75f);
        }
        ShareNetWork.iApps = 2;

        for (int j = 0; j < ShareNetWork.player._simplenumberplayer.Length; j++)
        {
			NumPlayer[j].GetComponent<UILabel>().text = ""+ShareNetWork.player._simplenumberplayer[j];
        }
		// With at least 10000 money on the first enable after Start, the camera focuses sHochiMinh
		// and isinsimple is cleared. Every later enable then uses the level and money bands below.
		if (ShareNetWork.player.moneys >= 10000 && isinsimple)
        {
            currView = 0;
            isinsimple = false;
            ViewCamera.transform.position = new Vector3(sHochiMinh.transform.position.x, ViewCamera.transform.position.y,
                ViewCamera.transform.position.z);
        }
        else
        {
			// Each band pairs a money range with a minimum level, and the ranges do not overlap. A
			// player who misses the level for his band therefore lands on sToRonTo, not on a lower
			// card. Level 10 with 300000 money fails the sToKyO band (it needs 12) and ends in the
			// final else, while level 5 with 30000 lands on sMoscow. Only the camera's x changes
			// here.
			int lve = ShareNetWork.player.getLevel();

			if (lve >= 4 && ShareNetWork.player.moneys >= 2500 && ShareNetWork.player.moneys < 10000)
            {
                currView = 2;
                ViewCamera.transform.position = new Vector3(sJakarta.transform.position.x,
                    ViewCamera.transform.position.y,
                    ViewCamera.transform.position.z);
            }
            else if (lve >= 4 && ShareNetWork.player.moneys >= 10000 && ShareNetWork.player.moneys < 50000)
            {
                currView = 3;
                ViewCamera.transform.position = new Vector3(sMoscow.transform.position.x, ViewCamera.transform.position.y,
                     ViewCamera.transform.position.z);
            }
			else if (lve >= 8 && ShareNetWork.player.moneys >= 50000 && ShareNetWork.player.moneys < 250000)
            {
                currView = 4;
                ViewCamera.transform.position = new Vector3(sLasVeGas.transform.position.x,
                    ViewCamera.transform.position.y,
                    ViewCamera.transform.position.z);
            }
			else if (lve >= 12 && ShareNetWork.player.moneys >= 250000 && ShareNetWork.player.moneys < 500000)
            {
                currView = 5;
                ViewCamera.transform.position = new Vector3(sToKyO.transform.position.x, ViewCamera.transform.position.y,
                     ViewCamera.transform.position.z);
            }
			else if (lve >= 16 && ShareNetWork.player.moneys >= 500000 && ShareNetWork.player.moneys < 1000000)
            {
                currView = 6;
                ViewCamera.transform.position = new Vector3(sSyDney.transform.position.x, ViewCamera.transform.position.y,
                     ViewCamera.transform.position.z);
            }
			else if (lve >= 18 && ShareNetWork.player.moneys >= 1000000 && ShareNetWork.player.moneys < 2000000)
            {
                currView = 7;
                ViewCamera.transform.position = new Vector3(sLonDon.transform.position.x, ViewCamera.transform.position.y,
                    ViewCamera.transform.position.z);
            }
			else if (lve >= 20 && ShareNetWork.player.moneys >= 2000000)
            {
                currView = 8;
                ViewCamera.transform.position = new Vector3(sMonaco.transform.position.x, ViewCamera.transform.position.y,
                    ViewCamera.transform.position.z);
            }
            else
            {
                currView = 1;
                ViewCamera.transform.position = new Vector3(sToRonTo.transform.position.x, ViewCamera.transform.position.y,
                     ViewCamera.transform.position.z);
            }
        }
    }

    /// <summary>
    /// Leaving the panel closes any open dialog and starts the flip-back of every card whose flag
    /// is false, so the next enable is meant to find front faces up.
    /// </summary>
    void OnDisable()
    {
        // Restores the views hidden by either dialog. sFrameReq and sDialogRate are both hidden,
        // and the tour scroll and both profile objects are shown.
        if (isshowdialog)
        {
            isshowdialog = false;
            sFrameReq.SetActive(false);
            ScrollTour.SetActive(true);
            sFrofile.SetActive(true);
            sAllProfile.SetActive(true);
            sDialogRate.SetActive(false);
        }
        xulydongcuainfotour();
    }

    /// <summary>
    /// Turns each card whose flag is false back toward its front face. The info object is hidden at
    /// once, and a one-second turn to (0, -90, -10) starts. Its oncomplete callback (completeWorld0
    /// to completeWorld7, or completeHoChiMinh) shows the content, finishes the turn to zero and
    /// sets the flag true. Cards that are already front-up are left alone, so calling this
    /// repeatedly is harmless for them.
    /// </summary>
    void xulydongcuainfotour()
    {
        if (!isworld)
        {
            sWorldInfo.SetActive(false);
            iTween.RotateTo(sToRonTo,
                iTween.Hash("x", 0, "y", -90, "z", -10, "time", 1.0f, "oncomplete", "completeWorld0", "onCompleteTarget",
                    gameObject));
        }
        if (!isjakata)
        {
            sJakataInfo.SetActive(false);
            iTween.RotateTo(sJakarta,
                iTween.Hash("x", 0, "y", -90, "z", -10, "time", 1.0f, "oncomplete", "completeWorld1", "onCompleteTarget",
                    gameObject));
        }
        if (!ismoscow)
        {
            sMoscowInfo.SetActive(false);
            iTween.RotateTo(sMoscow,
                iTween.Hash("x", 0, "y", -90, "z", -10, "time", 1.0f, "oncomplete", "completeWorld2", "onCompleteTarget",
                    gameObject));
        }
        if (!islasvegas)
        {
            sLasvegasInfo.SetActive(false);
            iTween.RotateTo(sLasVeGas,
                iTween.Hash("x", 0, "y", -90, "z", -10, "time", 1.0f, "oncomplete", "completeWorld3", "onCompleteTarget",
                    gameObject));
        }
        if (!istokyo)
        {
            sTokyoInfo.SetActive(false);
            iTween.RotateTo(sToKyO,
                iTween.Hash("x", 0, "y", -90, "z", -10, "time", 1.0f, "oncomplete", "completeWorld4", "onCompleteTarget",
                    gameObject));
        }
        if (!issysdey)
        {
            sSydneyInfo.SetActive(false);
            iTween.RotateTo(sSyDney,
                iTween.Hash("x", 0, "y", -90, "z", -10, "time", 1.0f, "oncomplete", "completeWorld5", "onCompleteTarget",
                    gameObject));
        }
        if (!islondon)
        {
            sLodonInfo.SetActive(false);
            iTween.RotateTo(sLonDon,
                iTween.Hash("x", 0, "y", -90, "z", -10, "time", 1.0f, "oncomplete", "completeWorld6", "onCompleteTarget",
                    gameObject));
        }
        if (!ismonaco)
        {
            sMonacoInfo.SetActive(false);
            iTween.RotateTo(sMonaco,
                iTween.Hash("x", 0, "y", -90, "z", -10, "time", 1.0f, "oncomplete", "completeWorld7", "onCompleteTarget",
                    gameObject));
        }
        if (!ishochiminh)
        {
            sHoChiMinhInfo.SetActive(false);
            iTween.RotateTo(sHochiMinh,
                iTween.Hash("x", 0, "y", -90, "z", -10, "time", 1.0f, "oncomplete", "completeHoChiMinh",
                    "onCompleteTarget",
                    gameObject));
        }
    }

    /// <summary>
    /// Polls the Escape key every frame and treats a press like the back button.
    /// </summary>
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            CallBack();
        }
    }

    /// <summary>
    /// Shows all seven lock stars, then hides those whose level gate is met: level 4 unlocks
    /// sJakarta and sMoscow, 8 sLasVeGas, 12 sToKyO, 16 sSyDney, 18 sLonDon and 20 sMonaco. At
    /// level 13, for example, the first four stars are hidden and the stars of sSyDney, sLonDon and
    /// sMonaco stay. The thresholds match checkstar and the camera bands in OnEnable.
    /// </summary>
    void checklocklevel(int level)
    {
        sStarJakata.SetActive(true);
        sStarMoscow.SetActive(true);
        sStarLasVeGas.SetActive(true);
        sStarTokyo.SetActive(true);
        sStarSydney.SetActive(true);
        sStarLondon.SetActive(true);
        sStarMonaco.SetActive(true);
        if (level >= 4)
        {
        	sStarJakata.SetActive(false);
       		sStarMoscow.SetActive(false);
        }

        if (level >= 8)
        	sStarLasVeGas.SetActive(false);

        if (level >= 12)
        	sStarTokyo.SetActive(false);

        if (level >= 16)
        	sStarSydney.SetActive(false);

        if (level >= 18)
        	sStarLondon.SetActive(false);

        if (level >= 20)
        	sStarMonaco.SetActive(false);
    }

    /// <summary>
    /// Builds a new sprite from ShareNative.textFb2 using the rectangle of the avatar's current
    /// sprite and a centred pivot. sAvatar therefore needs a SpriteRenderer with a sprite already
    /// set, and that rectangle has to fit inside the new texture.
    /// </summary>
    void GetTexture()
    {
        SpriteRenderer spriterenderer = (SpriteRenderer)sAvatar.GetComponent<SpriteRenderer>();
        spriterenderer.sprite = Sprite.Create(ShareNative.textFb2, spriterenderer.sprite.rect, new Vector2(0.5f, 0.5f));
    }

    /// <summary>
    /// Recomputes currView from where the camera actually is, so a drag of the view between button
    /// presses is respected. A card wins only if its x distance from the camera is strictly smaller
    /// than that of every one of the other eight.
    /// </summary>
    void initcurrentView()
    {
        float pos = ViewCamera.transform.position.x;
        float pohm = sHochiMinh.transform.position.x;
        float potr = sToRonTo.transform.position.x;
        float pojk = sJakarta.transform.position.x;
        float pomc = sMoscow.transform.position.x;
        float polv = sLasVeGas.transform.position.x;
        float potk = sToKyO.transform.position.x;
        float posd = sSyDney.transform.position.x;
        float poon = sLonDon.transform.position.x;
        float pomn = sMonaco.transform.position.x;
        if (Math.Abs(pos - pohm) < Math.Abs(pos - potr) && Math.Abs(pos - pohm) < Math.Abs(pos - pojk) &&
            Math.Abs(pos - pohm) < Math.Abs(pos - pomc) && Math.Abs(pos - pohm) < Math.Abs(pos - polv) &&
            Math.Abs(pos - pohm) < Math.Abs(pos - potk) && Math.Abs(pos - pohm) < Math.Abs(pos - posd) &&
            Math.Abs(pos - pohm) < Math.Abs(pos - poon) && Math.Abs(pos - pohm) < Math.Abs(pos - pomn))
        {
            currView = 0;
        }
        else if (Math.Abs(pos - potr) < Math.Abs(pos - pohm) && Math.Abs(pos - potr) < Math.Abs(pos - pojk) &&
                 Math.Abs(pos - potr) < Math.Abs(pos - pomc) && Math.Abs(pos - potr) < Math.Abs(pos - polv) &&
                 Math.Abs(pos - potr) < Math.Abs(pos - potk) && Math.Abs(pos - potr) < Math.Abs(pos - posd) &&
                 Math.Abs(pos - potr) < Math.Abs(pos - poon) && Math.Abs(pos - potr) < Math.Abs(pos - pomn))
        {
            currView = 1;
        }
        else if (Math.Abs(pos - pojk) < Math.Abs(pos - pohm) && Math.Abs(pos - pojk) < Math.Abs(pos - potr) &&
                 Math.Abs(pos - pojk) < Math.Abs(pos - pomc) && Math.Abs(pos - pojk) < Math.Abs(pos - polv) &&
                 Math.Abs(pos - pojk) < Math.Abs(pos - potk) && Math.Abs(pos - pojk) < Math.Abs(pos - posd) &&
                 Math.Abs(pos - pojk) < Math.Abs(pos - poon) && Math.Abs(pos - pojk) < Math.Abs(pos - pomn))
        {
            currView = 2;
        }
        else if (Math.Abs(pos - pomc) < Math.Abs(pos - pohm) && Math.Abs(pos - pomc) < Math.Abs(pos - potr) &&
                 Math.Abs(pos - pomc) < Math.Abs(pos - pojk) && Math.Abs(pos - pomc) < Math.Abs(pos - polv) &&
                 Math.Abs(pos - pomc) < Math.Abs(pos - potk) && Math.Abs(pos - pomc) < Math.Abs(pos - posd) &&
                 Math.Abs(pos - pomc) < Math.Abs(pos - poon) && Math.Abs(pos - pomc) < Math.Abs(pos - pomn))
        {
            currView = 3;
        }
        else if (Math.Abs(pos - polv) < Math.Abs(pos - pohm) && Math.Abs(pos - polv) < Math.Abs(pos - potr) &&
                 Math.Abs(pos - polv) < Math.Abs(pos - pojk) && Math.Abs(pos - polv) < Math.Abs(pos - pomc) &&
                 Math.Abs(pos - polv) < Math.Abs(pos - potk) && Math.Abs(pos - polv) < Math.Abs(pos - posd) &&
                 Math.Abs(pos - polv) < Math.Abs(pos - poon) && Math.Abs(pos - polv) < Math.Abs(pos - pomn))
        {
            currView = 4;
        }
        else if (Math.Abs(pos - potk) < Math.Abs(pos - pohm) && Math.Abs(pos - potk) < Math.Abs(pos - potr) &&
                 Math.Abs(pos - potk) < Math.Abs(pos - pojk) && Math.Abs(pos - potk) < Math.Abs(pos - pomc) &&
                 Math.Abs(pos - potk) < Math.Abs(pos - polv) && Math.Abs(pos - potk) < Math.Abs(pos - posd) &&
                 Math.Abs(pos - potk) < Math.Abs(pos - poon) && Math.Abs(pos - potk) < Math.Abs(pos - pomn))
        {
            currView = 5;
        }
        else if (Math.Abs(pos - posd) < Math.Abs(pos - pohm) && Math.Abs(pos - posd) < Math.Abs(pos - potr) &&
                 Math.Abs(pos - posd) < Math.Abs(pos - pojk) && Math.Abs(pos - posd) < Math.Abs(pos - pomc) &&
                 Math.Abs(pos - posd) < Math.Abs(pos - potk) && Math.Abs(pos - posd) < Math.Abs(pos - polv) &&
                 Math.Abs(pos - posd) < Math.Abs(pos - poon) && Math.Abs(pos - posd) < Math.Abs(pos - pomn))
        {
            currView = 6;
        }
        else if (Math.Abs(pos - poon) < Math.Abs(pos - pohm) && Math.Abs(pos - poon) < Math.Abs(pos - potr) &&
                 Math.Abs(pos - poon) < Math.Abs(pos - pojk) && Math.Abs(pos - poon) < Math.Abs(pos - pomc) &&
                 Math.Abs(pos - poon) < Math.Abs(pos - potk) && Math.Abs(pos - poon) < Math.Abs(pos - posd) &&
                 Math.Abs(pos - poon) < Math.Abs(pos - polv) && Math.Abs(pos - poon) < Math.Abs(pos - pomn))
        {
            currView = 7;
        }
        else if (Math.Abs(pos - pomn) < Math.Abs(pos - pohm) && Math.Abs(pos - pomn) < Math.Abs(pos - potr) &&
                 Math.Abs(pos - pomn) < Math.Abs(pos - pojk) && Math.Abs(pos - pomn) < Math.Abs(pos - pomc) &&
                 Math.Abs(pos - pomn) < Math.Abs(pos - potk) && Math.Abs(pos - pomn) < Math.Abs(pos - posd) &&
                 Math.Abs(pos - pomn) < Math.Abs(pos - poon) && Math.Abs(pos - pomn) < Math.Abs(pos - polv))
        {
            currView = 8;
        }
        else
        {
            // Reached when two cards tie for nearest. With sToRonTo at x 0, sJakarta at x 10 and
            // the camera at x 5, both distances are 5 and no branch is strictly smallest. currView
            // then falls to 0, sHochiMinh, whatever that card's distance.
            currView = 0;
        }
    }

    /// <summary>
    /// Steps the camera to the next card in currView order. The index is first re-read from the
    /// camera and any flipped cards are turned back. At index 8, sMonaco, nothing moves. Otherwise
    /// the camera tweens over 0.5 seconds to the next card's full position, including y and z,
    /// whereas OnEnable keeps them.
    /// </summary>
    public void CallNext()
    {
        ListAudio.numsound.Add("3");
        initcurrentView();
        xulydongcuainfotour();
        // The bound is checked before the increment, so currView stays within 0 to 8.
        if (currView < 8)
        {
            currView++;
            if (currView == 0)
            {
                iTween.MoveTo(ViewCamera, sHochiMinh.transform.position, 0.5f);
            }
            else if (currView == 1)
            {
                iTween.MoveTo(ViewCamera, sToRonTo.transform.position, 0.5f);
            }
            else if (currView == 2)
            {
                iTween.MoveTo(ViewCamera, sJakarta.transform.position, 0.5f);
            }
            else if (currView == 3)
            {
                iTween.MoveTo(ViewCamera, sMoscow.transform.position, 0.5f);
            }
            else if (currView == 4)
            {
                iTween.MoveTo(ViewCamera, sLasVeGas.transform.position, 0.5f);
            }
            else if (currView == 5)
            {
                iTween.MoveTo(ViewCamera, sToKyO.transform.position, 0.5f);
            }
            else if (currView == 6)
            {
                iTween.MoveTo(ViewCamera, sSyDney.transform.position, 0.5f);
            }
            else if (currView == 7)
            {
                iTween.MoveTo(ViewCamera, sLonDon.transform.position, 0.5f);
            }
            else if (currView == 8)
            {
                iTween.MoveTo(ViewCamera, sMonaco.transform.position, 0.5f);
            }
        }
    }

    /// <summary>
    /// Mirror of CallNext: it steps to the previous index, and does nothing when the camera is
    /// already nearest sHochiMinh at index 0.
    /// </summary>
    public void CallPrev()
    {
        ListAudio.numsound.Add("3");
        initcurrentView();
        xulydongcuainfotour();
        if (currView > 0)
        {
            currView--;
            if (currView == 0)
            {
                iTween.MoveTo(ViewCamera, sHochiMinh.transform.position, 0.5f);
            }
            else if (currView == 1)
            {
                iTween.MoveTo(ViewCamera, sToRonTo.transform.position, 0.5f);
            }
            else if (currView == 2)
            {
                iTween.MoveTo(ViewCamera, sJakarta.transform.position, 0.5f);
            }
            else if (currView == 3)
            {
                iTween.MoveTo(ViewCamera, sMoscow.transform.position, 0.5f);
            }
            else if (currView == 4)
            {
                iTween.MoveTo(ViewCamera, sLasVeGas.transform.position, 0.5f);
            }
            else if (currView == 5)
            {
                iTween.MoveTo(ViewCamera, sToKyO.transform.position, 0.5f);
            }
            else if (currView == 6)
            {
                iTween.MoveTo(ViewCamera, sSyDney.transform.position, 0.5f);
            }
            else if (currView == 7)
            {
                iTween.MoveTo(ViewCamera, sLonDon.transform.position, 0.5f);
            }
            else if (currView == 8)
            {
                iTween.MoveTo(ViewCamera, sMonaco.transform.position, 0.5f);
            }
        }
    }

    /// <summary>
    /// Back action for the on-screen button and the Escape key. With no dialog flagged, it swaps
    /// the tour scroll and panel for the menu scroll and panel. With a dialog flagged it only runs
    /// CallNo, so one press closes the dialog and a second press leaves the panel.
    /// </summary>
    public void CallBack()
    {
        ListAudio.numsound.Add("3");
        if (!isshowdialog)
        {
            ScrollTour.SetActive(false);
            PanelTour.SetActive(false);
            ScrollMenuView.SetActive(true);
            PanelMenu.SetActive(true);
        }
        else CallNo();
    }

    /// <summary>
    /// Starts the flip to the info face. The flag goes false at once, then a one-second turn to (0,
    /// 90, 10) ends in completeWorld90. iTween finds that callback by name on this GameObject
    /// through onCompleteTarget, so the method name must match the string.
    /// </summary>
    public void CallInfoToronto()
    {
        isworld = false;
        iTween.RotateTo(sToRonTo,
            iTween.Hash("x", 0, "y", 90, "z", 10, "time", 1.0f, "oncomplete", "completeWorld90", "onCompleteTarget",
                gameObject));
    }

    /// <summary>
    /// Second half of the flip. The front content is hidden at the edge-on point and a 1.3-second
    /// turn to (0, 180, 0) starts. completeWorld180 shows the info face 0.4 seconds into that turn.
    /// </summary>
    void completeWorld90()
    {
        sWorldContent.SetActive(false);
        StartCoroutine(completeWorld180());
        Vector3 ii = new Vector3(0, 180, 0);
        iTween.RotateTo(sToRonTo, ii, 1.3f);
    }

    /// <summary>
    /// The 0.4-second wait makes the info face appear while the card is still turning, not at the
    /// edge-on point.
    /// </summary>
    IEnumerator completeWorld180()
    {
        yield return new WaitForSeconds(0.4f);
        sWorldInfo.SetActive(true);
    }

    /// <summary>
    /// Same two-step flip as CallInfoToronto for sJakarta, ending in completeJakata90.
    /// </summary>
    public void CallInfoJakata()
    {
        isjakata = false;
        iTween.RotateTo(sJakarta,
            iTween.Hash("x", 0, "y", 90, "z", 10, "time", 1.0f, "oncomplete", "completeJakata90", "onCompleteTarget",
                gameObject));
    }

    /// <summary>
    /// Also hides sStarJakata so the lock marker does not show on the info face. completeWorld1
    /// reapplies checklocklevel on the way back, which shows the star again if the level is still
    /// below 4.
    /// </summary>
    void completeJakata90()
    {
        sJakataContent.SetActive(false);
        sStarJakata.SetActive(false);
        StartCoroutine(completeJakata180());
        Vector3 ii = new Vector3(0, 180, 0);
        iTween.RotateTo(sJakarta, ii, 1.3f);
    }

    IEnumerator completeJakata180()
    {
        yield return new WaitForSeconds(0.4f);
        sJakataInfo.SetActive(true);
    }

    /// <summary>
    /// Flip to the info face for sMoscow; completeMoscow90 hides sStarMoscow in the same way as for
    /// sJakarta.
    /// </summary>
    public void CallInfoMoscow()
    {
        ismoscow = false;
        iTween.RotateTo(sMoscow,
            iTween.Hash("x", 0, "y", 90, "z", 10, "time", 1.0f, "oncomplete", "completeMoscow90", "onCompleteTarget",
                gameObject));
    }

    void completeMoscow90()
    {
        sMoscowContent.SetActive(false);
        sStarMoscow.SetActive(false);
        StartCoroutine(completeMoscow180());
        Vector3 ii = new Vector3(0, 180, 0);
        iTween.RotateTo(sMoscow, ii, 1.3f);
    }

    IEnumerator completeMoscow180()
    {
        yield return new WaitForSeconds(0.4f);
        sMoscowInfo.SetActive(true);
    }

    /// <summary>
    /// Flip to the info face for sHochiMinh. This card has no lock star, so its flip back in
    /// completeHoChiMinh does not call checklocklevel.
    /// </summary>
    public void CallInfoHoChiMinh()
    {
        ishochiminh = false;
        iTween.RotateTo(sHochiMinh,
            iTween.Hash("x", 0, "y", 90, "z", 10, "time", 1.0f, "oncomplete", "completeHoChiMinh90", "onCompleteTarget",
                gameObject));
    }

    void completeHoChiMinh90()
    {
        sHoChiMinhContent.SetActive(false);
        StartCoroutine(completeHoChiMinh180());
        Vector3 ii = new Vector3(0, 180, 0);
        iTween.RotateTo(sHochiMinh, ii, 1.3f);
    }

    IEnumerator completeHoChiMinh180()
    {
        yield return new WaitForSeconds(0.4f);
        sHoChiMinhInfo.SetActive(true);
    }

    /// <summary>
    /// Flip to the info face for sLasVeGas; its star comes back on the return only below level 8.
    /// </summary>
    public void CallInfoLasvegas()
    {
        islasvegas = false;
        iTween.RotateTo(sLasVeGas,
            iTween.Hash("x", 0, "y", 90, "z", 10, "time", 1.0f, "oncomplete", "completeLasvegas90", "onCompleteTarget",
                gameObject));
    }

    void completeLasvegas90()
    {
        sLasvegasContent.SetActive(false);
        sStarLasVeGas.SetActive(false);
        StartCoroutine(completeLasvegas180());
        Vector3 ii = new Vector3(0, 180, 0);
        iTween.RotateTo(sLasVeGas, ii, 1.3f);
    }

    IEnumerator completeLasvegas180()
    {
        yield return new WaitForSeconds(0.4f);
        sLasvegasInfo.SetActive(true);
    }

    /// <summary>
    /// Flip to the info face for sToKyO; its star comes back on the return only below level 12.
    /// </summary>
    public void CallInfoTokyo()
    {
        istokyo = false;
        iTween.RotateTo(sToKyO,
            iTween.Hash("x", 0, "y", 90, "z", 10, "time", 1.0f, "oncomplete", "completeTokyo90", "onCompleteTarget",
                gameObject));
    }

    void completeTokyo90()
    {
        sTokyoContent.SetActive(false);
        sStarTokyo.SetActive(false);
        StartCoroutine(completeTokyo180());
        Vector3 ii = new Vector3(0, 180, 0);
        iTween.RotateTo(sToKyO, ii, 1.3f);
    }

    IEnumerator completeTokyo180()
    {
        yield return new WaitForSeconds(0.4f);
        sTokyoInfo.SetActive(true);
    }

    /// <summary>
    /// Flip to the info face for sSyDney; its star comes back on the return only below level 16.
    /// </summary>
    public void CallInfoSydney()
    {
        issysdey = false;
        iTween.RotateTo(sSyDney,
            iTween.Hash("x", 0, "y", 90, "z", 10, "time", 1.0f, "oncomplete", "completeSydney90", "onCompleteTarget",
                gameObject));
    }

    void completeSydney90()
    {
        sSydneyContent.SetActive(false);
        sStarSydney.SetActive(false);
        StartCoroutine(completeSydney180());
        Vector3 ii = new Vector3(0, 180, 0);
        iTween.RotateTo(sSyDney, ii, 1.3f);
    }

    IEnumerator completeSydney180()
    {
        yield return new WaitForSeconds(0.4f);
        sSydneyInfo.SetActive(true);
    }

    /// <summary>
    /// Flip to the info face for sLonDon. The info object is the field named sLodonInfo, and it is
    /// shown by completeLondon180.
    /// </summary>
    public void CallInfoLondon()
    {
        islondon = false;
        iTween.RotateTo(sLonDon,
            iTween.Hash("x", 0, "y", 90, "z", 10, "time", 1.0f, "oncomplete", "completeLondon90", "onCompleteTarget",
                gameObject));
    }

    void completeLondon90()
    {
        sLondonContent.SetActive(false);
        sStarLondon.SetActive(false);
        StartCoroutine(completeLondon180());
        Vector3 ii = new Vector3(0, 180, 0);
        iTween.RotateTo(sLonDon, ii, 1.3f);
    }

    IEnumerator completeLondon180()
    {
        yield return new WaitForSeconds(0.4f);
        sLodonInfo.SetActive(true);
    }

    /// <summary>
    /// Flip to the info face for sMonaco; its star comes back on the return only below level 20.
    /// </summary>
    public void CallInfoMonaco()
    {
        ismonaco = false;
        iTween.RotateTo(sMonaco,
            iTween.Hash("x", 0, "y", 90, "z", 10, "time", 1.0f, "oncomplete", "completeMonaco90", "onCompleteTarget",
                gameObject));
    }

    void completeMonaco90()
    {
        sMonacoContent.SetActive(false);
        sStarMonaco.SetActive(false);
        StartCoroutine(completeMonaco180());
        Vector3 ii = new Vector3(0, 180, 0);
        iTween.RotateTo(sMonaco, ii, 1.3f);
    }

    IEnumerator completeMonaco180()
    {
        yield return new WaitForSeconds(0.4f);
        sMonacoInfo.SetActive(true);
    }

    /// <summary>
    /// Returns false when the player's money is below the entry cost for this simpleid: 0 needs
    /// 500, 1 needs 2500, 2 and 8 need 10000, 3 needs 50000, 4 needs 250000, 5 needs 500000, 6
    /// needs 1000000 and 7 needs 2000000. Before returning false it sets the frame up as a shop
    /// offer, with sYes and sNo shown, sAccept hidden and VN.bankhongdutienthamgia in tvReqContent.
    /// </summary>
    bool checkmoney(int simpleid)
    {
		if (simpleid == 0 && ShareNetWork.player.moneys < 500)
        {
            tvReqContent.GetComponent<UILabel>().text = VN.bankhongdutienthamgia;
            sYes.SetActive(true);
            sNo.SetActive(true);
            sAccept.SetActive(false);
            return false;
        }
		if (simpleid == 1 && ShareNetWork.player.moneys < 2500)
        {
            sYes.SetActive(true);
            sNo.SetActive(true);
            sAccept.SetActive(false);
            tvReqContent.GetComponent<UILabel>().text = VN.bankhongdutienthamgia;
            return false;
        }
		if (simpleid == 2 && ShareNetWork.player.moneys < 10000)
        {
            sYes.SetActive(true);
            sNo.SetActive(true);
            sAccept.SetActive(false);
            tvReqContent.GetComponent<UILabel>().text = VN.bankhongdutienthamgia;
            return false;
        }
		if (simpleid == 3 && ShareNetWork.player.moneys < 50000)
        {
            sYes.SetActive(true);
            sNo.SetActive(true);
            sAccept.SetActive(false);
            tvReqContent.GetComponent<UILabel>().text = VN.bankhongdutienthamgia;
            return false;
        }
		if (simpleid == 4 && ShareNetWork.player.moneys < 250000)
        {
            sYes.SetActive(true);
            sNo.SetActive(true);
            sAccept.SetActive(false);
            tvReqContent.GetComponent<UILabel>().text = VN.bankhongdutienthamgia;
            return false;
        }
		if (simpleid == 5 && ShareNetWork.player.moneys < 500000)
        {
            sYes.SetActive(true);
            sNo.SetActive(true);
            sAccept.SetActive(false);
            tvReqContent.GetComponent<UILabel>().text = VN.bankhongdutienthamgia;
            return false;
        }
		if (simpleid == 6 && ShareNetWork.player.moneys < 1000000)
        {
            sYes.SetActive(true);
            sNo.SetActive(true);
            sAccept.SetActive(false);
            tvReqContent.GetComponent<UILabel>().text = VN.bankhongdutienthamgia;
            return false;
        }
		if (simpleid == 7 && ShareNetWork.player.moneys < 2000000)
        {
            sYes.SetActive(true);
            sNo.SetActive(true);
            sAccept.SetActive(false);
            tvReqContent.GetComponent<UILabel>().text = VN.bankhongdutienthamgia;
            return false;
        }
		if (simpleid == 8 && ShareNetWork.player.moneys < 10000)
        {
            sYes.SetActive(true);
            sNo.SetActive(true);
            sAccept.SetActive(false);
            tvReqContent.GetComponent<UILabel>().text = VN.bankhongdutienthamgia;
            return false;
        }
        // The same button and text setup is applied when the check passes. Callers that pair this
        // with checkstar run checkstar next, which overwrites it, and the frame is only shown
        // after a failed check.
        sYes.SetActive(true);
        sNo.SetActive(true);
        sAccept.SetActive(false);
        tvReqContent.GetComponent<UILabel>().text = VN.bankhongdutienthamgia;
        return true;
    }

    /// <summary>
    /// Level gate for a simpleid, with the same thresholds as checklocklevel: 1 and 2 need level 4,
    /// 3 needs 8, 4 needs 12, 5 needs 16, 6 needs 18 and 7 needs 20. Ids with no branch, such as 0,
    /// pass. Its frame setup shows only sAccept, with VN.banchuaducapdothamgiacua in tvReqContent.
    /// </summary>
    bool checkstar(int simpleid)
    {
		int level = ShareNetWork.player.getLevel();
		if (simpleid == 1 && level < 4)
        {
            sYes.SetActive(false);
            sNo.SetActive(false);
            sAccept.SetActive(true);
            tvReqContent.GetComponent<UILabel>().text = VN.banchuaducapdothamgiacua;
            return false;
        }
		if (simpleid == 2 && level < 4)
        {
            sYes.SetActive(false);
            sNo.SetActive(false);
            sAccept.SetActive(true);
            tvReqContent.GetComponent<UILabel>().text = VN.banchuaducapdothamgiacua;
            return false;
        }
		if (simpleid == 3 && level < 8)
        {
            sYes.SetActive(false);
            sNo.SetActive(false);
            sAccept.SetActive(true);
            tvReqContent.GetComponent<UILabel>().text = VN.banchuaducapdothamgiacua;
            return false;
        }
		if (simpleid == 4 && level < 12)
        {
            sYes.SetActive(false);
            sNo.SetActive(false);
            sAccept.SetActive(true);
            tvReqContent.GetComponent<UILabel>().text = VN.banchuaducapdothamgiacua;
            return false;
        }
		if (simpleid == 5 && level < 16)
        {
            sYes.SetActive(false);
            sNo.SetActive(false);
            sAccept.SetActive(true);
            tvReqContent.GetComponent<UILabel>().text = VN.banchuaducapdothamgiacua;
            return false;
        }
		if (simpleid == 6 && level < 18)
        {
            sYes.SetActive(false);
            sNo.SetActive(false);
            sAccept.SetActive(true);
            tvReqContent.GetComponent<UILabel>().text = VN.banchuaducapdothamgiacua;
            return false;
        }
		if (simpleid == 7 && level < 20)
        {
            sYes.SetActive(false);
            sNo.SetActive(false);
            sAccept.SetActive(true);
            tvReqContent.GetComponent<UILabel>().text = VN.banchuaducapdothamgiacua;
            return false;
        }
        // Callers write checkmoney(id) && checkstar(id), so this runs only after money passed. For
        // sJakarta with 3000 money at level 2, the frame ends up accept-only with the level text.
        // With 1000 money, checkstar never runs and the Yes and No shop offer stays.
        sYes.SetActive(false);
        sNo.SetActive(false);
        sAccept.SetActive(true);
        tvReqContent.GetComponent<UILabel>().text = VN.banchuaducapdothamgiacua;
        return true;
    }

    /// <summary>
    /// Fetches ShareNetWork.porturl and waits for the download to finish before reading the body.
    /// </summary>
    private IEnumerator doWWW()
    {
        // Expects a body of the form "host:port"; only the text after the first colon is parsed,
        // so "x:9000" gives port 9000. A body with no colon or a non-numeric port keeps the old
        // port.
        string url = ShareNetWork.porturl;
        WWW www = new WWW(url);
        yield return www;
        // An empty or missing body also leaves ShareNetWork.port unchanged.
        if (www != null && www.text != null && !www.text.Equals(string.Empty))
        {
            string[] parts = www.text.Split(':');
            int newport;
            if (parts.Length > 1 && int.TryParse(parts[1], out newport))
            {
                ShareNetWork.port = newport;
            }
        }
        // Runs whether or not a port was read. baotri is cleared so the next card tap takes the
        // normal path, and setnullTCP is called on the shared session.
        ShareNetWork.baotri = 0;
        ShareNetWork.session.setnullTCP();
    }

    /// <summary>
    /// Tap handler for the sToRonTo card, simpleid 0. While ShareNetWork.baotri is non-zero, the
    /// tap only starts doWWW, so the player has to tap again once it completes. With the front face
    /// up, the handler checks money and level and loads FindPlayer. With the info face up, the tap
    /// flips the card back instead.
    /// </summary>
    public void CallToronto()
    {
        if (ShareNetWork.baotri != 0)
        {
            StartCoroutine(doWWW());
        }
        else
        {
            if (isworld)
            {
                if (checkmoney(0) && checkstar(0))
                {
                    sgoogleanalytics.LogEvent("Single Ha Noi", "Call find Player", "SimpleTour", 0);
					// simpleplayId is set on the shared player before the scene load, so the
					// chosen card's id is already in place when FindPlayer starts loading.
					ShareNetWork.player.simpleplayId = 0;
                    AutoFade.LoadLevel("FindPlayer", 0.5f, 0.2f, Color.clear);
                }
                else
                {
                    // After a failed check, the requirement frame replaces the tour scroll and
                    // profile, and isshowdialog makes Back and OnDisable close it. The labels show
                    // this card's cost of 500 and the value 1.
                    isshowdialog = true;
                    tvReqMoney.GetComponent<UILabel>().text = "500";
                    tvReqStar.GetComponent<UILabel>().text = "1";
                    ScrollTour.SetActive(false);
                    sFrofile.SetActive(false);
                    sFrameReq.SetActive(true);
                }
            }
            else
            {
                // Same flip-back as xulydongcuainfotour does for this card, ending in
                // completeWorld0.
                sWorldInfo.SetActive(false);
                iTween.RotateTo(sToRonTo, iTween.Hash("x", 0, "y", -90, "z", -10, "time", 1.0f, "oncomplete",
                    "completeWorld0", "onCompleteTarget",
                    gameObject));
            }
        }
    }

    /// <summary>
    /// Tap handler for sHochiMinh, simpleid 8. It runs only a money check of 10000, with no level
    /// check, and its frame labels show "&gt;=10000" and 1. The analytics event is logged with
    /// value 0.
    /// </summary>
    public void CallHoChiMinh()
    {
        if (ShareNetWork.baotri != 0)
        {
            StartCoroutine(doWWW());
        }
        else
        {
            if (ishochiminh)
            {
                if (checkmoney(8))
                {
                    sgoogleanalytics.LogEvent("Single Tat Tay", "Call find Player", "SimpleTour", 0);
					ShareNetWork.player.simpleplayId = 8;
                    AutoFade.LoadLevel("FindPlayer", 0.5f, 0.2f, Color.clear);
                }
                else
                {
                    isshowdialog = true;
                    tvReqMoney.GetComponent<UILabel>().text = ">=10000";
                    tvReqStar.GetComponent<UILabel>().text = "1";
                    ScrollTour.SetActive(false);
                    sFrofile.SetActive(false);
                    sFrameReq.SetActive(true);
                }
            }
            else
            {
                sHoChiMinhInfo.SetActive(false);
                iTween.RotateTo(sHochiMinh,
                    iTween.Hash("x", 0, "y", -90, "z", -10, "time", 1.0f, "oncomplete", "completeHoChiMinh",
                        "onCompleteTarget",
                        gameObject));
            }
        }
    }

    /// <summary>
    /// Tap handler for sJakarta, simpleid 1: it needs 2500 money and level 4, and its flip-back
    /// ends in completeWorld1.
    /// </summary>
    public void CallJakata()
    {
        if (ShareNetWork.baotri != 0)
        {
            StartCoroutine(doWWW());
        }
        else
        {
            if (isjakata)
            {
                if (checkmoney(1) && checkstar(1))
                {
                    sgoogleanalytics.LogEvent("Single Jakata", "Call find Player", "SimpleTour", 1);
					ShareNetWork.player.simpleplayId = 1;
                    AutoFade.LoadLevel("FindPlayer", 0.5f, 0.2f, Color.clear);
                }
                else
                {
                    isshowdialog = true;
                    tvReqMoney.GetComponent<UILabel>().text = "2500";
                    tvReqStar.GetComponent<UILabel>().text = "4";
                    ScrollTour.SetActive(false);
                    sFrofile.SetActive(false);
                    sFrameReq.SetActive(true);
                }
            }
            else
            {
                sJakataInfo.SetActive(false);
                iTween.RotateTo(sJakarta,
                    iTween.Hash("x", 0, "y", -90, "z", -10, "time", 1.0f, "oncomplete", "completeWorld1",
                        "onCompleteTarget",
                        gameObject));
            }
        }
    }

    /// <summary>
    /// Tap handler for sMoscow, simpleid 2: it needs 10000 money and level 4, and its flip-back
    /// ends in completeWorld2.
    /// </summary>
    public void CallMoscow()
    {
        if (ShareNetWork.baotri != 0)
        {
            StartCoroutine(doWWW());
        }
        else
        {
            if (ismoscow)
            {
                if (checkmoney(2) && checkstar(2))
                {
                    sgoogleanalytics.LogEvent("Single Moscow", "Call find Player", "SimpleTour", 2);
					ShareNetWork.player.simpleplayId = 2;
                    AutoFade.LoadLevel("FindPlayer", 0.5f, 0.2f, Color.clear);
                }
                else
                {
                    isshowdialog = true;
                    tvReqMoney.GetComponent<UILabel>().text = "10000";
                    tvReqStar.GetComponent<UILabel>().text = "4";
                    ScrollTour.SetActive(false);
                    sFrofile.SetActive(false);
                    sFrameReq.SetActive(true);
                }
            }
            else
            {
                sMoscowInfo.SetActive(false);
                iTween.RotateTo(sMoscow, iTween.Hash("x", 0, "y", -90, "z", -10, "time", 1.0f, "oncomplete",
                    "completeWorld2", "onCompleteTarget",
                    gameObject));
            }
        }
    }

    /// <summary>
    /// Tap handler for sLasVeGas, simpleid 3: it needs 50000 money and level 8, and its flip-back
    /// ends in completeWorld3.
    /// </summary>
    public void CallLasVeGas()
    {
        if (ShareNetWork.baotri != 0)
        {
            StartCoroutine(doWWW());
        }
        else
        {
            if (islasvegas)
            {
                if (checkmoney(3) && checkstar(3))
                {
                    sgoogleanalytics.LogEvent("Single LasVeGas", "Call find Player", "SimpleTour", 3);
					ShareNetWork.player.simpleplayId = 3;
                    AutoFade.LoadLevel("FindPlayer", 0.5f, 0.2f, Color.clear);
                }
                else
                {
                    isshowdialog = true;
                    tvReqMoney.GetComponent<UILabel>().text = "50000";
                    tvReqStar.GetComponent<UILabel>().text = "8";
                    ScrollTour.SetActive(false);
                    sFrofile.SetActive(false);
                    sFrameReq.SetActive(true);
                }
            }
            else
            {
                sLasvegasInfo.SetActive(false);
                iTween.RotateTo(sLasVeGas, iTween.Hash("x", 0, "y", -90, "z", -10, "time", 1.0f, "oncomplete",
                    "completeWorld3", "onCompleteTarget",
                    gameObject));
            }
        }
    }

    /// <summary>
    /// Tap handler for sToKyO, simpleid 4: it needs 250000 money and level 12, and its flip-back
    /// ends in completeWorld4.
    /// </summary>
    public void CallTokyo()
    {
        if (ShareNetWork.baotri != 0)
        {
            StartCoroutine(doWWW());
        }
        else
        {
            if (istokyo)
            {
                if (checkmoney(4) && checkstar(4))
                {
                    sgoogleanalytics.LogEvent("Single Tokyo", "Call find Player", "SimpleTour", 4);
					ShareNetWork.player.simpleplayId = 4;
                    AutoFade.LoadLevel("FindPlayer", 0.5f, 0.2f, Color.clear);
                }
                else
                {
                    isshowdialog = true;
                    tvReqMoney.GetComponent<UILabel>().text = "250000";
                    tvReqStar.GetComponent<UILabel>().text = "12";
                    ScrollTour.SetActive(false);
                    sFrofile.SetActive(false);

                    sFrameReq.SetActive(true);
                }
            }
            else
            {
                sTokyoInfo.SetActive(false);
                iTween.RotateTo(sToKyO, iTween.Hash("x", 0, "y", -90, "z", -10, "time", 1.0f, "oncomplete",
                    "completeWorld4", "onCompleteTarget",
                    gameObject));
            }
        }
    }

    /// <summary>
    /// Tap handler for sSyDney, simpleid 5: it needs 500000 money and level 16, and its flip-back
    /// ends in completeWorld5.
    /// </summary>
    public void CallSydney()
    {
        if (ShareNetWork.baotri != 0)
        {
            StartCoroutine(doWWW());
        }
        else
        {
            if (issysdey)
            {
                if (checkmoney(5) && checkstar(5))
                {
                    sgoogleanalytics.LogEvent("Single Sydney", "Call find Player", "SimpleTour", 5);
					ShareNetWork.player.simpleplayId = 5;
                    AutoFade.LoadLevel("FindPlayer", 0.5f, 0.2f, Color.clear);
                }
                else
                {
                    isshowdialog = true;
                    tvReqMoney.GetComponent<UILabel>().text = "500000";
                    tvReqStar.GetComponent<UILabel>().text = "16";
                    ScrollTour.SetActive(false);
                    sFrofile.SetActive(false);

                    sFrameReq.SetActive(true);
                }
            }
            else
            {
                sSydneyInfo.SetActive(false);
                iTween.RotateTo(sSyDney, iTween.Hash("x", 0, "y", -90, "z", -10, "time", 1.0f, "oncomplete",
                    "completeWorld5", "onCompleteTarget",
                    gameObject));
            }
        }
    }

    /// <summary>
    /// Tap handler for sLonDon, simpleid 6: it needs 1000000 money and level 18, and its flip-back
    /// ends in completeWorld6.
    /// </summary>
    public void CallLonDon()
    {
        if (ShareNetWork.baotri != 0)
        {
            StartCoroutine(doWWW());
        }
        else
        {
            if (islondon)
            {
                if (checkmoney(6) && checkstar(6))
                {
                    sgoogleanalytics.LogEvent("Single LonDon", "Call find Player", "SimpleTour", 6);
					ShareNetWork.player.simpleplayId = 6;
                    AutoFade.LoadLevel("FindPlayer", 0.5f, 0.2f, Color.clear);
                }
                else
                {
                    isshowdialog = true;
                    tvReqMoney.GetComponent<UILabel>().text = "1000000";
                    tvReqStar.GetComponent<UILabel>().text = "18";
                    ScrollTour.SetActive(false);
                    sFrofile.SetActive(false);

                    sFrameReq.SetActive(true);
                }
            }
            else
            {
                sLodonInfo.SetActive(false);
                iTween.RotateTo(sLonDon,
                    iTween.Hash("x", 0, "y", -90, "z", -10, "time", 1.0f, "oncomplete", "completeWorld6",
                        "onCompleteTarget",
                        gameObject));
            }
        }
    }

    /// <summary>
    /// Tap handler for sMonaco, simpleid 7: it needs 2000000 money and level 20, and its flip-back
    /// ends in completeWorld7.
    /// </summary>
    public void CallMonaco()
    {
        if (ShareNetWork.baotri != 0)
        {
            StartCoroutine(doWWW());
        }
        else
        {
            if (ismonaco)
            {
                if (checkmoney(7) && checkstar(7))
                {
                    sgoogleanalytics.LogEvent("Single Monaco", "Call find Player", "SimpleTour", 7);
					ShareNetWork.player.simpleplayId = 7;
                    AutoFade.LoadLevel("FindPlayer", 0.5f, 0.2f, Color.clear);
                }
                else
                {
                    isshowdialog = true;
                    tvReqMoney.GetComponent<UILabel>().text = "2000000";
                    tvReqStar.GetComponent<UILabel>().text = "20";
                    ScrollTour.SetActive(false);
                    sFrofile.SetActive(false);
                    sFrameReq.SetActive(true);
                }
            }
            else
            {
                sMonacoInfo.SetActive(false);
                iTween.RotateTo(sMonaco,
                    iTween.Hash("x", 0, "y", -90, "z", -10, "time", 1.0f, "oncomplete", "completeWorld7",
                        "onCompleteTarget",
                        gameObject));
            }
        }
    }

    /// <summary>
    /// Callback at the edge-on point of the flip back. It shows the front content and starts a
    /// 1.5-second turn to zero. The flag is set true here, at the start of that turn, so a tap
    /// during the first one-second half still takes the flip-back branch and restarts it.
    /// </summary>
    void completeWorld0()
    {
        sWorldContent.SetActive(true);
        Vector3 ii = new Vector3(0, 0, 0);
        iTween.RotateTo(sToRonTo, ii, 1.5f);
        isworld = true;
    }

    /// <summary>
    /// Same callback for sHochiMinh; it sets ishochiminh true as the last half-turn starts.
    /// </summary>
    void completeHoChiMinh()
    {
        sHoChiMinhContent.SetActive(true);
        Vector3 ii = new Vector3(0, 0, 0);
        iTween.RotateTo(sHochiMinh, ii, 1.5f);
        ishochiminh = true;
    }

    /// <summary>
    /// Reapplies checklocklevel because completeJakata90 hid sStarJakata. The call also refreshes
    /// the other six stars from the current level.
    /// </summary>
    void completeWorld1()
    {
        sJakataContent.SetActive(true);
		checklocklevel(ShareNetWork.player.getLevel());
        Vector3 ii = new Vector3(0, 0, 0);
        iTween.RotateTo(sJakarta, ii, 1.5f);
        isjakata = true;
    }

    /// <summary>
    /// Return callback for sMoscow; checklocklevel brings back sStarMoscow below level 4.
    /// </summary>
    void completeWorld2()
    {
        sMoscowContent.SetActive(true);
		checklocklevel(ShareNetWork.player.getLevel());
        Vector3 ii = new Vector3(0, 0, 0);
        iTween.RotateTo(sMoscow, ii, 1.5f);
        ismoscow = true;
    }

    /// <summary>
    /// Return callback for sLasVeGas, with the same star refresh.
    /// </summary>
    void completeWorld3()
    {
        sLasvegasContent.SetActive(true);
		checklocklevel(ShareNetWork.player.getLevel());
        Vector3 ii = new Vector3(0, 0, 0);
        iTween.RotateTo(sLasVeGas, ii, 1.5f);
        islasvegas = true;
    }

    /// <summary>
    /// Return callback for sToKyO, with the same star refresh.
    /// </summary>
    void completeWorld4()
    {
        sTokyoContent.SetActive(true);
		checklocklevel(ShareNetWork.player.getLevel());
        Vector3 ii = new Vector3(0, 0, 0);
        iTween.RotateTo(sToKyO, ii, 1.5f);
        istokyo = true;
    }

    /// <summary>
    /// Return callback for sSyDney, with the same star refresh.
    /// </summary>
    void completeWorld5()
    {
        sSydneyContent.SetActive(true);
		checklocklevel(ShareNetWork.player.getLevel());
        Vector3 ii = new Vector3(0, 0, 0);
        iTween.RotateTo(sSyDney, ii, 1.5f);
        issysdey = true;
    }

    /// <summary>
    /// Return callback for sLonDon, with the same star refresh.
    /// </summary>
    void completeWorld6()
    {
        sLondonContent.SetActive(true);
		checklocklevel(ShareNetWork.player.getLevel());
        Vector3 ii = new Vector3(0, 0, 0);
        iTween.RotateTo(sLonDon, ii, 1.5f);
        islondon = true;
    }

    /// <summary>
    /// Return callback for sMonaco, with the same star refresh.
    /// </summary>
    void completeWorld7()
    {
        sMonacoContent.SetActive(true);
		checklocklevel(ShareNetWork.player.getLevel());
        Vector3 ii = new Vector3(0, 0, 0);
        iTween.RotateTo(sMonaco, ii, 1.5f);
        ismonaco = true;
    }

    /// <summary>
    /// Stores 99 under "rateapp" so the 1, 5 or 10 check in OnEnable no longer matches. It then
    /// opens the store page and restores the views the prompt hid.
    /// </summary>
    public void CallRate()
    {
        PlayerPrefs.SetInt("rateapp", 99);
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.jalvinix.pooltour");
        sDialogRate.SetActive(false);
        sAllProfile.SetActive(true);
        isshowdialog = false;
        scrollsimple.SetActive(true);
    }

    /// <summary>
    /// Counts a decline: the shared count rises by one and is saved under "rateapp". The prompt
    /// opens again only on an enable where the stored value is 5 or 10.
    /// </summary>
    public void CallNoRate()
    {
        isshowdialog = false;
        ShareNetWork.numrate++;
        PlayerPrefs.SetInt("rateapp", ShareNetWork.numrate);
        sDialogRate.SetActive(false);
        sAllProfile.SetActive(true);
        scrollsimple.SetActive(true);
    }

    /// <summary>
    /// Shop button of the requirement frame. It closes the frame, restores the tour views, sets
    /// ShareNetWork.iCallShop to 1 and loads the Shop scene.
    /// </summary>
    public void CallYes()
    {
        isshowdialog = false;
        sFrameReq.SetActive(false);
        ScrollTour.SetActive(true);
        sFrofile.SetActive(true);
        ShareNetWork.iCallShop = 1;
        AutoFade.LoadLevel("Shop", 0.5f, 0.2f, Color.clear);
    }

    /// <summary>
    /// Closes the requirement frame and restores the tour scroll and profile. The rate prompt's
    /// objects are not touched here.
    /// </summary>
    public void CallNo()
    {
        isshowdialog = false;
        sFrameReq.SetActive(false);
        ScrollTour.SetActive(true);
        sFrofile.SetActive(true);
    }
}
