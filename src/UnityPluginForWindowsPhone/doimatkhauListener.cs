/*
 * Callback interface with success and error callbacks that each receive a message string.
 */
namespace UnityPluginForWindowsPhone
{
    public interface doimatkhauListener
    {


        void donedoimatkhau(string mess);

        void exceptiondoimatkhau(string mess);
    }

}
