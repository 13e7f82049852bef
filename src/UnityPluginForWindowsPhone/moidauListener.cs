/*
 * Callback interface: one method takes a nick, a name and a tour id, another only a tour id, and a
 * third an error message.
 */
namespace UnityPluginForWindowsPhone
{
    public interface moidauListener
    {

        void donemoidau(string nick, string name, int tourid);
        void donedau(int tourid);

        void exceptiondau(string mess);
    }

}
