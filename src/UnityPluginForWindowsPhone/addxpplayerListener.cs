/*
 * Callback interface whose single method receives one long amount.
 */
namespace UnityPluginForWindowsPhone
{
    public interface addxpplayerListener
    {
        void doneaddxp(long add);
    }

}
