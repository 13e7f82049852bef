/*
 * Two parameterless outcome callbacks, plus one that carries tour, table and money values and
 * matching id, nick, name, xp, login and stick fields for two players.
 */
namespace UnityPluginForWindowsPhone
{
    public interface disvaolaiListner
    {

        void donevaolai();
        void exceptionvaolai();
        void playwithuservirtual(int tourid, int tableid, long money, bool simple, int userid1, string nick1, string name1, long xp1, int login1, int idstick1,
                int userid2, string nick2, string name2, long xp2, int login2, int idstick2);

    }

}
