// The server stand-in's accounts, kept in memory: who a player is, what they own and their record.
using System.Collections.Generic;
using UnityPluginForWindowsPhone;

namespace Server
{
	public class Account
	{
		public int userid;
		public string nick, name, password, device;
		public int logintype;
		public long money = 5000, jewel = 5, xp;
		public int numspin = 3;
		// The cues owned, "id&used" joined by ':', the one in use marked 1.
		public string shopstick = "1&1";
		public long moneyearn, moneymax, totalball, bestmoney, achievement;
		public int win, total, giveup, winconsec, wintour, totaltour;
		public Conn conn;

		// 51: the record, in the order Messenger reads it.
		public Message Record()
		{
			Message m = new Message(51);
			myIO.writeLong(moneyearn, m);
			myIO.writeLong(moneymax, m);
			myIO.writeInt(win, m);
			myIO.writeInt(total, m);
			myIO.writeInt(giveup, m);
			myIO.writeInt(winconsec, m);
			myIO.writeLong(xp, m);
			myIO.writeLong(totalball, m);
			myIO.writeLong(bestmoney, m);
			myIO.writeLong(achievement, m);
			myIO.writeInt(wintour, m);
			myIO.writeInt(totaltour, m);
			return m;
		}

		// The id of the cue in use.
		public int CueInUse()
		{
			foreach (string s in shopstick.Split(':'))
				if (s.EndsWith("&1")) return int.Parse(s.Split('&')[0]);
			return 1;
		}

		// The player's level, by the client's own rule (Player.getLevel).
		public int Level()
		{
			int level = 1;
			long max = 1000;
			while (xp > max)
			{
				level++;
				max = (level * 5 + level * (level + 1) / 2 - 1) * 200;
			}
			return level;
		}
	}

	public partial class GameServer
	{
		public readonly Dictionary<string, Account> accounts = new Dictionary<string, Account>();
		int nextUserId = 1001;

		public Account NewAccount(string nick, string name, string password, int logintype)
		{
			Account a = new Account { userid = nextUserId++, nick = nick, name = name, password = password, logintype = logintype };
			accounts[nick] = a;
			return a;
		}

		public Account Online(int userid)
		{
			foreach (Account a in accounts.Values)
				if (a.userid == userid && a.conn != null) return a;
			return null;
		}
	}
}
