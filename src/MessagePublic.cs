/*
 * Shows a short on-screen message: any script sets the static text and raises the static flag, and
 * Update then copies the text to the label and slides the frame in, holds it five seconds, and
 * slides it out.
 */
using UnityEngine;
using System.Collections;

public class MessagePublic : MonoBehaviour {

	public GameObject sFrameMessage;
	public GameObject stvMessage;
	public GameObject sPivotOnMessage;
	public GameObject sPivotOffMessage;
	public static bool iscallmessage = false;
	public static string tvmessage;
	
	void Start () 
	{
	
	}
	
	IEnumerator CallMessage() {
		iTween.MoveTo (sFrameMessage, new Vector3(sPivotOnMessage.transform.position.x,sPivotOnMessage.transform.position.y,sPivotOnMessage.transform.position.z), 1);
		yield return new WaitForSeconds(5);
		iTween.MoveTo (sFrameMessage, new Vector3(sPivotOffMessage.transform.position.x,sPivotOffMessage.transform.position.y,sPivotOffMessage.transform.position.z), 1);
	}

	void Update () 
	{
		if (MessagePublic.iscallmessage) {
			MessagePublic.iscallmessage = false;
			stvMessage.GetComponent<UILabel>().text = MessagePublic.tvmessage;
			// Stopping first means a new message restarts the five-second hold instead of an older
			// run sliding the frame away early.
			StopCoroutine("CallMessage");
			StartCoroutine("CallMessage");
		}
	}
}
