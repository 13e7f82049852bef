/*
 * Handles the level-up dialog's buttons. Two of them share the new level and the player's name,
 * and one closes the dialog, playing a result sound and then showing the normal or the tattay
 * game-over frame, depending on a shared flag.
 */
using UnityEngine;
using UnityPluginForWindowsPhone;

public class LevelUp : MonoBehaviour {
	public GameObject sDialogLevelup;
	public GameObject FrameGameover;
	public GameObject FrameGameoverTatTay;
	// Use this for initialization
	void Start () {
	
	}

	//------------------Levelup----------
	public void CallShareFaceBookLevelUp() {
		ListAudio.numsound.Add("3");
		// The first share creates the shared object and runs its init; later shares reuse it and
		// post the feed directly.
		if(ShareNative.face != null){
			ShareNative.face.CallFBFeed(VN.capdo+ShareNetWork.player.getLevel(),ShareNetWork.player.name + VN.vualencapnhan1kimcuong);
		}else{
			ShareNative.face = new Face(this,VN.capdo+ShareNetWork.player.getLevel(),ShareNetWork.player.name + VN.vualencapnhan1kimcuong);
			ShareNative.face.CallFBInit ();
		}
	}

	public void CallShareTwiterLevelUp() {
		ListAudio.numsound.Add("3");
		ShareNative.ShareTwitter(VN.capdo + ShareNetWork.player.getLevel(), 
		                         "http://studio.example",ShareNetWork.player.name + VN.vualencapnhan1kimcuong,"en");
	}

	public void CallCloseDialogLevelUp() {
		// Plays sound 1 when iwin is 0 and sound 5 otherwise.
		if(ShareNetWork.player.table.iwin==0){
			ListAudio.numsound.Add("1");
		}else{
			ListAudio.numsound.Add("5");
		}
		// The flag picks which game-over frame replaces the dialog.
		if(ShareNetWork.isdangogameovertattay){
			sDialogLevelup.SetActive(false);
			FrameGameoverTatTay.SetActive(true);
		}else{
			sDialogLevelup.SetActive(false);
			FrameGameover.SetActive(true);
		}
	}
}
