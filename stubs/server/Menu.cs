// The menu's jobs: the lobby counts (57), the rank lists (64 -> 76, 64/65/66), the inbox (news 110/115,
// rewards 111/114, promotions 112, achievements 113, claiming a reward 68), the lucky spin (69 result,
// 71 buying spins, 73 bonus spins), inviting friends (85 -> 86, 85), feedback (Command.FEEDBACK, 89, and
// the HTTP feedback page), and the operator's pushes (69 notice, 63 ticker, 51 record, 73 spins).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityPluginForWindowsPhone;

namespace Server
{
	public partial class GameServer
	{
		public class News { public int id, hot = 2; public string title, content; }
		public class Reward { public int id; public long money, jewel; public string title, icon; }
		public class Promo { public int id, hot = 2, value; public string content, image, details; }

		public readonly List<News> news = new List<News>();
		public readonly List<Promo> promos = new List<Promo>();
		public readonly Dictionary<Account, List<Reward>> rewards = new Dictionary<Account, List<Reward>>();
		public readonly Dictionary<Account, string> achievements = new Dictionary<Account, string>();
		// Who has had the reward for inviting friends.
		readonly HashSet<Account> invited = new HashSet<Account>();
		// Feedback kept as "from: reason: text".
		public readonly List<string> feedback = new List<string>();
		int nextItemId = 1;

		// The stakes of the venues (the ninth is the best-of-3 table) and the tournament fees.
		static readonly long[] venueStakes = { 500, 2500, 10000, 50000, 250000, 500000, 1000000, 2000000, 10000 };
		static readonly long[] tourFees = { 2000, 10000, 20000, 40000, 60000, 100000, 500000, 1000000 };
		// The prizes of the day, week and month lists, "3rd:2nd:1st".
		static readonly string[] rankPrizes = { "5000:10000:20000", "20000:50000:100000", "100000:200000:500000" };

		void RegisterMenu()
		{
			On(57, Lobby);
			On(64, Ranks);
			On(68, ClaimReward);
			On(69, SpinResult);
			On(71, BuySpins);
			On(85, InviteFriends);
			On(89, Feedback);
			pages["/CollectionServices/CoThuPro"] = r =>
			{
				feedback.Add(r.QueryString["deviceId"] + ": " + r.QueryString["title"] + ": " + r.QueryString["content"]);
				Log("feedback from device " + r.QueryString["deviceId"] + ": " + r.QueryString["content"]);
				return "{\"result\":1}";
			};
			afterLogin.Add(SendInbox);
			Console("news TITLE | TEXT", w =>
			{
				string[] t = Rest(w, 1).Split('|');
				News n = new News { id = nextItemId++, title = t[0].Trim(), content = t.Length > 1 ? t[1].Trim() : "" };
				news.Add(n);
				Message m = new Message(115);
				myIO.writeInt(1, m);
				WriteNews(n, m);
				Broadcast(m);
			});
			Console("reward NICK MONEY JEWEL TITLE", w =>
			{
				Account a = accounts[w[1]];
				Reward r = new Reward { id = nextItemId++, money = long.Parse(w[2]), jewel = long.Parse(w[3]), title = Rest(w, 4), icon = long.Parse(w[2]) > 0 ? "gold" : "diamond" };
				Rewards(a).Add(r);
				Message m = new Message(114);
				myIO.writeInt(r.id, m);
				myIO.writeString(r.icon, m);
				myIO.writeString(r.title, m);
				myIO.writeLong(r.money, m);
				myIO.writeLong(r.jewel, m);
				if (a.conn != null) a.conn.Send(m);
			});
			Console("promo IMAGE PERCENT TEXT", w =>
			{
				promos.Add(new Promo { id = nextItemId++, image = w[1], value = int.Parse(w[2]), content = Rest(w, 3), details = "1;" });
				Broadcast(Promos());
			});
			Console("achieve NICK CODE", w =>
			{
				Account a = accounts[w[1]];
				achievements[a] = achievements.TryGetValue(a, out string had) && had.Length > 0 ? had + ":" + w[2] : w[2];
				if (a.conn != null) a.conn.Send(Text(113, achievements[a]));
			});
			Console("notify LINK|- TEXT", w =>
			{
				Message m = Text(69, Rest(w, 2));
				myIO.writeString(w[1] == "-" ? "" : w[1], m);
				Broadcast(m);
			});
			Console("ticker TEXT", w =>
			{
				Message m = new Message(63);
				myIO.writeInt(1, m);
				myIO.writeString(Rest(w, 1), m);
				myIO.writeInt(1, m);
				Broadcast(m);
			});
			Console("xp NICK N", w =>
			{
				Account a = accounts[w[1]];
				int level = a.Level();
				a.xp += long.Parse(w[2]);
				// A new level brings a jewel, as the client counts it.
				if (a.Level() > level) a.jewel++;
				if (a.conn != null) a.conn.Send(a.Record());
			});
			Console("spins NICK N", w =>
			{
				Account a = accounts[w[1]];
				a.numspin += int.Parse(w[2]);
				Message m = new Message(73);
				myIO.writeInt(a.numspin, m);
				if (a.conn != null) a.conn.Send(m);
			});
		}

