/*
 * Fills a player profile screen from the shared player record each time the object is enabled. It
 * shows the avatar, XP bar, money totals with chip icons beside them, win and tournament stats,
 * the equipped cue and up to five recent achievements. Reading starts from the shared network
 * state, goes through string parsing of the shopstick and thanhtich lists, and ends in UI labels
 * and sprites. The avatar texture is cached in a shared field, so a later enable reuses it instead
 * of downloading again. Escape or CallBack returns to the Game scene; CallFullAchievement opens
 * the Inbox.
 */
using UnityEngine;
using System.Collections;

public class InfoPlayer : MonoBehaviour {
	public GameObject wintour;
	public GameObject tvMoney;
	public GameObject Chip;
	public GameObject tvName;
	public GameObject tvLevel;
	public GameObject sBlue;
	public GameObject sXp;
	
	
	public GameObject tienthanglonnhat;
	public GameObject chipthanglonnhat;
	
	public GameObject tongtienlonnhat;
	public GameObject chiptongtienlonnhat;
	
	public GameObject sotienkiemdc;
	public GameObject chipsotienkiemdc;
	
	public GameObject chienthang;
	public GameObject tile;
	public GameObject thanglientiep;
	public GameObject bongvaolo;
	
	public GameObject sAvatar;
	public Sprite spritedefault;
	
	public GameObject sCue;
	public GameObject tvtrinhdo;
	
	public GameObject[] arrObjectAchi;
	public GameObject[] arrtvNumAchi;
	/// <summary>
	/// Next free achievement slot; it must restart at 0 on every enable so slots fill from the
	/// first one.
	/// </summary>
	int iachi = 0;

	public GoogleAnalyticsV3 sgoogleanalytics;
	// Use this for initialization
	void Start () {
	}
	
