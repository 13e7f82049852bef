/*
 * Runs the shop's reconnect panel. On enable a coroutine tries to reconnect at once and again
 * after 9 seconds, sending a VAOLAI message 2 seconds after each successful connect. An
 * exceptionvaolai reply sets isreconxong, and Update then restores the panel chosen by
 * ShopPublic.sceneshop. If the player is still set after 15 seconds, the Game scene loads.
 */
using UnityEngine;
using System.Collections;
using UnityPluginForWindowsPhone;
public class ShopRecon : MonoBehaviour,disvaolaiListner {
	public GameObject PanelRecon;
	public GameObject PanelShop;
	public GameObject PanelKimCuong;
	public GameObject PanelGold;
	private bool isreconxong=false;
	void OnEnable(){
		isreconxong=false;
		StartCoroutine("CallRe");

	}
	
	void OnDisable(){
		ShopPublic.isrecon=true;
	}
	void Update(){
		if(isreconxong){
			isreconxong=false;
			PanelShop.SetActive(false);
			// PanelShop is switched off first so it stays hidden when sceneshop 1 or 2 brings up
			// the gold or jewel panel; 0 and any other value bring PanelShop back.
			if(ShopPublic.sceneshop==0){
				PanelShop.SetActive(true);
			}else if(ShopPublic.sceneshop==1){
				PanelGold.SetActive(true);
			}else if(ShopPublic.sceneshop==2){
				PanelKimCuong.SetActive(true);
			}else{
				PanelShop.SetActive(true);
			}
			PanelRecon.SetActive(false);
		}
	}
	
	IEnumerator CallRe(){
		checkconnect();
		yield return new WaitForSeconds(9);
		checkconnect();
		yield return new WaitForSeconds(6);
		if(ShareNetWork.player!=null){
			ShareNetWork.iGameOver=0;
			AutoFade.LoadLevel("Game",0.5f,0.2f,Color.clear);
		}
	}
	
	private void checkconnect(){
		Debug.Log("check connect");
		// Short-circuit order means connectServer is tried only while disconnect is set and
		// IsConnected reports true.
		if(ShareNetWork.disconnect && ShareNetWork.IsConnected() && ShareNetWork.connectServer()){
			LoginReconnect();
		}
	}
	private void LoginReconnect(){
		Debug.Log("call login reconnect");		
		Message message=new Message((byte)Command.VAOLAI);
		myIO.writeString(ShareNetWork.player.nick,message);
		myIO.writeInt(ShareNetWork.player.userid,message);
		myIO.writeString("ENG",message);
		myIO.writeInt(ShareNetWork.player.ilogin,message);
		myIO.writeString(ShareNetWork.player.name,message);
		myIO.writeByte(0,message);
		myIO.writeInt(-1,message);
		myIO.writeInt(-1,message);
		myIO.writeInt(1,message);
		myIO.writeInt(-1,message);
		ShareNetWork.session.itsMessenger.setDisVaoLaiListener(this);
		StartCoroutine(CallSendMessenger(message));
	}
	private IEnumerator CallSendMessenger(Message message){
		yield return new WaitForSeconds(2);
		Debug.Log("send login reconnect");
		ShareNetWork.session.sendMessageTCP(message);
	}

	public virtual void exceptionvaolai(){
		Debug.Log("exceptionvaolai shop");
		isreconxong=true;

	}
	public virtual void playwithuservirtual(int tourid,int tableid,long money,bool simple,int userid1,string nick1,string name1,long xp1,int login1,int idstick1,int userid2,string nick2,string name2,long xp2,int login2,int idstick2){

	}

	public virtual void donevaolai(){

	}
}
