/*
 * Callback interface delivering a userid, five long money and ball totals, and five integer win
 * and tour counts.
 */
namespace UnityPluginForWindowsPhone
{
    public interface profilegameplayListener
    {

        void doneprofile(int userid, long moneymax, long moneyearn, long bestmoney, long totalball, long achi, int win, int total, int winconsec, int numwintour, int numtotaltour);


    }

}
