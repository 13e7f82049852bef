/*
 * Callback interface whose success and error methods both receive the day's time and bonus
 * strings.
 */
namespace UnityPluginForWindowsPhone
{
    public interface rankdayListener
    {
        void donerankday(string timeday, string bonusday);
        void exceptiondayrank(string timeday, string bonusday);
    }

}
