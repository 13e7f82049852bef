using UnityEngine;

/// <summary>
/// The players' info window at a table (window 4, filled by message 80): it records which window
/// is open; opening another one, or the back key, asks the table to close it (iscloseinfo).
/// </summary>
public class WindownControl : MonoBehaviour
{
	public static bool iscloseinfo;
	private static int winflag;

	public static void setonwinflag(int win)
	{
		winflag = win;
	}

	public static void setwinclose(int win)
	{
		if (winflag != 0 && winflag != win)
			iscloseinfo = true;
	}

	public static void setoffwinflag()
	{
		winflag = 0;
	}

	void Update()
	{
		if (winflag != 0 && Input.GetKeyDown(KeyCode.Escape))
		{
			winflag = 0;
			iscloseinfo = true;
		}
	}
}
