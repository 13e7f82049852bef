/*
 * Holds static shop state. ShopRecon reads sceneshop to pick the panel to restore. isrecon arms a
 * one-shot switch from PanelShop to PanelRecon, which Update makes when ShareNetWork reports a
 * disconnect for a non-null player; ShopRecon.OnDisable re-arms it.
 */
using UnityEngine;
public class ShopPublic : MonoBehaviour {
	public static int sceneshop;
	public GameObject PanelShop;
	public GameObject PanelMuaGold;
	public GameObject PanelMuaJewel;
	public GameObject PanelRecon;
	
	public static bool isrecon=false;
	
	void Start () {
		isrecon=true;
	}

	public void CallMuaGold(){
		ListAudio.numsound.Add("3");
		PanelShop.SetActive(false);
		PanelMuaJewel.SetActive(false);
		PanelMuaGold.SetActive(true);
	}
	public void CallMuaKimCuong(){
		ListAudio.numsound.Add("3");
		PanelShop.SetActive(false);
		PanelMuaGold.SetActive(false);
		PanelMuaJewel.SetActive(true);
	}

	void Update(){
		if(UnityPluginForWindowsPhone.ShareNetWork.disconnect &&
		   UnityPluginForWindowsPhone.ShareNetWork.player!=null && isrecon){
			isrecon=false;
			PanelShop.SetActive(false);
			PanelRecon.SetActive(true);
		}
	}
}
