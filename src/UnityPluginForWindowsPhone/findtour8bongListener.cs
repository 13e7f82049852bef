/*
 * Callback interface for a tour search: a Tournament result, a waiting size with a message, size
 * updates, joined table and tour ids, and errors.
 */
namespace UnityPluginForWindowsPhone
{
    public interface findtour8bongListener
    {

        void donefindtour(Tournament tour);
        void findwaittour(int size, string mess);
        void getsizeplayerwait(int size);
        void getinfotablejoin(int tableid, int tourid);
        void exceptionfindtour(string mess);
    }

}
