/*
 * Runs a 25-slot prize wheel screen where each spin costs one stored spin and the slot the wheel
 * stops on either changes the spin count or credits chips. CallStartSpin draws a weighted slot and
 * derives a start speed. FixedUpdate slows the wheel, resolves the prize, reports it to the server
 * with message 69 and starts closealight, which reveals the prize and re-enables input. Buying
 * spins sends message 71 with this object as listener, and its callbacks only set flags that
 * Update turns into UI changes or a move to the Shop scene. isshowdialog and isstartspin together
 * block leaving the screen and opening the buy dialog.
 */
using UnityEngine;
using System.Collections;
using UnityPluginForWindowsPhone;
using System.Collections.Generic;

public class Luckybox : MonoBehaviour, buyspinListener {
	public GameObject sButtonStart;
	public GameObject sCircle;
	public GameObject tvchip;
	public GameObject tvname;
	public GameObject tvlevel;
	public GameObject alight;
	public GameObject sbonus;
	public GameObject tvchipbonus;
	public GameObject tvspin;
	public GameObject sDialog;
	public GameObject tvchipdialog;
	public GameObject DialogBuySpin;
	public GameObject sprofile;
	public GameObject particlesystembonus;
	public GameObject FrameLuckyBox;
	public GameObject ScrollMenuView;
	public GameObject PanelMenu;
	public GameObject LogoPublic;
	public GameObject PublicTotalMoney;
	public GameObject PublicBottom;
	public GameObject sBlue;
	public GameObject sAvatar;
	public Sprite spritedefault;
	private bool isstartspin			= false;
	private bool isendspin				= false;
	private bool ismualoi				= false;
	private bool ismuathanhcong			= false;
	private bool isshowdialog			= false;
	private string messmualoi			= string.Empty;
	private string messmuathanhcong		= string.Empty;
	/// <summary>
	/// Deceleration in degrees per second squared. CallStartSpin derives the start speed from it so
	/// the wheel comes to rest after covering gocquay.
	/// </summary>
	private float gia_toc_quay 			= 100f;
	private float gocquay;
	private float thoi_gian_quay;
	private float goc_hien_tai;
	private float tong_goc_quay_duoc;
	private float van_toc_quay;
	private float goc_bg_ket_thuc_quay;
	/// <summary>
	/// Angular width of one slot: 25 slots of 14.4 degrees make 360.
	/// </summary>
	private float goc_item = 14.4f;
	public int vi_tri_item_nhan_duoc;
	private float time_show_nhan_thuong;
	public bool dang_quay;
	/// <summary>
	/// Chip amount of the last win on this visit, used in the share texts.
	/// </summary>
	private long moneyspined;
	/// <summary>
	/// Chip balance captured before crediting, used as the base for the count-up in closealight.
	/// </summary>
	private long money;
	/// <summary>
	/// value_items and valueitemnum are parallel arrays indexed by slot. Indexes 1, 6, 17 and 23
	/// are the spin outcomes and the rest are chip amounts.
	/// </summary>
	private string[] value_items = { "+500", "Mất lượt", "+300", "+7.500", "+500", "+50", "Thêm 2 lượt", "+10.000", "+20", "+20.000", "+50", "+2.000", "+50.000", "+1", "+3.000", "+100.000", "+100", "Thêm 1 lượt", "+300", "+1.000", "+10", "+100", "+5.000", "Thêm 5 lượt", "+30" };
	private int[] valueitemnum		= { 500,-1, 300, 7500, 500,50,2,10000,20,20000,50,2000,50000,1,3000,100000,100,1,300,1000,10,100,5000,5,30};

