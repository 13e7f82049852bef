/*
 * When enabled, loads the Game scene if tourId is below zero or UDP is flagged as disconnected;
 * otherwise it sets steptournament to 1 and loads Tournament. Pausing the app clears the UDP
 * session.
 */
using UnityEngine;
using UnityPluginForWindowsPhone;

public class OfflineBrimeZaRangoaiControl : MonoBehaviour {
    void Start()
    {
        
    }
    void OnEnable()
    {
        if (ShareNetWork.player.tourId < 0||ShareNetWork.disconnectudp)
        {
            AutoFade.LoadLevel("Game", .5f, .2f, Color.clear);
        }
        else
        {
            ShareNetWork.steptournament = 1;
            AutoFade.LoadLevel("Tournament", .5f, .2f, Color.clear);
        }
    }
	void Update () {
	
	}
    void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
            ShareNetWork.session.setnullUDP();
        }
    }
}
