/*
 * Callback interface with two success callbacks, taking an id or a long amount, and one
 * error-message callback.
 */
namespace UnityPluginForWindowsPhone
{
    public interface bonustimeListener
    {

        void donebonustime(int idbonus);

        void exceptionbonustime(string mess);

        void donenhanbonustime(long moneybonus);
    }

}
