// Stands in for the game server's tournaments (scene Tournament): the queues of the eight tiers, the
// bracket of eight filled with hero players, the matches, the results and the prize.
//   87 u8 0 join    i32 userid, u8 0, i32 tier: the fee is taken (87/0 step 0 with the reason when
//                   it cannot be); the queue's size goes out as step 2 (with a text, to the one who
//                   joins) and step 3 (to the others); idle players are invited (87/9 tier, fee).
//                   Eight in the queue, or the first's tourFillAfter seconds gone (step 5, 8), start
//                   a tournament: the persons in the order they came, heroes in the free places, and
//                   each person gets the bracket (step 1: 8 Player7, the tournament's id).
//   87 u8 1 cancel  i32 userid, u8 1, i32 tier: out of the queue, the fee back; 87/6.
//   87 u8 2 leave   i32 userid, u8 2, i32 tournament id: 87/7; out of the tournament (a match the
//                   person has yet to play is lost).
// A match whose two players are known starts: a person gets step 4 (tournament id, table id, tier);
// against a hero the person's client plays the hero (GamePlayBrimeZaComputerScene, 74 as Virtual.cs
// answers it) and reports the end in 75 (answered here as Virtual.cs answers it, no stake); two persons
// play at a table of Table.cs (no stake; its 5 is sent again each second until the first shot, for the
// players on their way to it); two heroes play heroSeconds. Each result goes to the persons as 87/3
// (the match, the next match and, for a person whose next match is ready, 4 and its id); a finished
// round as 87/1 (the whole bracket); running matches every 10 s as 87/2; the final's result as 87/8.
// The winner of the final is paid six fees. 101 (quick chat after the final) is answered with 100.
// A person whose link drops keeps the place reconnectWait seconds; back, 87/5 (TourResume). A
// tournament's table runs each player's match clock (tourClock, Table.cs).
// Console: "tour win NICK" - NICK's opponent in the running match concedes.
using System;
using System.Collections.Generic;
using UnityPluginForWindowsPhone;

namespace Server
{
	// One match of a bracket: its players (a is the bracket's player1), the winner's side (0 while it
	// is open), a person's table.
	public class TourMatch
	{
		public Account a, b;
		public int iwin, tableid;
		public bool started;
		public Table table;
		public DateTime at;
	}

	public class Tour
	{
		public int id, tier;
		public long fee;
		public readonly Account[] slot = new Account[8];
		public readonly HashSet<Account> heroes = new HashSet<Account>(), persons = new HashSet<Account>();
		// 0-3 the quarter-finals, 4-5 the semi-finals, 6 the final (the client's ids 1-7).
		public readonly TourMatch[] match = new TourMatch[7];
	}

	public partial class GameServer
	{
		static readonly string[] HeroNames = { "Ace Nguyen", "Black Tiger", "Cue King", "Duc Pro", "Lucky Lan", "Master Hoa", "Red Dragon", "Shark Vo" };
		// Seconds the first of a queue waits before heroes fill the tournament; seconds a heroes' match lasts.
		public float tourFillAfter = 10, heroSeconds = 20;
		// Each player's match clock (seconds) at a tournament's table.
		public int tourClock = 180;
		readonly List<Account>[] tourQueue = new List<Account>[8];
		readonly DateTime[] queueSince = new DateTime[8];
		// When a person in a tournament dropped off: the place waits reconnectWait seconds.
		readonly Dictionary<Account, DateTime> tourAway = new Dictionary<Account, DateTime>();
		public readonly Dictionary<Account, Tour> tours = new Dictionary<Account, Tour>();
		int nextTourId = 1;
		DateTime tourStatusAt;

		void RegisterTour()
		{
			for (int i = 0; i < 8; i++) tourQueue[i] = new List<Account>();
			On(87, TourRequest);
			On(101, TourChat);
			ticks.Add(TourClock);
			leaves.Add(c =>
			{
				if (c.account == null) return;
				TourCancel(c.account);
				if (tours.ContainsKey(c.account)) tourAway[c.account] = DateTime.Now;
			});
			Console("tour win NICK", w =>
			{
				Account a = accounts[w[2]];
				Tour t;
				if (w[1] == "win" && tours.TryGetValue(a, out t)) TourForfeit(t, a);
			});
		}

		static Message Tour87(int type)
		{
			Message m = new Message(87);
			myIO.writeByte(type, m);
			return m;
		}

		void TourSend(Account a, Message m)
		{
			if (a.conn != null) a.conn.Send(m);
		}

