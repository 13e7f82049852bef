/*
 * Mirrors the four callbacks of buystickListener, except that the three success callbacks take a
 * nick string as their first argument.
 */
namespace UnityPluginForWindowsPhone
{
    public interface buystickgameplayListener
    {

        void donebuystick(string nick, int idstick, long money, string shopstick, string mess);

        void donebuystickbyjewel(string nick, int idstick, long jewel, string shopstick, string mess);

        void doneusingstick(string nick, int idstick, string shopstick);

        void exceptionbuystick(string mess);
    }

}
