/*
 * Callback interface: success gets a style byte, a long money amount and a message, while failure
 * gets only a message.
 */
namespace UnityPluginForWindowsPhone
{
    public interface naptheListener
    {


        void donenapthe(byte style, long money, string mess);

        void exceptionnapthe(string mess);
    }

}
