/*
 * Callback interface whose single method receives one byte code.
 */
namespace UnityPluginForWindowsPhone
{
    public interface brimezaendcodeListener
    {

        void donequitgame(byte ac);

    }

}
