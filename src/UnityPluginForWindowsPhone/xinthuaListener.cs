/*
 * Callback interface whose single method receives only a nick string.
 */
namespace UnityPluginForWindowsPhone
{
    public interface xinthuaListener
    {

        void donexinthua(string nick);

    }

}
