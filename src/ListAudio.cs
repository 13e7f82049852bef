/*
 * Plays sound requests posted as string codes to the static numsound list, handling only the head
 * entry on each fixed step. Most codes play a one-shot clip through this object's AudioSource.
 * "100" starts the background source and applies volumebackground, and "101" stops it and turns
 * ShareNetWork.isMusic off. While music is off the whole list is cleared on each step, so requests
 * made then are dropped.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityPluginForWindowsPhone;

public class ListAudio : MonoBehaviour
{
	//use volume outside
	public static float volumebackground = 1.0f;
	
	public AudioClip messagedialog;
	public AudioClip chuyenmanhinh;

	public AudioClip chuyentien;
	public AudioClip nutbam;
	public AudioClip timduocdoithu;
	public AudioClip thangcuoc;
	public AudioClip thuacuoc;

	public AudioClip startluckybox;
	public AudioClip matluotluckybox;
	public AudioClip themluotluckybox;
	public AudioClip ketqualuckybox;
	public AudioClip quaynhanhluckybox;
	public AudioClip quaychamluckybox;

	public AudioClip tanglevel;

	public AudioSource soundbackground;

	public static ArrayList numsound;

	// Use this for initialization
	void Start ()
	{

	}
	
	private static Dictionary<string, int> gt ;

	void FixedUpdate()
	{
		if(!ShareNetWork.isMusic)
		{
			numsound.Clear();
			return;
		}


		// With a 0.02 s fixed timestep, five queued requests take 0.1 s to play out.
		if(numsound.Count > 0)
		{
			string sound = numsound[0] as string;
			switch (sound)
			{
			case "0":
				numsound.RemoveAt(0);
				GetComponent<AudioSource>().PlayOneShot(chuyenmanhinh);
				break;
				
			case "1":
				numsound.RemoveAt(0);
				GetComponent<AudioSource>().PlayOneShot(thangcuoc);
				break;
				
			case "2":
				numsound.RemoveAt(0);
				GetComponent<AudioSource>().PlayOneShot(chuyentien);
				break;
				
			case "3":
				numsound.RemoveAt(0);
				GetComponent<AudioSource>().PlayOneShot(nutbam);
				break;
				
			case "4":
				numsound.RemoveAt(0);
				GetComponent<AudioSource>().PlayOneShot(timduocdoithu);
				break;
				
			case "5":
				numsound.RemoveAt(0);
				GetComponent<AudioSource>().PlayOneShot(thuacuoc);
				break;

			case "7":
				numsound.RemoveAt(0);
				GetComponent<AudioSource>().PlayOneShot(startluckybox);
				break;

			case "8":
				numsound.RemoveAt(0);
				GetComponent<AudioSource>().PlayOneShot(ketqualuckybox);
				break;

			case "9":
				numsound.RemoveAt(0);
				GetComponent<AudioSource>().PlayOneShot(tanglevel);
				break;

			case "10":
				numsound.RemoveAt(0);
				GetComponent<AudioSource>().PlayOneShot(chuyenmanhinh);
				// Play runs only when the background is silent, so a running track is not
				// restarted. Its volume is still reapplied, so a changed volumebackground takes
				// effect.
				if(!soundbackground.isPlaying)
				{
					soundbackground.Play();
				}
				soundbackground.volume = volumebackground;
				break;

			case "11":
				numsound.RemoveAt(0);
				GetComponent<AudioSource>().PlayOneShot(quaynhanhluckybox);
				break;
			
			case "12":
				numsound.RemoveAt(0);
				GetComponent<AudioSource>().PlayOneShot(quaychamluckybox);
				break;

			case "13":
				numsound.RemoveAt(0);
				// Stops clips still sounding on this source, then starts the background from the
				// beginning even if it was already playing.
				GetComponent<AudioSource>().Stop();
				soundbackground.Play();
				break;

			case "14":
				numsound.RemoveAt(0);
				GetComponent<AudioSource>().PlayOneShot(themluotluckybox);
				break;
			
			case "15":
				numsound.RemoveAt(0);
				GetComponent<AudioSource>().PlayOneShot(matluotluckybox);
				break;
			case "16":
				numsound.RemoveAt(0);
				GetComponent<AudioSource>().PlayOneShot(messagedialog);
				break;
			case "100":
		
				numsound.RemoveAt(0);
				if(!soundbackground.isPlaying)
				{
					soundbackground.Play();
				}
				soundbackground.volume = volumebackground;
				break;
				
			case "101":
				numsound.RemoveAt(0);
				if(soundbackground.isPlaying)
				{
					soundbackground.Stop();
				}
				// Clearing isMusic makes the next step empty the rest of the queue.
				ShareNetWork.isMusic = false;
				break;
			}
		}
	}
}