		// The persons still in the tournament.
		List<Account> In(Tour t)
		{
			return new List<Account>(t.persons).FindAll(p => tours.ContainsKey(p) && tours[p] == t);
		}

		void TourRequest(Conn c, Message m)
		{
			Account a = c.account;
			if (a == null) return;
			myIO.readInt(m);
			byte type = myIO.readByte(m);
			int arg = myIO.readInt(m);
			Tour t;
			if (type == 0 && arg >= 0 && arg < 8) TourJoin(a, arg);
			else if (type == 1 && !tours.ContainsKey(a))
			{
				TourCancel(a);
				TourSend(a, Tour87(6));
			}
			else if (type == 2)
			{
				TourSend(a, Tour87(7));
				if (!tours.TryGetValue(a, out t) || t.id != arg) return;
				tours.Remove(a);
				Log(a.nick + " leaves tournament " + t.id);
				for (int i = 0; i < 7; i++) TourReady(t, i);
			}
		}

		void TourJoin(Account a, int tier)
		{
			TourCancel(a);
			if (a.money < tourFees[tier])
			{
				Message e = Tour87(0);
				myIO.writeByte(0, e);
				myIO.writeString("You are not enough gold to play!", e);
				TourSend(a, e);
				return;
			}
			a.money -= tourFees[tier];
			List<Account> q = tourQueue[tier];
			if (q.Count == 0)
			{
				queueSince[tier] = DateTime.Now;
				foreach (Account b in accounts.Values)
					if (b != a && b.conn != null && b.money >= tourFees[tier] && !tables.ContainsKey(b) && !waiting.Contains(b) && !virtuals.ContainsKey(b) && !tours.ContainsKey(b) && Array.Find(tourQueue, x => x.Contains(b)) == null)
					{
						Message inv = Tour87(9);
						myIO.writeInt(tier, inv);
						myIO.writeLong(tourFees[tier], inv);
						TourSend(b, inv);
					}
			}
			q.Add(a);
			Log(a.nick + " waits for tournament tier " + tier + " (" + q.Count + "/8)");
			Message m = Tour87(0);
			myIO.writeByte(2, m);
			myIO.writeInt(q.Count, m);
			myIO.writeString("Waiting for players...", m);
			TourSend(a, m);
			TourQueueSize(tier, a, 3);
			if (q.Count == 8) TourBegin(tier);
		}

		// The queue's size (87/0 step 3, or 5 when the time is up) to those in it but one.
		void TourQueueSize(int tier, Account but, int step)
		{
			foreach (Account b in tourQueue[tier])
				if (b != but)
				{
					Message m = Tour87(0);
					myIO.writeByte(step, m);
					myIO.writeInt(step == 5 ? 8 : tourQueue[tier].Count, m);
					TourSend(b, m);
				}
		}

		// Out of a queue, with the fee back.
		void TourCancel(Account a)
		{
			for (int tier = 0; tier < 8; tier++)
				if (tourQueue[tier].Remove(a))
				{
					a.money += tourFees[tier];
					Log(a.nick + " stops waiting for tournament tier " + tier);
					TourQueueSize(tier, null, 3);
				}
		}

		void TourBegin(int tier)
		{
			Tour t = new Tour { id = nextTourId++, tier = tier, fee = tourFees[tier] };
			List<Account> q = tourQueue[tier];
			List<string> names = new List<string>(HeroNames);
			for (int i = 0; i < 8; i++)
			{
				if (i < q.Count)
				{
					t.slot[i] = q[i];
					t.persons.Add(q[i]);
					tours[q[i]] = t;
					q[i].totaltour++;
				}
				else
				{
					string name = names[random.Next(names.Count)];
					names.Remove(name);
					Account h = new Account { userid = 800000 + 8 * t.id + i, nick = name.Replace(" ", "").ToLower() + random.Next(10, 99), name = name, logintype = 1,
						xp = random.Next(0, 3000 * (tier + 1)), shopstick = random.Next(1, 7) + "&1" };
					t.slot[i] = h;
					t.heroes.Add(h);
				}
			}
			q.Clear();
			Log("tournament " + t.id + " (tier " + tier + "): " + string.Join(", ", Array.ConvertAll(t.slot, p => p.nick)));
			Message m = Tour87(0);
			myIO.writeByte(1, m);
			myIO.writeInt(8, m);
			foreach (Account p in t.slot) WritePlayer7(t, p, m);
			myIO.writeInt(t.id, m);
			foreach (Account p in t.persons) TourSend(p, m);
			for (int i = 0; i < 7; i++) t.match[i] = new TourMatch();
			for (int i = 0; i < 4; i++)
			{
				t.match[i].a = t.slot[2 * i];
				t.match[i].b = t.slot[2 * i + 1];
				TourReady(t, i);
			}
		}

