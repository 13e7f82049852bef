/*
 * Callback interface with two purchase callbacks that differ only in a money versus a jewel
 * amount, plus a stick-use callback and an error callback.
 */
namespace UnityPluginForWindowsPhone
{
    public interface buystickListener
    {

        void donebuystick(int id, long money, string shopstick, string mess);

        void donebuystickbyjewel(int id, long jewel, string shopstick, string mess);

        void doneusingstick(int id, string shopstick);

        void exceptionbuystick(string mess);
    }

}
