using UnityEngine;

/// <summary>
/// The sounds of the virtual opponent's table: numsound names the sound to play.
/// </summary>
public class OfflineBrimeZaListAudio : MonoBehaviour
{
	public static int numsound;
	public static float volume;
}