	/// <summary>
	/// OnEnable rather than Start, so the stats refresh every time the panel is shown.
	/// </summary>
	void OnEnable(){
		sgoogleanalytics.LogScreen("FROFILE Scene");
		iachi = 0;
		ListAudio.numsound.Add("100");
		UnityPluginForWindowsPhone.ShareNetWork.isshowdialogpublic = false;
		UnityPluginForWindowsPhone.ShareNetWork.iApps = 14;

		// Hides every slot left over from a previous showing; arrtvNumAchi is indexed with the
		// same i, so it needs at least as many entries as arrObjectAchi.
		for(int i=0;i<arrObjectAchi.Length;i++){
			arrObjectAchi[i].SetActive(false);
			arrtvNumAchi[i].SetActive(false);
		}

		// A cached texture is reused only when ilogin is 0; with ilogin 0 and no cache the picture
		// is downloaded; any other ilogin shows the default sprite.
		if(UnityPluginForWindowsPhone.ShareNative.textFb2 != null && UnityPluginForWindowsPhone.ShareNetWork.player.ilogin == 0){
			GetTexture();
		}else{
			if(UnityPluginForWindowsPhone.ShareNetWork.player.ilogin == 0){
				StartCoroutine(LoadAvatar(UnityPluginForWindowsPhone.ShareNetWork.player.nick));
			}else{
				sAvatar.GetComponent<SpriteRenderer>().sprite = spritedefault;
			}
		}
		
		// Progress within the current level, scaled so a full level gives 1.2. For example, xp
		// 150, MaxOldXp 100 and MaxXp 200 give 50/100*1.2 = 0.6.
		float i1 = ((float)(UnityPluginForWindowsPhone.ShareNetWork.player.record.getXp() - 
			UnityPluginForWindowsPhone.ShareNetWork.player.MaxOldXp)/
			(UnityPluginForWindowsPhone.ShareNetWork.player.MaxXp - UnityPluginForWindowsPhone.ShareNetWork.player.MaxOldXp))*1.2f;

		sBlue.transform.localScale = new Vector3(i1,sBlue.transform.localScale.y,sBlue.transform.localScale.z);
		sXp.GetComponent<TextMesh>().text = UnityPluginForWindowsPhone.ShareNetWork.player.record.getXp()+"/"+UnityPluginForWindowsPhone.ShareNetWork.player.MaxXp;

		tienthanglonnhat.GetComponent<TextMesh>().text = ""+UnityPluginForWindowsPhone.ShareNetWork.player.record.getBestmoney();
		// Places the chip icon 0.2 units past the right edge of the amount's rendered width, so it
		// follows the number's length.
		chipthanglonnhat.transform.position = new Vector3(tienthanglonnhat.transform.position.x
			+ tienthanglonnhat.GetComponent<Renderer>().bounds.size.x + 0.2f,chipthanglonnhat.transform.position.y,chipthanglonnhat.transform.position.z);
		
		tongtienlonnhat.GetComponent<TextMesh>().text = ""+UnityPluginForWindowsPhone.ShareNetWork.player.moneymax;
		chiptongtienlonnhat.transform.position = new Vector3(tongtienlonnhat.transform.position.x
			+ tongtienlonnhat.GetComponent<Renderer>().bounds.size.x + 0.2f,chiptongtienlonnhat.transform.position.y,chiptongtienlonnhat.transform.position.z);
		
		sotienkiemdc.GetComponent<TextMesh>().text = ""+UnityPluginForWindowsPhone.ShareNetWork.player.moneyearn;
		chipsotienkiemdc.transform.position = new Vector3(sotienkiemdc.transform.position.x
			+ sotienkiemdc.GetComponent<Renderer>().bounds.size.x + 0.2f,chipsotienkiemdc.transform.position.y,chipsotienkiemdc.transform.position.z);
		
		chienthang.GetComponent<UILabel>().text = "" + UnityPluginForWindowsPhone.ShareNetWork.player.record.getWin()+"/"+UnityPluginForWindowsPhone.ShareNetWork.player.record.getTotal();
		
		wintour.GetComponent<UILabel>().text = "" + UnityPluginForWindowsPhone.ShareNetWork.player.record.getWintour()+"/"+UnityPluginForWindowsPhone.ShareNetWork.player.record.getTotaltour();
		
		// Integer percentage, forced to 0 when no games were played. For example, 7 wins of 9
		// gives 700/9 = 77, shown as "77%".
		tile.GetComponent<UILabel>().text = "" + ((UnityPluginForWindowsPhone.ShareNetWork.player.record.getTotal()==0)?0:
			UnityPluginForWindowsPhone.ShareNetWork.player.record.getWin()*100/UnityPluginForWindowsPhone.ShareNetWork.player.record.getTotal())+"%";
		
		thanglientiep.GetComponent<UILabel>().text = "" + UnityPluginForWindowsPhone.ShareNetWork.player.record.getWinconsec();
		
		bongvaolo.GetComponent<UILabel>().text = "" + UnityPluginForWindowsPhone.ShareNetWork.player.record.getTotalball();
		
		
		tvMoney.GetComponent<TextMesh>().text = "" + UnityPluginForWindowsPhone.ShareNetWork.player.moneys;
		Chip.transform.position = new Vector3(tvMoney.transform.position.x + tvMoney.GetComponent<Renderer>().bounds.size.x + 0.2f, Chip.transform.position.y, Chip.transform.position.z);
		tvName.GetComponent<UILabel>().text = ""+UnityPluginForWindowsPhone.ShareNetWork.player.name;
		tvLevel.GetComponent<TextMesh>().text = ""+UnityPluginForWindowsPhone.ShareNetWork.player.getLevel();
		
		// shopstick holds ':'-separated "id&flag" entries. An entry whose id matches a stick and
		// whose flag is 1 sets the cue sprite, and a later match overwrites an earlier one. A
		// parse failure skips the remaining entries for that stick.
		for (int i2 = 0; i2 < UnityPluginForWindowsPhone.ShareNetWork.arrStick.Count; i2++) {
			try{
				for (int j = 0; j < UnityPluginForWindowsPhone.ShareNetWork.player.shopstick.Split (':').Length; j++) {
					if (System.Convert.ToInt16(UnityPluginForWindowsPhone.ShareNetWork.player.shopstick.Split (':') [j].Split ('&') [0]) == UnityPluginForWindowsPhone.ShareNetWork.arrStick [i2].id &&
						System.Convert.ToInt16(UnityPluginForWindowsPhone.ShareNetWork.player.shopstick.Split (':') [j].Split ('&') [1]) == 1) {
						sCue.GetComponent<UISprite> ().spriteName = UnityPluginForWindowsPhone.ShareNetWork.arrStick [i2].image;
					}
				}
			}catch(System.Exception){
			}
		}
		
		tvtrinhdo.GetComponent<UILabel>().text = UnityPluginForWindowsPhone.ShareNetWork.getAchievement(UnityPluginForWindowsPhone.ShareNetWork.player.record.getAchievement());
		
		// Only the last five entries of thanhtich are shown. For example, 8 entries give ivitri 3,
		// so indexes 3 to 7 are shown.
		int ivitri = 0;
		if(UnityPluginForWindowsPhone.ShareNetWork.player.thanhtich.Split(':').Length > 5){
			ivitri = UnityPluginForWindowsPhone.ShareNetWork.player.thanhtich.Split(':').Length - 5;
		}
		for(int k=ivitri;k<UnityPluginForWindowsPhone.ShareNetWork.player.thanhtich.Split(':').Length;k++){
				for(int h=0;h<UnityPluginForWindowsPhone.ShareNetWork.arrthanhtich.Count;h++){
					// The key is id followed by number as text. For example, id 4 with number 10
					// matches the entry "410".
					if((""+UnityPluginForWindowsPhone.ShareNetWork.arrthanhtich[h].id + UnityPluginForWindowsPhone.ShareNetWork.arrthanhtich[h].number).Equals(UnityPluginForWindowsPhone.ShareNetWork.player.thanhtich.Split(':')[k])){
						arrObjectAchi[iachi].SetActive(true);
						arrObjectAchi[iachi].GetComponent<UISprite>().spriteName = UnityPluginForWindowsPhone.ShareNetWork.arrthanhtich[h].icon;
						
						// The count label appears only for achievements with a positive number.
						if(UnityPluginForWindowsPhone.ShareNetWork.arrthanhtich[h].number > 0){
							arrtvNumAchi[iachi].SetActive(true);
							arrtvNumAchi[iachi].GetComponent<UILabel>().text = ""+UnityPluginForWindowsPhone.ShareNetWork.arrthanhtich[h].number;
						}
						iachi++;
					}
				}
		}
		
	}
	
