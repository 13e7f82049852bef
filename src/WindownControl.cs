using UnityEngine;

/// <summary>
/// The players' info window at a table.
/// </summary>
public class WindownControl : MonoBehaviour
{
	public static bool iscloseinfo;

	public static void setonwinflag(int player) { }
	public static void setwinclose(int player) { }
	public static void setoffwinflag() { }
}
