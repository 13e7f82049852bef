/*
 * Shows the entries in ShareNetWork.player.vNotificationOnGame one at a time as scrolling text
 * while the player is logged in and connected. initscroll puts the head entry's lines on one row
 * and starts the move. FixedUpdate slides the text left and hides the frame once the text has
 * passed, and after a 5 second pause completeScroll starts the next entry. An entry goes back to
 * the end of the list until its numscroll runs out.
 */
using UnityEngine;
using UnityPluginForWindowsPhone;

public class ScrollTextOnGame : MonoBehaviour {
	
	public GameObject sFrame;
	public GameObject tvscrolltext;
	public GameObject pivotxon;
	public GameObject pivotxoff;
	private bool isscrolling;
	private bool iscallscroll;

	private bool ismovetextdithoi;
	private bool iscrollnext;
	private float last_time_scrollnext;

	// Use this for initialization
	void Start () {
		isscrolling = false;
		iscallscroll = false;
		ismovetextdithoi = false;
		iscrollnext = false;
	}

	void initscroll()
	{
		isscrolling = true;
		sFrame.SetActive(true);
		string[] spl = {"\n"};

		string[] xuat = ShareNetWork.player.vNotificationOnGame[0].content.Split(spl, System.StringSplitOptions.None);

		string s = string.Empty;
		foreach(string ss in xuat)
		{
			s = s + " " + ss;
		}

		tvscrolltext.GetComponent<TextMesh>().text = s;

		// Offsets the text from pivotxon by half its rendered width.
		tvscrolltext.transform.position = new Vector3(pivotxon.transform.position.x + (tvscrolltext.GetComponent<Renderer>().bounds.size.x)/2, pivotxon.transform.position.y, tvscrolltext.transform.position.z);

		// With numscroll = 2, this pass drops it to 1 and moves it to the back. On its next turn
		// it drops to 0 and is removed.
		if(ShareNetWork.player.vNotificationOnGame[0].numscroll > 1)
		{
			ShareNetWork.player.vNotificationOnGame[0].numscroll--;
			ShareNetWork.player.vNotificationOnGame.Add(ShareNetWork.player.vNotificationOnGame[0]);
			ShareNetWork.player.vNotificationOnGame.RemoveAt(0);
		}
		else
		{
			ShareNetWork.player.vNotificationOnGame[0].numscroll--;
			ShareNetWork.player.vNotificationOnGame.RemoveAt(0);
		}
		ismovetextdithoi = true;
	}
	public void completeScroll()
	{
		isscrolling = false;
		iscallscroll = false;

		// If the list is empty or the player is offline, nothing restarts here. FixedUpdate starts
		// the next entry once those conditions hold again.
		if(ShareNetWork.player.vNotificationOnGame.Count > 0 && ShareNetWork.isLogin && !ShareNetWork.disconnect)
		{
			initscroll();
		}
	}



	void FixedUpdate () {
		if(ShareNetWork.player != null && 
		   ShareNetWork.player.vNotificationOnGame != null && 
		   ShareNetWork.player.vNotificationOnGame.Count > 0 && 
		   ShareNetWork.isLogin && 
		   !ShareNetWork.disconnect && 
		   !isscrolling && 
		   !iscallscroll)
		{
			// iscallscroll is cleared by completeScroll, so this branch starts the first notice
			// after the queue goes idle; later ones are started by completeScroll.
			iscallscroll = true;
			sFrame.SetActive(true);
			initscroll();
		}

		if(ismovetextdithoi)
		{
			// Moves 0.02 units per fixed step, about one unit a second at a 0.02 s timestep, until
			// x falls to half the text's width left of pivotxoff.
			if(tvscrolltext.transform.position.x > (pivotxoff.transform.position.x - (tvscrolltext.GetComponent<Renderer>().bounds.size.x)/2))
			{
				tvscrolltext.transform.position = new Vector3(tvscrolltext.transform.position.x -0.02f, tvscrolltext.transform.position.y, tvscrolltext.transform.position.z);
			}
			else
			{
				ismovetextdithoi = false;
				tvscrolltext.transform.position = pivotxon.transform.position;
				last_time_scrollnext = Time.time;
				sFrame.SetActive(false);
				iscrollnext = true;
			} 
		}

		if(iscrollnext && (Time.time - last_time_scrollnext) > 5)
		{
			iscrollnext = false;
			this.completeScroll();
		}
	}
}
