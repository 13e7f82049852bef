/*
 * Shows the tour logo and a sliding message banner. Other scripts set the static tvmessage and
 * then iscallmessage, or set iscallstopmessage. Update handles one of these requests per frame: it
 * either shows new text and restarts the slide-in, wait and slide-out sequence, or cancels the
 * sequence and slides the banner out faster.
 */
using UnityEngine;
using System.Collections;
using UnityPluginForWindowsPhone;

public class TourPublic : MonoBehaviour {
	#region Variables
	public GameObject sLogo;
	public GameObject sFrameMessage;
	public GameObject stvMessage;
	public GameObject sPivotOnMessage;
	public GameObject sPivotOffMessage;
	public static bool iscallmessage;
	public static bool iscallstopmessage;
	public static string tvmessage;
	#endregion
	#region Mono
	// Use this for initialization
	void Start() 
	{
		// Only the stop request is cleared, so a message posted before this Start is still shown.
		iscallstopmessage = false;		
		// Uses the same logo mapping as FindTour but keeps the scene's dimensions.
		if(ShareNetWork.player.tourId == 0)
		{
			sLogo.GetComponent<UISprite>().spriteName = "Untitled-1_07";
		}
		else if(ShareNetWork.player.tourId == 1)
		{
			sLogo.GetComponent<UISprite>().spriteName = "Untitled-1_04";
		}
		else if(ShareNetWork.player.tourId == 2)
		{
			sLogo.GetComponent<UISprite>().spriteName = "Untitled-1_12";
		}
		else if(ShareNetWork.player.tourId == 3)
		{
			sLogo.GetComponent<UISprite>().spriteName = "Untitled-1_05";
		}
		else if(ShareNetWork.player.tourId == 4)
		{
			sLogo.GetComponent<UISprite>().spriteName = "Untitled-1_09";
		}
		else if(ShareNetWork.player.tourId == 5)
		{
			sLogo.GetComponent<UISprite>().spriteName = "Untitled-1_16";
		}
		else if(ShareNetWork.player.tourId == 6)
		{
			sLogo.GetComponent<UISprite>().spriteName = "Untitled-1_20";
		}
		else if(ShareNetWork.player.tourId == 7)
		{
			sLogo.GetComponent<UISprite>().spriteName = "Untitled-1_23";
		}
	}
	/// <summary>
	/// iTween moves run without blocking, so the 5-second wait starts together with the 1-second
	/// slide-in.
	/// </summary>
	IEnumerator CallMessage()
	{
		iTween.MoveTo(sFrameMessage, new Vector3(sPivotOnMessage.transform.position.x, sPivotOnMessage.transform.position.y, 
												sPivotOnMessage.transform.position.z), 1);		
		yield return new WaitForSeconds(5);
		iTween.MoveTo(sFrameMessage,new  Vector3(sPivotOffMessage.transform.position.x, sPivotOffMessage.transform.position.y, 
												sPivotOffMessage.transform.position.z), 1);
	}
	// Update is called once per frame
	void Update () 
	{
		// A new message takes priority; if a stop is also pending, it slides the banner out on the
		// next frame.
		if(iscallmessage == true)
		{
			iscallmessage = false;
			stvMessage.GetComponent<UILabel>().text =  tvmessage;		
			// Stopping by name works only because the coroutine was started by name. Restarting
			// gives each new message the full display time.
			StopCoroutine("CallMessage");
			StartCoroutine("CallMessage");
		}
		else if(iscallstopmessage == true)
		{
			iscallstopmessage = false;
			StopCoroutine("CallMessage");
			// Uses a half-second slide instead of the coroutine's one second.
			iTween.MoveTo(sFrameMessage,new  Vector3(sPivotOffMessage.transform.position.x, sPivotOffMessage.transform.position.y, 
												sPivotOffMessage.transform.position.z), 0.5f);
		}
	}
	#endregion
}
