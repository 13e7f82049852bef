/*
 * Callback interface whose single method receives one boolean flag, og.
 */
namespace UnityPluginForWindowsPhone
{
    public interface reconnectListener
    {

        void donereconnect(bool og);

    }

}
