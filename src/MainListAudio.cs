using UnityEngine;

/// <summary>
/// The online table's sounds: numsound names the sound to play.
/// </summary>
public class MainListAudio : MonoBehaviour
{
	public static int numsound;
	public static float volume;
}
