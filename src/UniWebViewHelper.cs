using UnityEngine;

/// <summary>
/// Utility methods for UniWebView.
///
/// UniWeView is a asset aims to provide a direct-to-use web browser in Unity.
/// </summary>
public class UniWebViewHelper {

	/// <summary>
	/// [ver1.7.0] This method is deprecated from version 1.7.0.
	/// Returns boolean value indicating whether the current running iPhone device is 
	/// high resolution retina display model or not.
	/// </summary>
	/// <returns><c>true</c>, if on retina IO was RunningOnRetinaIOS, <c>false</c> otherwise.</returns>
	[System.Obsolete("RunningOnRetinaIOS() is deprecated in ver1.7.0. Use ScreenHeight() and ScreenWidth() and set inset based on that instead.", true)]
	public static bool RunningOnRetinaIOS() {
		// Obsolete with error set to true makes every call a compile error, so this body never
		// runs.
		return false;
	}

	/// <summary>
	/// These values are in pixels, as Unity's Screen reports them.
	/// </summary>
	public static int screenHeight {
		get {
			return Screen.height;
		}
	}

	public static int screenWidth {
		get {
			return Screen.width;
		}
	}
}