		static string Rest(string[] w, int from) { return string.Join(" ", w.Skip(from)); }

		void Broadcast(Message m)
		{
			foreach (Conn c in conns.ToArray())
				if (c.account != null) c.Send(m);
		}

		List<Reward> Rewards(Account a)
		{
			if (!rewards.ContainsKey(a)) rewards[a] = new List<Reward>();
			return rewards[a];
		}

		static void WriteNews(News n, Message m)
		{
			myIO.writeInt(n.id, m);
			myIO.writeInt(n.hot, m);
			myIO.writeString(n.title, m);
			myIO.writeString(n.content, m);
		}

		Message Promos()
		{
			Message m = new Message(112);
			myIO.writeInt(promos.Count, m);
			foreach (Promo p in promos)
			{
				myIO.writeInt(p.id, m);
				myIO.writeInt(p.hot, m);
				myIO.writeInt(p.value, m);
				myIO.writeString(p.content, m);
				myIO.writeString(p.image, m);
				myIO.writeString(p.details, m);
			}
			return m;
		}

		// After login: the news, the player's rewards, the promotions, the achievements, and whether
		// the invite button shows (85).
		void SendInbox(Conn c)
		{
			Account a = c.account;
			Message m = new Message(110);
			myIO.writeInt(news.Count, m);
			foreach (News n in news) WriteNews(n, m);
			c.Send(m);
			m = new Message(111);
			myIO.writeInt(Rewards(a).Count, m);
			foreach (Reward r in Rewards(a))
			{
				myIO.writeInt(r.id, m);
				myIO.writeLong(r.money, m);
				myIO.writeLong(r.jewel, m);
				myIO.writeString(r.title, m);
				myIO.writeString(r.icon, m);
			}
			c.Send(m);
			c.Send(Promos());
			c.Send(Text(113, achievements.TryGetValue(a, out string had) ? had : ""));
			m = new Message(85);
			myIO.writeByte(invited.Contains(a) ? 0 : 1, m);
			c.Send(m);
		}

		// 57: u8 0 for the venues (9 counts), 1 for the tournaments (8): how many players online can
		// pay each stake.
		void Lobby(Conn c, Message m)
		{
			byte room = myIO.readByte(m);
			Message r = new Message(57);
			myIO.writeByte(room, r);
			foreach (long stake in room == 0 ? venueStakes : tourFees)
				myIO.writeInt(conns.Count(x => x.account != null && x.account.money >= stake), r);
			c.Send(r);
		}

