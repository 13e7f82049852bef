/*
 * Callback interface with one parameterless method and one that takes a match id and a message.
 */
namespace UnityPluginForWindowsPhone
{
    public interface viewtourListner
    {

        void doneviewtour();
        void viewstatusmatch(int idmatch, string mess);
    }

}
