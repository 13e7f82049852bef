/*
 * Callback interface whose single method receives one boolean flag, og.
 */
namespace UnityPluginForWindowsPhone
{
    public interface disconnectListener
    {

        void donedisconnect(bool og);

    }

}
