/*
 * Callback interface: success receives a nick, a flag, position and arc arrays and a ratio string,
 * while failure receives a message.
 */
namespace UnityPluginForWindowsPhone
{
    public interface startgameListener
    {

        void donestartgame(string nick, bool sh, int[] newpos, double[] newarc, string ratio);

        void exceptionstartgame(string mess);

    }

}
