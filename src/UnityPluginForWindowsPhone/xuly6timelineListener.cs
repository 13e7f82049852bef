/*
 * Callback interface whose single method receives one byte.
 */
namespace UnityPluginForWindowsPhone
{
    public interface xuly6timelineListener
    {

        void donexuly6timeline(byte bt);

    }


}
