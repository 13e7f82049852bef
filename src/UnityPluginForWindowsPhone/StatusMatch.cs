/*
 * Pairs a match id with a status text, filled from the idm and mess arguments.
 */
namespace UnityPluginForWindowsPhone
{
    public class StatusMatch
    {
        public int idmatch;
        public string status;
        public StatusMatch(int idm, string mess)
        {
            idmatch = idm;
            status = mess;
        }
    }
}
