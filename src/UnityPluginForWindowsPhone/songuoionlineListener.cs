/*
 * Callback interface with one parameterless completion method.
 */
namespace UnityPluginForWindowsPhone
{
    public interface songuoionlineListener
    {

        void donesonguoionline();
    }

}