		static void WritePlayer7(Tour t, Account p, Message m)
		{
			myIO.writeInt(p.userid, m);
			myIO.writeString(p.nick, m);
			myIO.writeString(p.name, m);
			myIO.writeByte(t.heroes.Contains(p) ? 1 : 0, m);
			myIO.writeLong(p.xp, m);
			myIO.writeInt(p.logintype, m);
			myIO.writeInt(p.CueInUse(), m);
		}

		// A person who left, or is gone for longer than a table's seat waits, loses the match as soon
		// as it can start.
		bool Out(Tour t, Account p)
		{
			DateTime since;
			bool waits = tourAway.TryGetValue(p, out since) && (DateTime.Now - since).TotalSeconds < reconnectWait;
			return !t.heroes.Contains(p) && (p.conn == null && !waits || !In(t).Contains(p));
		}

		// A person back in a running tournament (login or 58): 87/5, the bracket as it
		// stands (id, isA, the eight players without the hero flag, id, tier, fee, the quarter-finals'
		// iwin and status, then the semi-finals and the final: u8 has, iwin, status, u8 has + nick for
		// each player). isA 1 takes the game to scene Tournament. During a match against a hero, isA 0
		// and 55 r=2 (with the tournament's table, as Messenger reads it) take it back to that match,
		// which the game resumes from its own save; the bracket comes after it. At a table of two
		// persons, isA 0 and the table's 55 r=1 (with the same block) and 17.
		bool TourResume(Account a)
		{
			Tour t;
			if (a == null || !tours.TryGetValue(a, out t)) return false;
			tourAway.Remove(a);
			int i = Array.FindIndex(t.match, x => x.started && x.iwin == 0 && (x.a == a || x.b == a));
			Message m = Tour87(5);
			myIO.writeInt(t.id, m);
			myIO.writeByte(i < 0 ? 1 : 0, m);
			myIO.writeInt(8, m);
			foreach (Account p in t.slot) WriteSeat(p, m);
			myIO.writeInt(t.id, m);
			myIO.writeInt(t.tier, m);
			myIO.writeLong(t.fee, m);
			for (int q = 0; q < 4; q++) WriteMatch(t, t.match[q], false, m);
			for (int q = 4; q < 7; q++)
			{
				TourMatch g = t.match[q];
				myIO.writeByte(g.a != null || g.b != null ? 1 : 0, m);
				if (g.a == null && g.b == null) continue;
				WriteMatch(t, g, false, m);
				foreach (Account p in new[] { g.a, g.b })
				{
					myIO.writeByte(p != null ? 1 : 0, m);
					if (p != null) myIO.writeString(p.nick, m);
				}
			}
			TourSend(a, m);
			Log(a.nick + " is back in tournament " + t.id + (i < 0 ? "" : ", match " + (i + 1)));
			if (i < 0) return true;
			TourMatch h = t.match[i];
			if (h.table != null) return TableResume(a);
			Account hero = h.a == a ? h.b : h.a;
			Message r = new Message(55);
			myIO.writeByte(2, r);
			WriteTour(t, i, r);
			Put(r, 0, h.tableid, 0, "False");
			foreach (Account p in new[] { a, hero })
			{
				Put(r, p.userid, p.nick, p.name, p.xp, p.logintype);
				myIO.writeInt(p.CueInUse(), r);
			}
			TourSend(a, r);
			return true;
		}

		// 55's tournament block for match i: u8 1, the tier, the match's table, the tournament, simple
		// (0) and the stage (0 quarter-finals, 1 semi-finals, 2 the final); u8 0 for none (t null).
		void WriteTour(Tour t, int i, Message r)
		{
			myIO.writeByte(t == null ? 0 : 1, r);
			if (t == null) return;
			myIO.writeInt(t.tier, r);
			myIO.writeInt(t.match[i].tableid, r);
			myIO.writeInt(t.id, r);
			myIO.writeInt(0, r);
			myIO.writeByte(i < 4 ? 0 : i < 6 ? 1 : 2, r);
		}

