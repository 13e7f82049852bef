/*
 * Callback interface whose success and error methods both receive the week's time and bonus
 * strings.
 */
namespace UnityPluginForWindowsPhone
{
    public interface rankweekListener
    {
        void donerankweek(string timeweek, string bonusweek);
        void exceptionweekrank(string timeweek, string bonusweek);
    }

}
