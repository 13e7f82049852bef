/*
 * Callback interface: success receives a Player and a message, failure receives only a message.
 */
namespace UnityPluginForWindowsPhone
{
    public interface loginListener
    {


        void doneLogin(Player player, string mess);

        void exceptionLogin(string mess);
    }

}
