/*
 * Callback interface whose single method receives a link string.
 */
namespace UnityPluginForWindowsPhone
{
    public interface updateversionListener
    {

        void doneupdateversion(string link);
    }

}
