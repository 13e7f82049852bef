/*
 * Callback interface with a success callback taking only a nick and an error callback taking a
 * nick and a message.
 */
namespace UnityPluginForWindowsPhone
{
    public interface choilaiListener
    {

        void donechoilai(string nick);
        void exceptionchoilai(string nick, string mess);

    }

}