	// Use this for initialization
	void Start () {

	}
	/// <summary>
	/// Resets spin and dialog state every time the screen is shown and refills the profile labels
	/// from the shared player.
	/// </summary>
	void OnEnable(){
		ListAudio.numsound.Add("10");
		Adunion4Unity.Instance.showInterstitialAd ("gamestart");
		ShareNetWork.isshowdialogpublic = false;
		ListAudio.volumebackground = 0.1f;
		isstartspin = false;
		isendspin = false;
		ismualoi = false;
		ismuathanhcong = false;
		isshowdialog = false;
		moneyspined = 0;
		sButtonStart.GetComponent<BoxCollider>().enabled = true;
		sButtonStart.GetComponent<UISprite>().spriteName = "button";
		tvname.GetComponent<UILabel> ().text = string.Empty + ShareNetWork.player.name;
		tvlevel.GetComponent<TextMesh> ().text = string.Empty + ShareNetWork.player.getLevel();
		tvchip.GetComponent<UILabel> ().text = string.Empty + ShareNetWork.player.moneys;
		tvspin.GetComponent<UILabel>().text = VN.luot + ShareNetWork.player.numspin;
		// Fills the XP bar with progress inside the current level: xp 150 between 100 and 200
		// gives a scale of 0.5.
		float f = (float)(ShareNetWork.player.record.getXp () - ShareNetWork.player.MaxOldXp) / (float)(ShareNetWork.player.MaxXp - ShareNetWork.player.MaxOldXp);
		sBlue.transform.localScale = new Vector3 (f, sBlue.transform.localScale.y, sBlue.transform.localScale.z);
		// A cached avatar texture is reused, a missing one is downloaded for the player's nick,
		// and other login types show the default sprite.
		if(ShareNative.textFb2 != null && ShareNetWork.player.ilogin == 0){
			GetTexture();
		}else if(ShareNetWork.player.ilogin == 0){
			StartCoroutine (LoadAvatar (ShareNetWork.player.nick ));
		}else{
			sAvatar.GetComponent<SpriteRenderer>().sprite = spritedefault;
		}
	}
	private void GetTexture(){
		SpriteRenderer spriteRenderers = sAvatar.GetComponent<SpriteRenderer> ();
		spriteRenderers.sprite = Sprite.Create (ShareNative.textFb2, spriteRenderers.sprite.rect, new Vector2(0.5f, 0.5f));
	}
	/// <summary>
	/// Creates the texture and the sprite over it before the image is loaded, so the sprite shows
	/// the picture once LoadImageIntoTexture fills that same texture.
	/// </summary>
	IEnumerator LoadAvatar(string uid) 
	{
		WWW url =  new WWW("https://graph.facebook.com/"+uid+"/picture?height=135&type=normal&width=135");
		yield return url; // Wait for download to complete
		ShareNative.textFb2 = new Texture2D(128,128, TextureFormat.DXT1, false);
		GetTexture();
		url.LoadImageIntoTexture(ShareNative.textFb2);
	}
	/// <summary>
	/// The buy-spin callbacks only raise flags, and this loop applies at most one of them per
	/// frame. Escape takes priority over both.
	/// </summary>
	void Update(){
		if(Input.GetKeyDown(KeyCode.Escape)){
			CallBack();
			return;
		}
		// A failed purchase closes the dialog and moves to the Shop scene with the server message
		// queued for display.
		if (ismualoi) {
			ismualoi = false;
			CallcloseDialogBuySpin();
			PublicControl.tvmessage = messmualoi;
			PublicControl.iscallmessage = true;
			ShareNetWork.iCallShop = 2;
			AutoFade.LoadLevel ("Shop", 0.5f,0.2f,Color.clear);
			return;
		}
		if(ismuathanhcong){
			ismuathanhcong = false;
			CallcloseDialogBuySpin();
			PublicControl.tvmessage = messmuathanhcong;
			PublicControl.iscallmessage = true;
			tvspin.GetComponent<UILabel>().text = VN.luot + ShareNetWork.player.numspin;
			return;
		}

	}
	/// <summary>
	/// Maps a draw from 1 to 2103 to a slot index through cumulative ranges, so each slot's weight
	/// is its range width. Slots 7 and 9 get two values each, while 12 and 15 get one. Any value
	/// matched by no branch returns 13.
	/// </summary>
	private int getnumitem(int num){
		if(num >= 1 && num <= 100){
			return 0;
		}else if(num > 100 && num <= 200){
			return 1;
		}else if(num > 200 && num <= 300){
			return 2;
		}else if(num > 300 && num <= 400){
			return 3;
		}else if(num > 400 && num <= 500){
			return 4;
		}else if(num > 500 && num <= 600){
			return 5;
		}else if(num > 600 && num <= 700){
			return 6;
		}else if(num > 700 && num <= 702){
			return 7;
		}else if(num > 702 && num <= 801){
			return 8;
		}else if(num > 801 && num <= 803){
			return 9;
		}else if(num > 803 && num <= 902){
			return 10;
		}else if(num > 902 && num <= 1002){
			return 11;
		}else if(num == 1003){
			return 12;
		}else if(num > 1003 && num <= 1103){
			return 13;
		}else if(num > 1103 && num <= 1203){
			return 14;
		}else if(num == 1204){
			return 15;
		}else if(num > 1204 && num <= 1304){
			return 16;
		}else if(num > 1304 && num <= 1404){
			return 17;
		}else if(num <= 1504){
			return 18;
		}else if(num <= 1604){
			return 19;
		}else if(num > 1604 && num <= 1704){
			return 20;
		}else if(num > 1704 && num <= 1804){
			return 21;
		}else if(num > 1804 && num <= 1904){
			return 22;
		}else if(num > 2002 && num <= 2004){
			return 23;
		}else if(num > 2004 && num <= 2104){
			return 24;
		}
		return 13;
	}
	/// <summary>
	/// While spinning, each physics step moves the wheel by the distance covered under constant
	/// deceleration. This continues until the accumulated negative angle reaches gocquay or the
	/// speed runs out. The prize is then resolved once, with isendspin as the guard.
	/// </summary>
	void FixedUpdate () {
		if (isstartspin && !isendspin) {
			if (tong_goc_quay_duoc > gocquay && van_toc_quay > 0) {
				thoi_gian_quay += Time.deltaTime;
				van_toc_quay = van_toc_quay - gia_toc_quay * Time.deltaTime;
				tong_goc_quay_duoc = tong_goc_quay_duoc - (van_toc_quay * Time.deltaTime - gia_toc_quay * Time.deltaTime * Time.deltaTime/2);
				sCircle.GetComponent<Transform>().localEulerAngles = new Vector3(0,0,tong_goc_quay_duoc);
			}
			else {
				goc_bg_ket_thuc_quay = sCircle.GetComponent<Transform>().localEulerAngles.z;

				// When the wheel stops within a quarter slot of a border, it is nudged a quarter
				// slot inward so it does not rest on a divider.
				if ((goc_bg_ket_thuc_quay + goc_item/2) % goc_item < goc_item/4) {
					sCircle.GetComponent<Transform>().localEulerAngles = new Vector3(0,0,goc_bg_ket_thuc_quay + goc_item/4);
				}
				if ((goc_bg_ket_thuc_quay + goc_item/2) % goc_item > 3*goc_item/4) {
					sCircle.GetComponent<Transform>().localEulerAngles = new Vector3(0,0,goc_bg_ket_thuc_quay - goc_item/4);
				}
				// Slot index comes from the stop angle read before the nudge. For example, z = 100
				// gives (100 + 7.2) / 14.4 = 7.44, which is slot 7.
				vi_tri_item_nhan_duoc = ((int)((goc_bg_ket_thuc_quay + goc_item/2)/goc_item))%25;
				tvchipbonus.GetComponent<UILabel>().text = value_items[vi_tri_item_nhan_duoc];
				isendspin = true;
				alight.SetActive (true);
				sbonus.SetActive(true);
				ListAudio.numsound.Add("13");
				particlesystembonus.GetComponent<ParticleSystem>().Play();
				// For spin outcomes, slot 1 adds nothing and the others add 2, 1 or 5 spins.
				// isstartspin is cleared at once because no prize dialog follows.
				if(vi_tri_item_nhan_duoc == 1 || vi_tri_item_nhan_duoc == 6 || vi_tri_item_nhan_duoc == 17 || vi_tri_item_nhan_duoc == 23){
					if(vi_tri_item_nhan_duoc == 1){
						ListAudio.numsound.Add("15");
					}else{
						ListAudio.numsound.Add("14");
						ShareNetWork.player.numspin+= valueitemnum[vi_tri_item_nhan_duoc];
					}
					if(ShareNetWork.player.numspin < 0){
						ShareNetWork.player.numspin = 0;
					}
					isshowdialog = false;
					isstartspin = false;
					// Reports the result to the server. Spin outcomes send type byte 0 with the
					// new spin count; chip outcomes below send byte 1 with the count and the chip
					// amount.
					Message msg = new Message(69);
					myIO.writeByte(0,msg);
					myIO.writeInt(ShareNetWork.player.numspin, msg);
					ShareNetWork.session.sendMessageTCP(msg);
				}else{
					ListAudio.numsound.Add("8");
					// The balance is saved before crediting so closealight can count up from it.
					money = ShareNetWork.player.moneys;
					moneyspined = valueitemnum[vi_tri_item_nhan_duoc];
					Message msg = new Message(69);
					myIO.writeByte(1,msg);
					myIO.writeInt(ShareNetWork.player.numspin, msg);
					myIO.writeLong(moneyspined, msg);
					ShareNetWork.session.sendMessageTCP(msg);
					long value		= valueitemnum[vi_tri_item_nhan_duoc];
					ShareNetWork.player.moneys		+= value;
					ShareNetWork.player.moneyearn	+= value;
					if(ShareNetWork.player.moneys > ShareNetWork.player.moneymax){
						ShareNetWork.player.moneymax	= ShareNetWork.player.moneys;
					}
				}
				StartCoroutine(closealight(vi_tri_item_nhan_duoc));

			}
		}



	}
	/// <summary>
	/// Reveals the prize on a timed sequence: the light goes off after 1.2 s and the banner 2.5 s
	/// later. Spin outcomes re-enable the button here. Chip outcomes count the label up in fifths,
	/// so 1000 plus 500 shows 1100, 1200, 1300, 1400, 1500, then open the prize dialog, whose
	/// CallClose re-enables the button.
	/// </summary>
	IEnumerator closealight(int i){
		yield return new WaitForSeconds(1.2f);
		alight.SetActive (false);
		yield return new WaitForSeconds(2.5f);
		sbonus.SetActive(false);
		sButtonStart.GetComponent<UISprite>().spriteName = "button";
		yield return new WaitForSeconds(0.2f);
		if(i == 1 || i == 6 || i == 17 || i == 23){
			tvspin.GetComponent<UILabel>().text = VN.luot + ShareNetWork.player.numspin;
			sButtonStart.GetComponent<BoxCollider>().enabled = true;
		}else{
			tvchip.GetComponent<UILabel> ().text = string.Empty + (money + valueitemnum[i]/5);
			yield return new WaitForSeconds(0.1f);
			tvchip.GetComponent<UILabel> ().text = string.Empty + (money + 2*valueitemnum[i]/5);
			yield return new WaitForSeconds(0.1f);
			tvchip.GetComponent<UILabel> ().text = string.Empty + (money + 3*valueitemnum[i]/5);
			yield return new WaitForSeconds(0.1f);
			tvchip.GetComponent<UILabel> ().text = string.Empty + (money + 4*valueitemnum[i]/5);
			yield return new WaitForSeconds(0.1f);
			tvchip.GetComponent<UILabel> ().text = string.Empty + (money + valueitemnum[i]);
			yield return new WaitForSeconds(0.1f);
			tvchip.GetComponent<UILabel> ().text = string.Empty + ShareNetWork.player.moneys;
			isshowdialog = true;
			sDialog.SetActive(true);
			tvchipdialog.GetComponent<UILabel> ().text = string.Empty + valueitemnum[i];
		}

	}
	// Button
	public void CallShareTwitter(){
		ListAudio.numsound.Add("3");
		// The share text includes moneyspined, the last chip win on this visit.
		ShareNative.ShareTwitter (VN.toivuaquayhopmayman,"http://game.example",VN.nhanduoc + moneyspined + " Gold","en");
	}
	public void CallShareFace(){
		ListAudio.numsound.Add("3");
		// Reuses an existing Face object, or builds one carrying the feed content and initialises
		// it.
		if(ShareNative.face != null){
			ShareNative.face.CallFBFeed(VN.toivuaquayhopmayman,VN.nhanduoc + moneyspined + " Gold","http://media.example:8086/adicons/icon_quaymayman.jpg");
		}else{
			ShareNative.face = new Face(this,VN.toivuaquayhopmayman,VN.nhanduoc + moneyspined + " Gold","http://media.example:8086/adicons/icon_quaymayman.jpg");
			ShareNative.face.CallFBInit();
		}
	}

