// Stand-in for the AutoFade scene loader (a fade, then a scene load): here the fade is no more
// than the load.
using UnityEngine;

public class AutoFade : MonoBehaviour
{
	public static void LoadLevel(string aLevelName, float aFadeOutTime, float aFadeInTime, Color aColor)
	{
		Application.LoadLevel(aLevelName);
	}
}
