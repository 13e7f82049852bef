/*
 * Callback interface whose single method receives only a nick string.
 */
namespace UnityPluginForWindowsPhone
{
    public interface noreplayListener
    {

        void donenoreplay(string nick);

    }

}
