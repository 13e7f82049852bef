/*
 * Callback interface for a shorter reconnect snapshot: the same leading strings, turn flags and
 * timeline value, a hasshoted flag, penalty and first-move data, both players' fields, the last
 * shot values, and two arrays, np and na.
 */
namespace UnityPluginForWindowsPhone
{
    public interface reconnectstartgamecase2Listener
    {
        void donereconnectstartgamecase2(string sml, string ssl, string ml, string sl, string tc, bool sishootable, bool sisnewshot, int hostplayerin, float sxtimeline,
                bool hasshoted, bool spenalty, int sfirstmove, bool spenaltyadv, int sfirstmoveadv, int tourid, int tableid, long money, bool simple, int userid1, string nick1, string name1, long xp1, int login1, int idstick1,
                int userid2, string nick2, string name2, long xp2, int login2, int idstick2, int isaftershot, double dx, double dy,
                double dz, double hitx, double hity, double power, double cuex, double cuey, int[] np, double[] na);
    }
}
