/*
 * Callback interface whose single method receives one boolean flag, og.
 */
namespace UnityPluginForWindowsPhone
{
    public interface endgameListener
    {

        void donereqendgame(bool og);

    }

}
