/*
 * Callback interface whose single method receives two floats.
 */
namespace UnityPluginForWindowsPhone
{
    public interface hitpointListener
    {
        void donehitpoint(float v1, float v2);

    }

}