	/// <summary>
	/// Closing the prize dialog ends a chip-winning spin and unlocks both the button and
	/// navigation.
	/// </summary>
	public void CallClose(){
		isshowdialog = false;
		isstartspin = false;
		ListAudio.numsound.Add("3");
		sDialog.SetActive(false);
		sButtonStart.GetComponent<BoxCollider>().enabled = true;
	}
	/// <summary>
	/// With no spins left, this opens the buy dialog instead of spinning.
	/// </summary>
	public void CallStartSpin(){
		ListAudio.numsound.Add("7");
		if(ShareNetWork.player.numspin > 0){
			ShareNetWork.player.numspin --;
			tvspin.GetComponent<UILabel>().text = VN.luot + ShareNetWork.player.numspin;
			alight.SetActive (false);
			sbonus.SetActive(false);
			sButtonStart.GetComponent<BoxCollider>().enabled = false;
			sButtonStart.GetComponent<UISprite>().spriteName = "button_un";
			System.Random myrandom = new System.Random();
			// Next excludes its upper bound, so the draw is 1 to 2103. The target is 6 to 8 full
			// turns plus an offset from the drawn slot. For slot 0 and 6 turns, gocquay is
			// -2535.84 degrees, and a start speed of sqrt(2 * 100 * 2535.84), about 712 degrees
			// per second, stops the wheel just as it covers that angle.
			int test = myrandom.Next(1, 2104);
			float toado = getnumitem(test) + 0.4f;
			gocquay = - (myrandom.Next (6, 9) * 360 + (374.4f - (toado * 14.4f - 7.2f)));
			tong_goc_quay_duoc = 0;
			van_toc_quay = Mathf.Sqrt (2 * gia_toc_quay * Mathf.Abs (gocquay));
			time_show_nhan_thuong = 0;
			isstartspin = true;
			isendspin = false;
			ListAudio.numsound.Add("11");
		}else{
			CallDialogBuySpin();
		}
	}
	/// <summary>
	/// Leaving the screen is blocked while a dialog is open or a spin is still unresolved.
	/// </summary>
	public void CallBack(){
		if (isshowdialog || isstartspin) {
			return;
		}
		FrameLuckyBox.SetActive(false);
		ScrollMenuView.SetActive(true);
		PanelMenu.SetActive(true);
		LogoPublic.SetActive(true);
		PublicTotalMoney.SetActive(true);
		PublicBottom.SetActive(true);
	}
	public void CallDialogBuySpin(){
		if (isshowdialog || isstartspin) {
			return;
		}
		isshowdialog = true;
		DisButton ();
		sprofile.SetActive (false);
		DialogBuySpin.SetActive (true);
	}
	public void CallcloseDialogBuySpin(){
		isshowdialog = false;
		EnableButton();
		sprofile.SetActive (true);
		DialogBuySpin.SetActive (false);
	}

