/*
 * Holds one table's players, stake, ids and result state.
 */
using System.Collections.Generic;

namespace UnityPluginForWindowsPhone
{
    public class Table
    {
        public List<Player> Listlayer;
        public Player you;
        public Player sale;
        public long money;
        public int tableId;
        public int tourid;
        public bool simple;
        public Player playerwin;
        public int iwin;
        public bool isGameOver;
        public bool tattay;
        public int iWinp1;
        public int iwintattay1, iwintattay2;
        /// <summary>
        /// Starts with an empty player list, no stake, simple mode and iwin at -1. tableId and
        /// iWinp1 stay 0, and the Player references stay null.
        /// </summary>
        public Table()
        {
            tattay = false;
            iwintattay1 = iwintattay2 = 0;
            Listlayer = new List<Player>();
            money = 0;
            tourid = 0;
            simple = true;
            iwin = -1;
            isGameOver = false;
        }
    }
}
