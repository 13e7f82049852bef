/*
 * Holds one player's profile, money and jewels, lists of ThongTin, Thuong, KhuyenMai and
 * notificationongame entries, links to a Table, Record and Tournament, and Rank lists, and derives
 * a level from experience. The first constructor builds a full player: it sets the preference ids
 * to -1, allocates the lists and two int arrays, and resets the shared ShareNetWork.session ID to
 * 0. The two shorter constructors fill only the id, names, xp, login and stick id, and leave the
 * lists, record and arrays null. getLevel reads record, so record must be set before it is called.
 * Both level methods overwrite MaxXp.
 */
using System;
using System.Collections.Generic;

namespace UnityPluginForWindowsPhone
{
    public class Player
    {
        public String nick;
        public String name;
        public bool ishero;
        public String status;
        public int userid;
        public long moneys;
        public long jewel;
        public int numspin;
        public String shopstick;
        public Table table;
        public long moneyearn, moneymax;
        public List<ThongTin> vThongtin;
        public List<Thuong> vThuong;
        public List<KhuyenMai> vKhuyenMai;
        public List<notificationongame> vNotificationOnGame;
        public int ilogin;
        public Record record;
        public long MaxXp, MaxOldXp;
        public int[] _simplenumberplayer;
        public int[] _tournumberplayer;
        public int tableidpref;
        public int touridpref;
        public int idtournamentpref;
        public bool simplepref;
        public List<Rank> vrankday, vrankweek, vrankmonth;
        public int myrankday;
        public int myrankweek;
        public int myrankmonth;
        public string thanhtich = string.Empty;
        public string messthongbaothuong= string.Empty;
        public string iconthongbaothuong=string.Empty;
        public Player(string nick, String name, String status, int userid, long moneys, long jewel, int numspin, String shopstick, int login)
        {
            this.ishero = false;
            this.tableidpref = -1;
            this.touridpref = -1;
            // Because this is a static member reached through the type, the change affects every
            // user of ShareNetWork.session, not only this player.
            ShareNetWork.session.ID = 0;
            this.simplepref = true;
            this.nick = nick;
            this.name = name;
            this.status = status;
            this.userid = userid;
            this.moneys = moneys;
            this.jewel = jewel;
            this.numspin = numspin;
            this.shopstick = shopstick;
            this.ilogin = login;
            this.simpleplayId = -1;
            this.tourId = -1;
            this.iswaitvaolai = false;
            this.numvaolai = 0;
            // These arrays have nine and eight entries, all 0 at the start.
            this._simplenumberplayer = new int[9];
            this._tournumberplayer = new int[8];
            this.messthongbaothuong = string.Empty;
            this.vNotificationOnGame = new List<notificationongame>();
            this.vThongtin = new List<ThongTin>();
            this.vThuong = new List<Thuong>();
            this.vKhuyenMai = new List<KhuyenMai>();
        }
        public Player(int userid, string nick, string name, long xp, int login, int idstick)
        {
            // Fields not set here keep their defaults. tableidpref, touridpref, simpleplayId and
            // tourId are 0 rather than -1, and the lists are null.
            ishero = false;
            this.nick = nick;
            this.name = name;
            this.userid = userid;
            this.xp = xp;
            this.login = login;
            this.idstick = idstick;
        }

        public Player(int userid, string nick, string name, bool ishero, long xp, int login, int idstick)
        {
            this.userid = userid;
            this.ishero = ishero;
            this.nick = nick;
            this.name = name;
            this.xp = xp;
            this.login = login;
            this.idstick = idstick;
        }

        /// <summary>
        /// Walks the levels upward. It starts at level 1 with a cap of 1000 XP, and each pass
        /// raises the level and sets the cap to (5L + L(L+1)/2 - 1) * 200. For 3000 XP, 3000 &gt;
        /// 1000 gives level 2 with a cap of 2400, then 3000 &gt; 2400 gives level 3 with a cap of
        /// 4000, and the loop stops. XP exactly equal to a cap stays at the lower level. MaxOldXp
        /// ends as the previous cap, 2400 in this case. L(L+1) is always even, so the halving is
        /// exact.
        /// </summary>
        public int getLevel()
        {
            int level = 1;
            this.MaxXp = 1000;
            this.MaxOldXp = 0;
            while (this.record.getXp() > MaxXp)
            {
                level++;
                MaxOldXp = MaxXp;
                MaxXp = (level * 5 + level * (level + 1) / 2 - 1) * 200;
            }
            return level;
        }

        /// <summary>
        /// Applies the same formula to the xp field, which the short constructors fill. It updates
        /// MaxXp but leaves MaxOldXp as it was.
        /// </summary>
        public int getLevelOther()
        {
            int level = 1;
            this.MaxXp = 1000;
            while (this.xp > MaxXp)
            {
                level++;
                MaxXp = (level * 5 + level * (level + 1) / 2 - 1) * 200;
            }
            return level;
        }
        public long xp;
        public int login;
        public int idstick;
        public int simpleplayId;
        public int tourId;
        public Tournament tournament;
        public bool iswaitvaolai;
        public int numvaolai;
    }
}
