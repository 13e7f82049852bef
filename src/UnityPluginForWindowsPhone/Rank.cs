/*
 * Defines two score holders. Rank is one row of nick, name, money, achievement and xp. Record
 * holds ten counters, from win and total through wintour and totaltour. Both keep their fields
 * private behind get and set pairs that store and return values as given, with no checks between
 * fields. Player keeps Rank lists and one Record, and Player.getLevel reads Record.getXp to work
 * out a level.
 */
using System;

namespace UnityPluginForWindowsPhone
{
    /// <summary>
    /// Built once with all five values, after which each setter replaces exactly one field.
    /// </summary>
    public class Rank
    {
        private string nick;
        private string name;
        private long money;
        private long achievement;
        private long xp;
        public Rank(string nick, string name, long money, long achievement, long xp)
        {
            this.nick = nick;
            this.name = name;
            this.money = money;
            this.achievement = achievement;
            this.xp = xp;
        }
        public void setName(String name)
        {
            this.name = name;
        }

        public String getName()
        {
            return this.name;
        }

        public void setXp(long xp)
        {
            this.xp = xp;
        }

        public long getXp()
        {
            return this.xp;
        }

        public String getNick()
        {
            return this.nick;
        }

        public void setNick(String nick)
        {
            this.nick = nick;
        }

        /// <summary>
        /// Money, achievement and xp are long, so values beyond the int range are kept without
        /// overflow.
        /// </summary>
        public long getMoney()
        {
            return this.money;
        }

        public void setMoney(long money)
        {
            this.money = money;
        }

        public long getAchievement()
        {
            return this.achievement;
        }

        public void setAchievement(long achievement)
        {
            this.achievement = achievement;
        }
    }

    /// <summary>
    /// Every field has a setter, so a Record can be updated in place rather than rebuilt.
    /// </summary>
    public class Record
    {
        /// <summary>
        /// The wtour argument is stored in wintour. The ten arguments are positional, so callers
        /// must keep this exact order.
        /// </summary>
        public Record(int win, int total, int giveup, int winconsec, long xp, long totalball, long bestmoney, long achievement, int wtour, int totaltour)
        {
            this.win = win;
            this.total = total;
            this.giveup = giveup;
            this.winconsec = winconsec;
            this.xp = xp;
            this.totalball = totalball;
            this.bestmoney = bestmoney;
            this.achievement = achievement;
            this.wintour = wtour;
            this.totaltour = totaltour;
        }
        public int getWintour()
        {
            return this.wintour;
        }

        public void setWintour(int wintour)
        {
            this.wintour = wintour;
        }

        public int getTotaltour()
        {
            return this.totaltour;
        }

        public void setTotaltour(int totaltour)
        {
            this.totaltour = totaltour;
        }
        public void setWin(int win)
        {
            this.win = win;
        }

        public void setTotal(int total)
        {
            this.total = total;
        }

        public void setGiveup(int giveup)
        {
            this.giveup = giveup;
        }

        public void setWinconsec(int winconsec)
        {
            this.winconsec = winconsec;
        }

        /// <summary>
        /// Player.getLevel reads this value through getXp, so a new xp changes the level reported
        /// on the next call.
        /// </summary>
        public void setXp(long xp)
        {
            this.xp = xp;
        }

        public void setAchievement(long achi)
        {
            this.achievement = achi;
        }

        public void setTotalball(long totalball)
        {
            this.totalball = totalball;
        }

        public void setBestmoney(long bestmoney)
        {
            this.bestmoney = bestmoney;
        }

        /// <summary>
        /// Nothing here ties win or giveup to total, or wintour to totaltour.
        /// </summary>
        private int win;
        private int total;
        private int giveup;
        private int winconsec;
        private long xp;
        private long totalball;
        private long bestmoney;
        private long achievement;
        private int wintour;
        private int totaltour;
        public int getWin()
        {
            return this.win;
        }

        public int getTotal()
        {
            return this.total;
        }

        public int getGiveup()
        {
            return this.giveup;
        }

        public int getWinconsec()
        {
            return this.winconsec;
        }

        /// <summary>
        /// Returns the long xp that Player.getLevel compares against its level caps.
        /// </summary>
        public long getXp()
        {
            return this.xp;
        }

        public long getAchievement()
        {
            return this.achievement;
        }

        public long getTotalball()
        {
            return this.totalball;
        }

        public long getBestmoney()
        {
            return this.bestmoney;
        }
    }
}
