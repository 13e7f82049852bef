/*
 * Callback interface whose single method receives one byte.
 */
namespace UnityPluginForWindowsPhone
{
    public interface goitin74Listener
    {

        void donegoitin74(byte bt);

    }

}
