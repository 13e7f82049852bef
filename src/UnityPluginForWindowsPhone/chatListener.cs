/*
 * Callback interface whose single method delivers a nick and a message string.
 */
namespace UnityPluginForWindowsPhone
{
    public interface chatListener
    {

        void donechatintable(string nick, string mess);

    }

}
