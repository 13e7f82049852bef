/*
 * Sends debug text to Unity's log when the level is 1.
 */
namespace UnityPluginForWindowsPhone
{
			public class myDebug
			{
					public myDebug ()
					{
					}
					public static void mDebug(int i, string str){
							if (i == 1)
									UnityEngine.Debug.Log(str);
					}
			}
}
