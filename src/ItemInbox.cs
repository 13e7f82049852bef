using UnityEngine;
using UnityPluginForWindowsPhone;

/// <summary>
/// The buttons of an inbox row (itemthongtin, itemthuong, itemkhuyenmai). Inbox names each row
/// with its index in the player's list; a button only sets Inbox's flags, and Inbox acts on them in
/// Update.
/// </summary>
public class ItemInbox : MonoBehaviour {

	int index(){
		return int.Parse(gameObject.name.TrimStart("abcdefghijklmnopqrstuvwxyz".ToCharArray()));
	}

	// A news row opens its text; the id is kept as read and as seen by the menu's count.
	public void CallDetail(){
		ListAudio.numsound.Add("3");
		ThongTin thongtin = ShareNetWork.player.vThongtin[index()];
		Inbox inbox = (Inbox)FindObjectOfType(typeof(Inbox));
		inbox.DetailThongTin.transform.Find("tvtitle").GetComponent<UILabel>().text = thongtin.title;
		inbox.DetailThongTin.transform.Find("tvcontent").GetComponent<UILabel>().text = thongtin.content;
		inbox.ScrollviewThongtin.SetActive(false);
		inbox.DetailThongTin.SetActive(true);
		Inbox.detailthongtin = true;
		Inbox.readthongtin += ":" + thongtin.id;
		PlayerPrefs.SetString("readthongtin", Inbox.readthongtin);
		ShareNetWork.oldthongtin += ":" + thongtin.id;
		PlayerPrefs.SetString("oldthongtin", ShareNetWork.oldthongtin);
	}

	public void CallDelete(){
		ListAudio.numsound.Add("3");
		Inbox.deletethongtin += ":" + ShareNetWork.player.vThongtin[index()].id;
		PlayerPrefs.SetString("deletethongtinsss", Inbox.deletethongtin);
		Inbox.isdeletethongtin = true;
	}

	public void CallNhanThuong(){
		Inbox.inhantthuong = index();
	}

	// A gold promotion opens the gold shop; any other opens the cue shop.
	public void CallXem(){
		if(ShareNetWork.player.vKhuyenMai[index()].image.Equals("gold")){
			Inbox.iscallnapgold = true;
		}else{
			Inbox.iscallmuagay = true;
		}
	}
}
