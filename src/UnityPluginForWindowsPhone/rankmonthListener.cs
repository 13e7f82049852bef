/*
 * Callback interface whose success and error methods both receive the month's time and bonus
 * strings.
 */
namespace UnityPluginForWindowsPhone
{
    public interface rankmonthListener
    {
        void donerankmonth(string timemonth, string bonusmonth);
        void exceptionmonthrank(string timemonth, string bonusmonth);
    }

}
