/*
 * When this object collides with one named "Target", passes the seconds since Start and a
 * first-hit flag to webViewDemo.ShowAlertInWebview.
 */
using UnityEngine;

public class UniWebViewCube : MonoBehaviour {
    public UniWebDemo webViewDemo;

    private float startTime;
    private bool firstHit = true;

	void Start () {
        startTime = Time.time;
    }

    void OnCollisionEnter(Collision col) {
        if (col.gameObject.name=="Target") {
			webViewDemo.ShowAlertInWebview (Time.time - startTime,firstHit);
			// Cleared after the call, so only the first matching collision passes true.
			firstHit = false;
        }
    }
}
