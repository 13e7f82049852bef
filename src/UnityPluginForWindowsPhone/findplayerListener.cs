/*
 * Callback interface with a found callback that flags isvirtual, an error callback and a
 * waiting-message callback.
 */
namespace UnityPluginForWindowsPhone
{
    public interface findplayerListener
    {

        void donefindplayer(bool isvirtual);

        void exceptionfindplayer(string mess);

        void waitfindplayer(string mess);

    }

}
