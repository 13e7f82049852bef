/*
 * Callback interface whose one method passes a full table snapshot: five strings, per-ball arrays,
 * penalty and ball-selection flags, in-hole and in-wall results, tour and table ids, the profile
 * fields of both players, and the last shot's direction, hit, power and cue values.
 */
namespace UnityPluginForWindowsPhone
{
    public interface reconnectstartgameListener
    {

        /// <summary>
        /// Unlike the case4 variant, ball positions arrive as double arrays, and the tail adds
        /// isaftershot, the shot values, hsh and ish, so every implementer must update its
        /// signature when this list changes.
        /// </summary>
        void donereconnectstartgame(string sml, string ssl, string ml, string sl, string tc, bool sishootable, bool sisnewshot, int hostplayerin, float sxtimeline,
                double[] sposx, double[] sposy, int[] singame, bool[] ssmallball, bool[] sbigball, bool spenalty, int sfirstmove, bool spenaltyadv, int sfirstmoveadv, int snbih,
                int[] slocalbih, bool sselectballforfirstplayer, bool sselectballforsecondplayer, bool sendgameplayer1, bool sendgameplayer2,
                bool sisselectball, int slocalballfirsttouch, bool localnewballinhole, bool localball0inhole, bool localball8inhole, int localnumberballinwall, bool localsmallballinwall,
                bool localbigballinwall, bool localselectholehasball, bool localselectholehasbigball, bool localselectholehassmallball,
                int tourid, int tableid, long money, bool simple, int userid1, string nick1, string name1, long xp1, int login1, int idstick1,
                int userid2, string nick2, string name2, long xp2, int login2, int idstick2, int isaftershot, double dx, double dy,
                double dz, double hitx, double hity, double power, double cuex, double cuey, int hsh, bool ish);

    }

}
