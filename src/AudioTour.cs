/*
 * Plays queued sound requests, at most one per physics step. Other scripts add string codes to the
 * static numsound list, and FixedUpdate removes the head entry and plays the matching clip, or
 * starts or stops the background music. While ShareNetWork.isMusic is false the queue is emptied
 * every step, so no requests pile up.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityPluginForWindowsPhone;

public class AudioTour : MonoBehaviour {

	#region Variables
	public AudioClip batdautour;
	public AudioClip timthay1;
	public AudioClip bot1;
    public AudioClip thuatran;
	public AudioClip thangtran;
	public AudioSource soundbackground;
	/// <summary>
	/// Queue of string codes "0" to "4", "100" and "101", filled by other scripts such as FindTour.
	/// </summary>
	public static ArrayList numsound;
    static private Dictionary<string, int> gu;
	public static float volumebackground = 1;
	#endregion

	// Use this for initialization
	void Start () {
		// The list exists only once this Start has run, and each run replaces it with an empty
		// one.
		numsound = new ArrayList();
	}
	
	void FixedUpdate () 
	{
		if(ShareNetWork.isMusic == false)
		{
			numsound.Clear();
			return;
		}
		// Only the head entry is handled, so a burst of requests plays over successive steps.
		if(numsound.Count > 0)
		{
			switch(numsound[0] as string) {
				case "0":
					numsound.RemoveAt(0);
					GetComponent<AudioSource>().PlayOneShot(batdautour);
				 break;
				case "1":
					numsound.RemoveAt(0);
					GetComponent<AudioSource>().PlayOneShot(timthay1);
				 break;
				case "2":
					numsound.RemoveAt(0);
					GetComponent<AudioSource>().PlayOneShot(bot1);
				 break;
				case "3":
					numsound.RemoveAt(0);
					GetComponent<AudioSource>().PlayOneShot(thuatran);
				 break;
				case "4":
					numsound.RemoveAt(0);
					GetComponent<AudioSource>().PlayOneShot(thangtran);
				 break;
				case "100":
					numsound.RemoveAt(0);
					// A running track is not restarted, but its volume is reapplied on every
					// "100".
					if(soundbackground.isPlaying == false)
					{
						soundbackground.Play();
					}
					soundbackground.volume = volumebackground;
				 break;
				 case "101":
					numsound.RemoveAt(0);
					if(soundbackground.isPlaying == true)
					{
						soundbackground.Stop();
					}
					// With the flag off, the next step clears whatever is still queued.
					ShareNetWork.isMusic = false;
				 break;
				default:
				break;
			}
		}
	}
}
