using UnityEngine;
using UnityPluginForWindowsPhone;

/// <summary>
/// The table's sounds, online and against a virtual opponent: numsound names the sound to play (3
/// the clock's warning, 5 your turn, 100 stop), at volume; 0 is nothing to play.
/// </summary>
public class MainListAudio : MonoBehaviour
{
	public static int numsound;
	public static float volume;
	public AudioClip canhbao, denluot;

	void Update()
	{
		if (numsound == 0)
			return;
		AudioSource source = GetComponent<AudioSource>();
		source.volume = volume;
		if (numsound == 100)
			source.Stop();
		else if (ShareNetWork.isMusic && numsound == 3)
			source.PlayOneShot(canhbao);
		else if (ShareNetWork.isMusic && numsound == 5)
			source.PlayOneShot(denluot);
		numsound = 0;
	}
}
