using UnityEngine;
using UnityPluginForWindowsPhone;
public class processMessage : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
	}
	
	void resetvar()
	{
		ShareNetWork.numsize = 1;
		ShareNetWork.countReceived = 0;
		ShareNetWork.session.setnullTCP();
	}
	// Update is called once per frame
	void Update () {
		// Both receive calls run before treatmessage each frame, in this order.
		ShareNetWork.proudpmes();
		ShareNetWork.protcpmes();
		ShareNetWork.treatmessage();
	}
}
