/*
 * Callback interface whose single method receives one float, stringalpha.
 */
namespace UnityPluginForWindowsPhone
{
    public interface guidelineListener
    {
        void doneguideline(float stringalpha);

    }

}