	void EnableButton(){
		sButtonStart.GetComponent<BoxCollider>().enabled = true;
	}
	void DisButton(){
		sButtonStart.GetComponent<BoxCollider>().enabled = false;
	}
	/// <summary>
	/// Registers this object as the buy-spin listener before sending, so the reply reaches
	/// donebuyspin or exceptionbuyspin.
	/// </summary>
	public void CallBuy1Spin(){
		Message msg = new Message(71);
		myIO.writeInt(1,msg);
		ShareNetWork.session.itsMessenger.setBuySpinListener(this);
		ShareNetWork.session.sendMessageTCP(msg);
	}
	public void Call10Spin(){
		Message msg = new Message(71);
		myIO.writeInt(10,msg);
		ShareNetWork.session.itsMessenger.setBuySpinListener(this);
		ShareNetWork.session.sendMessageTCP(msg);
	}
	// buyspin
	public virtual void exceptionbuyspin(string mess){
		ismualoi = true;
		messmualoi = mess;
	}
	/// <summary>
	/// Adds the bought spins immediately, but the spin label is refreshed only when Update sees the
	/// flag.
	/// </summary>
	public virtual void donebuyspin(int spin,string mess){
		ismuathanhcong = true;
		messmuathanhcong = mess;
		ShareNetWork.player.numspin += spin;
	}
}