	// Update is called once per frame
	void Update () {
		// Unity reports the Android back button as Escape, so back leaves the profile.
		if (Input.GetKeyDown(KeyCode.Escape)){
			CallBack();
			return;
		}
	}
	
	void GetTexture(){
		SpriteRenderer _s = sAvatar.GetComponent<SpriteRenderer>();
		// Reuses the current sprite's rect with a centred pivot, so sAvatar must already hold a
		// sprite.
		_s.sprite = Sprite.Create(UnityPluginForWindowsPhone.ShareNative.textFb2,_s.sprite.rect,new Vector2(0.5f,0.5f));
	}
	
	/// <summary>
	/// Storing the texture in the shared field makes later enables take the cached path.
	/// </summary>
	IEnumerator LoadAvatar(string uid){
		WWW url = new WWW ("https://graph.facebook.com/" + uid +
		                   "/picture?height=135&type=normal&width=135");
		yield return url;
		UnityPluginForWindowsPhone.ShareNative.textFb2 = new Texture2D (128, 128, TextureFormat.DXT1, false);
		GetTexture ();
		url.LoadImageIntoTexture (UnityPluginForWindowsPhone.ShareNative.textFb2);
	}
	
	public void CallBack() {
		ListAudio.numsound.Add("3");
		// iGameOver is set before the scene change so the Game scene sees it on load.
		UnityPluginForWindowsPhone.ShareNetWork.iGameOver = 2;
		AutoFade.LoadLevel ("Game", 0.5f, 0.2f, Color.clear);
	}

	public void CallFullAchievement() {
		ListAudio.numsound.Add("3");
		// numinbox is set before Inbox loads so that scene knows which view to open.
		MenuControl.numinbox = 3;
		AutoFade.LoadLevel ("Inbox", 0.5f, 0.2f, Color.clear);
	}
}
