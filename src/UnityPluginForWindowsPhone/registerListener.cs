/*
 * Callback interface with only an error callback, which receives a message string.
 */
namespace UnityPluginForWindowsPhone
{
    public interface registerListener
    {

        void exceptionRegister(string mess);
    }

}
