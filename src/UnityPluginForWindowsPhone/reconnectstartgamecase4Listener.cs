/*
 * Callback interface for a reconnect snapshot close to reconnectstartgameListener's, except that
 * ball positions are float arrays and it omits the selected-hole flags, the stick ids and every
 * shot value.
 */
namespace UnityPluginForWindowsPhone
{
    public interface reconnectstartgamecase4Listener
    {

        /// <summary>
        /// The parameters end at login2, so implementers receive no cue or shot data alongside this
        /// snapshot.
        /// </summary>
        void donereconnectstartgamecase4(string sml, string ssl, string ml, string sl, string tc, bool sishootable, bool sisnewshot, int hostplayerin, float sxtimeline,
                float[] sposx, float[] sposy, int[] singame, bool[] ssmallball, bool[] sbigball, bool spenalty, int sfirstmove, bool spenaltyadv, int sfirstmoveadv, int snbih,
                int[] slocalbih, bool sselectballforfirstplayer, bool sselectballforsecondplayer, bool sendgameplayer1, bool sendgameplayer2,
                bool sisselectball, int slocalballfirsttouch, bool localnewballinhole, bool localball0inhole, bool localball8inhole, int localnumberballinwall,
                bool localsmallballinwall, bool localbigballinwall,
                int tourid, int tableid, long money, bool simple, int userid1, string nick1, string name1, long xp1, int login1,
                int userid2, string nick2, string name2, long xp2, int login2);

    }

}
