/*
 * Opens the shop screen: OnEnable resets ShopPublic.sceneshop, shows the player's moneys and
 * jewel, and when ShareNetWork.iCallShop is 1, 2 or 3 jumps straight into the gold, jewel or stick
 * frame. The three Call handlers share ShareNetWork.isshowdialogpublic as a guard so that one
 * frame opens at a time.
 */
using UnityEngine;
using UnityPluginForWindowsPhone;
public class ShopControl : MonoBehaviour {
	public GameObject tvTotalMoney;
	public GameObject totalJewel;
	public GameObject FrameMuaGold;
	public GameObject FrameJewel;
	public GameObject FrameBuyStick;
	public GameObject FrameShop;
	void Start () {
	
	}

	void OnEnable(){
		ShopPublic.sceneshop=0;

		tvTotalMoney.GetComponent<UILabel>().text=""+ShareNetWork.player.moneys;
		totalJewel.GetComponent<UILabel>().text=""+ShareNetWork.player.jewel;
		// Cleared before the iCallShop jump, because each Call handler returns early while it is
		// true.
		ShareNetWork.isshowdialogpublic=false;
		ListAudio.numsound.Add("100");
		if(ShareNetWork.iCallShop==1){
			CallMuaGold();
		}else if(ShareNetWork.iCallShop==2){
			CallMuaKimCuong();
		}else if(ShareNetWork.iCallShop==3){
			CallShopStick();
		}
	}

	void Update(){
		if(Input.GetKeyDown(KeyCode.Escape)) { 
			CallBack();
			return;
		}
	}
	public void CallMuaGold(){
		ListAudio.numsound.Add("3");
		// The flag is set even when inmuagold or isdangogameovertattay keeps the frame closed, so
		// later presses return here until OnEnable clears it.
		if(ShareNetWork.isshowdialogpublic){
			return ;
		}
		ShareNetWork.isshowdialogpublic=true;
		if(!MuaGoldControl.inmuagold && !ShareNetWork.isdangogameovertattay){
			FrameShop.SetActive(false);
			FrameMuaGold.SetActive(true);
		}
	}
	
	public void CallMuaKimCuong(){
		ListAudio.numsound.Add("3");
		if(ShareNetWork.isshowdialogpublic){
			return ;
		}
		ShareNetWork.isshowdialogpublic=true;
		if(!MuaKimCuong.inmuagold && !ShareNetWork.isdangogameovertattay){
			FrameShop.SetActive(false);
			FrameJewel.SetActive(true);
		}
	}
	
	public void CallShopStick(){
		ListAudio.numsound.Add("3");
		if(ShareNetWork.isshowdialogpublic){
			return ;
		}
		ShareNetWork.isshowdialogpublic=true;
		FrameShop.SetActive(false);
		FrameBuyStick.SetActive(true);
	}
	
	public void CallBack(){
		ListAudio.numsound.Add("3");
		ShareNetWork.iGameOver=2;
		AutoFade.LoadLevel("Game",0.5f,0.2f,Color.clear);
	}
}
