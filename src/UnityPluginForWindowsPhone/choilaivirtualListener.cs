/*
 * Callback interface whose single method receives only a nick string.
 */
namespace UnityPluginForWindowsPhone
{
    public interface choilaivirtualListener
    {

        void donechoilaivirtual(string nick);

    }

}
