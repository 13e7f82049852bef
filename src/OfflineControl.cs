using UnityEngine;

public class OfflineControl : MonoBehaviour {
	
	public static bool initcontrol;
	// Use this for initialization
	void Start () {
		
		// Unity treats -1 as never letting the screen dim or sleep while this scene runs.
		Screen.sleepTimeout = -1;
			
		initcontrol = true;
		
	}
	
	// Update is called once per frame
	void Update () {
	}
}
