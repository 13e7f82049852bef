/*
 * Records one match as two Player references, a status text and an int iwin; Tournament keeps
 * seven of these, in slots for quarterfinals, semifinals and the final.
 */
using System;
using UnityPluginForWindowsPhone;

namespace UnityPluginForWindowsPhone
{
    public class MatchTour
    {
        public Player player1, player2;
        public string status;
        public int iwin;
        public MatchTour(Player player1, Player player2, String status, int iwin)
        {
            this.player1 = player1;
            this.player2 = player2;
            this.status = status;
            this.iwin = iwin;
        }
    }
}
