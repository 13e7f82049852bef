/*
 * Holds one tournament's player array, money, name and ids, plus seven MatchTour slots: four
 * quarterfinals, two semifinals and one final. The player array and money are private and reached
 * through get and set pairs.
 */
namespace UnityPluginForWindowsPhone
{
    public class Tournament
    {
        private Player[] arrPlayer;
        private long money;
        public string name;
        public int idtournament;
        public int tableid;
        /// <summary>
        /// The seven match slots are reference fields, so they stay null until something assigns
        /// them.
        /// </summary>
        public MatchTour quarterfinal01;
        public MatchTour quarterfinal02;
        public MatchTour quarterfinal03;
        public MatchTour quarterfinal04;
        public MatchTour semifinal01;
        public MatchTour semifinal02;
        public MatchTour finalmatch;

        public Tournament(Player[] arrPlayer, int tournamentid, long money)
        {
            this.arrPlayer = arrPlayer;
            this.idtournament = tournamentid;
            this.money = money;
            // Every tournament starts with the name "tour", and tableid keeps 0.
            name = "tour";
        }

        public Player[] getArrPlayer()
        {
            return this.arrPlayer;
        }

        /// <summary>
        /// Stores the array reference itself, so later changes to the caller's array also show
        /// here.
        /// </summary>
        public void setArrPlayer(Player[] arrPlayer)
        {
            this.arrPlayer = arrPlayer;
        }

        public long getMoney()
        {
            return this.money;
        }

        public void setMoney(long money)
        {
            this.money = money;
        }
    }
}