		// Starts match i once its two players are known.
		void TourReady(Tour t, int i)
		{
			TourMatch m = t.match[i];
			if (m.started || m.iwin != 0 || m.a == null || m.b == null) return;
			if (Out(t, m.a) || Out(t, m.b))
			{
				TourDecide(t, i, Out(t, m.a) ? 2 : 1);
				return;
			}
			m.started = true;
			m.at = DateTime.Now;
			m.tableid = nextTableId++;
			foreach (Account p in new[] { m.a, m.b })
				if (t.persons.Contains(p))
				{
					Message go = Tour87(0);
					myIO.writeByte(4, go);
					myIO.writeInt(t.id, go);
					myIO.writeInt(m.tableid, go);
					myIO.writeInt(t.tier, go);
					TourSend(p, go);
				}
			if (t.persons.Contains(m.a) && t.persons.Contains(m.b))
			{
				m.table = new Table { id = m.tableid, venue = -1 };
				m.table.clock[0] = m.table.clock[1] = tourClock;
				m.table.seat[0] = m.a;
				m.table.seat[1] = m.b;
				tables[m.a] = tables[m.b] = m.table;
				StartGame(m.table, 10);
			}
			Log("tournament " + t.id + ", match " + (i + 1) + ": " + m.a.nick + " and " + m.b.nick + " play (table " + m.tableid + ")");
		}

		// Every 0.1 s: the heroes' matches, the persons' tables (their 5 again until the first shot,
		// their end), the statuses every 10 s, the queues whose time is up.
		void TourClock()
		{
			DateTime now = DateTime.Now;
			for (int tier = 0; tier < 8; tier++)
				if (tourQueue[tier].Count > 0 && (now - queueSince[tier]).TotalSeconds >= tourFillAfter)
				{
					TourQueueSize(tier, null, 5);
					TourBegin(tier);
				}
			bool status = (now - tourStatusAt).TotalSeconds >= 10;
			if (status) tourStatusAt = now;
			foreach (Tour t in new HashSet<Tour>(tours.Values))
				for (int i = 0; i < 7; i++)
				{
					TourMatch m = t.match[i];
					if (!m.started || m.iwin != 0) continue;
					if (m.table != null)
					{
						Table tb = m.table;
						if (!tb.playing) TourDecide(t, i, tb.wins[0] > 0 ? 1 : tb.wins[1] > 0 ? 2 : 2 - tb.shooter);
						else if (!tables.ContainsKey(m.a)) TourDecide(t, i, 2 - tb.shooter);
						else if (tb.hits == 0 && (now - m.at).TotalSeconds < 40 && (now - m.at).TotalSeconds % 1 < 0.1) Both(tb, tb.start);
					}
					else if (t.heroes.Contains(m.a) && t.heroes.Contains(m.b))
					{
						if ((now - m.at).TotalSeconds >= heroSeconds) TourDecide(t, i, 1 + random.Next(2));
					}
					else if (Out(t, t.heroes.Contains(m.a) ? m.b : m.a))
						TourDecide(t, i, t.heroes.Contains(m.a) ? 1 : 2);
					if (status && m.iwin == 0)
					{
						Message s = Tour87(2);
						myIO.writeInt(t.id, s);
						myIO.writeByte(i + 1, s);
						myIO.writeString("Playing " + (int)(now - m.at).TotalMinutes + ":" + (now - m.at).Seconds.ToString("00"), s);
						foreach (Account p in In(t)) TourSend(p, s);
					}
				}
		}

		// 75 from a person at a hero's table: the end of that match (1 or 4 the person won, 2 or 3
		// lost, 0 conceded), settled as a game without a stake and answered with the code. False when
		// the person plays no hero.
		bool TourHeroEnd(Conn c, Message m)
		{
			Tour t;
			if (!tours.TryGetValue(c.account, out t)) return false;
			int i = Array.FindIndex(t.match, x => x.started && x.iwin == 0 && x.table == null && (x.a == c.account || x.b == c.account));
			if (i < 0) return false;
			myIO.readInt(m);
			byte code = myIO.readByte(m);
			TourMatch g = t.match[i];
			bool won = Settle(new VirtualGame { player = c.account }, code);
			c.Send(c.account.Record());
			Message r = new Message(75);
			myIO.writeByte(code, r);
			c.Send(r);
			TourDecide(t, i, won == (g.a == c.account) ? 1 : 2);
			return true;
		}