		// 64: u8 0 day, 1 week, 2 month. The player's place comes first (76), then the list (64, 65,
		// 66): the players with winnings (day, week) or wins (month), best first, the time left until
		// the list restarts ("d:h:m:s") and the prizes.
		void Ranks(Conn c, Message m)
		{
			byte period = myIO.readByte(m);
			Func<Account, long> score = period == 2 ? (Func<Account, long>)(a => a.win) : a => a.moneyearn;
			List<Account> list = accounts.Values.Where(a => score(a) > 0).OrderByDescending(score).Take(20).ToList();
			Message r = new Message(76);
			myIO.writeByte(period, r);
			myIO.writeInt(list.IndexOf(c.account) + 1, r);
			c.Send(r);
			r = new Message((byte)(64 + period));
			myIO.writeInt(list.Count, r);
			foreach (Account a in list)
			{
				myIO.writeString(a.nick, r);
				myIO.writeString(a.name, r);
				myIO.writeLong(score(a), r);
				myIO.writeLong(a.achievement, r);
				myIO.writeLong(a.xp, r);
			}
			DateTime now = DateTime.Now, next = now.Date.AddDays(1);
			if (period == 1) next = now.Date.AddDays(7 - ((int)now.DayOfWeek + 6) % 7);
			else if (period == 2) next = new DateTime(now.Year, now.Month, 1).AddMonths(1);
			TimeSpan left = next - now;
			myIO.writeString(left.Days + ":" + left.Hours + ":" + left.Minutes + ":" + left.Seconds, r);
			myIO.writeString(rankPrizes[Math.Min((int)period, 2)], r);
			c.Send(r);
		}

		// 68: i32 reward id, i64 money, i64 jewel: the reward is credited from what this server holds,
		// and dropped.
		void ClaimReward(Conn c, Message m)
		{
			int id = myIO.readInt(m);
			Reward reward = c.account == null ? null : Rewards(c.account).Find(x => x.id == id);
			Message r = new Message(68);
			if (reward == null)
			{
				myIO.writeInt(0, r);
				myIO.writeString("This reward has already been received!", r);
				c.Send(r);
				return;
			}
			Rewards(c.account).Remove(reward);
			Earn(c.account, reward.money);
			c.account.jewel += reward.jewel;
			myIO.writeInt(id, r);
			myIO.writeLong(reward.money, r);
			myIO.writeLong(reward.jewel, r);
			c.Send(r);
		}

		static void Earn(Account a, long money)
		{
			a.money += money;
			a.moneyearn += money;
			a.moneymax = Math.Max(a.moneymax, a.money);
		}

		// 69: u8 0, i32 spins left (a lost turn or extra spins), or u8 1, i32 spins left, i64 gold won.
		void SpinResult(Conn c, Message m)
		{
			byte won = myIO.readByte(m);
			int spins = myIO.readInt(m);
			if (c.account == null || c.account.numspin <= 0) return;
			c.account.numspin = spins;
			if (won == 1) Earn(c.account, myIO.readLong(m));
		}

		// 71: i32 1 or 10 spins, for 1 or 5 jewels; answered by 71 with the count and a notice, or 0
		// and the reason.
		void BuySpins(Conn c, Message m)
		{
			int count = myIO.readInt(m);
			long price = count == 1 ? 1 : count == 10 ? 5 : -1;
			Message r = new Message(71);
			if (c.account == null || price < 0 || c.account.jewel < price)
			{
				myIO.writeInt(0, r);
				myIO.writeString("You are not enough jewel, please buy more jewel!", r);
			}
			else
			{
				c.account.jewel -= price;
				c.account.numspin += count;
				myIO.writeInt(count, r);
				myIO.writeString("You bought " + count + " spins for " + price + " jewel.", r);
			}
			c.Send(r);
		}

		// 85: u8 1, 5, 10, 20 or 30 friends invited: 500 gold a friend once (86), then the invite
		// button goes (85).
		void InviteFriends(Conn c, Message m)
		{
			int friends = myIO.readByte(m);
			if (c.account == null || invited.Contains(c.account)) return;
			invited.Add(c.account);
			Earn(c.account, friends * 500L);
			Message r = new Message(86);
			myIO.writeLong(friends * 500L, r);
			c.Send(r);
			r = new Message(85);
			myIO.writeByte(0, r);
			c.Send(r);
		}

		// 89 (Command.FEEDBACK): nick, reason, text.
		void Feedback(Conn c, Message m)
		{
			string nick = myIO.readString(m), reason = myIO.readString(m), text = myIO.readString(m);
			feedback.Add(nick + ": " + reason + ": " + text);
			Log("feedback from " + nick + ": " + text);
		}
	}
}