		// The console's "tour win NICK": the opponent concedes (a hero with 75 u8 1 to the person at
		// its table, a person as at a table).
		void TourForfeit(Tour t, Account a)
		{
			int i = Array.FindIndex(t.match, x => x.started && x.iwin == 0 && (x.a == a || x.b == a));
			if (i < 0) return;
			TourMatch g = t.match[i];
			Account other = g.a == a ? g.b : g.a;
			if (g.table != null)
			{
				Both(g.table, Text(98, other.nick));
				End(g.table, g.table.Seat(a), true);
				return;
			}
			Settle(new VirtualGame { player = a }, 1);
			TourSend(a, a.Record());
			Message r = new Message(75);
			myIO.writeByte(1, r);
			TourSend(a, r);
			TourDecide(t, i, g.a == a ? 1 : 2);
		}

		// Match i is won by side iwin (1 player1, 2 player2): the winner moves on; the persons hear the
		// result (87/3), the round's end (87/1), the final's (87/8, and the prize).
		void TourDecide(Tour t, int i, int iwin)
		{
			TourMatch m = t.match[i];
			m.iwin = iwin;
			Account win = iwin == 1 ? m.a : m.b;
			if (m.table != null)
				foreach (Account p in m.table.seat) if (tables.ContainsKey(p) && tables[p] == m.table) tables.Remove(p);
			Log("tournament " + t.id + ", match " + (i + 1) + ": " + win.nick + " wins");
			int next = i < 4 ? 4 + i / 2 : i < 6 ? 6 : -1;
			if (next >= 0)
			{
				if (i % 2 == 0) t.match[next].a = win;
				else t.match[next].b = win;
			}
			foreach (Account p in In(t))
			{
				Message r = Tour87(3);
				myIO.writeInt(t.id, r);
				myIO.writeByte(i + 1, r);
				WriteMatch(t, m, false, r);
				if (next >= 0) WriteMatch(t, t.match[next], true, r);
				TourMatch n = next >= 0 ? t.match[next] : null;
				bool mine = n != null && n.a != null && n.b != null && (n.a == p || n.b == p);
				myIO.writeByte(mine ? 4 : 0, r);
				if (mine) myIO.writeByte(next + 1, r);
				TourSend(p, r);
			}
			int first = i < 4 ? 0 : 4, last = i < 4 ? 3 : 5;
			if (i < 6 && Array.TrueForAll(t.match, x => x.iwin != 0 || Array.IndexOf(t.match, x) < first || Array.IndexOf(t.match, x) > last))
			{
				Message b = Tour87(1);
				myIO.writeInt(t.id, b);
				for (int q = 0; q < 4; q++) WriteMatch(t, t.match[q], false, b);
				for (int q = 4; q < 7; q++)
				{
					bool has = t.match[q].a != null || t.match[q].b != null;
					myIO.writeByte(has ? 1 : 0, b);
					if (has) WriteMatch(t, t.match[q], true, b);
				}
				myIO.writeByte(0, b);
				foreach (Account p in In(t)) TourSend(p, b);
			}
			if (next >= 0)
			{
				TourReady(t, next);
				return;
			}
			Message o = Tour87(8);
			myIO.writeByte(iwin, o);
			foreach (Account p in In(t))
			{
				TourSend(p, o);
				tours.Remove(p);
			}
			if (t.persons.Contains(win))
			{
				win.money += 6 * t.fee;
				win.wintour++;
				TourSend(win, win.Record());
			}
		}

		// A match as 87 writes it: u8 iwin, str status [, u8 has player1 [Player7], u8 has player2 [Player7]].
		static void WriteMatch(Tour t, TourMatch m, bool players, Message r)
		{
			myIO.writeByte(m.iwin, r);
			myIO.writeString(m.iwin != 0 ? (m.iwin == 1 ? m.a : m.b).name + " Win" : "", r);
			if (!players) return;
			foreach (Account p in new[] { m.a, m.b })
			{
				myIO.writeByte(p != null ? 1 : 0, r);
				if (p != null) WritePlayer7(t, p, r);
			}
		}

		// 101: userid, nick, the other player's userid, phrase; 100 (nick, the phrase's text) to both.
		void TourChat(Conn c, Message m)
		{
			myIO.readInt(m);
			Message r = new Message(100);
			myIO.writeString(myIO.readString(m), r);
			int to = myIO.readInt(m);
			myIO.writeString(Phrases[myIO.readInt(m)], r);
			c.Send(r);
			Account other = Online(to);
			if (other != null && other.conn != c) other.conn.Send(r);
		}
	}
}
