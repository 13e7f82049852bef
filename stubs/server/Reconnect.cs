// Stands in for the game server's reconnect. A player whose link drops during a game keeps the seat
// for reconnectWait seconds while the game goes on (the turn clock runs; a shot is judged on the
// facts of the player still there); the opponent hears 15 when the link drops, 16 when the player
// is back, and 10 when the player's app went to the background (10 "True", relayed). Then the
// seat concedes: 98 to the opponent, who wins. The player comes back by
//   107 (the TCP reconnect): i32 userid; the account moves to the new link, nothing is answered;
//   58 (Command.VAOLAI, the reconnect screens): nick, userid, language, login type, name, u8,
//      tourid, tableid, simple, idtournament (the saved table, not needed here); the account
//      moves to the new link and 55 answers, as after a login (87/5 in a tournament: Tour.cs).
// 55 (Login.cs's Resume) is r=2 for a game against a virtual opponent (Virtual.cs), r=1 for a game
// at a table (with the tournament's block at a tournament's table), r=0 when none waits. After r=1
// comes 17, the game as this player's client takes it (the reader's field order is fixed by
// Messenger; every number but the stick ids, clocks, balls and rack is text): case 2 before the
// first shot (the rack of 5) or -100 (the balls where the last judged shot left them). Both wait
// while a shot is on its way: the player gets nothing from the table until 17 is sent, and 55 r=0
// if the game ended meanwhile.
// Its console adds "cut NICK [N]": that player's link is reset (RST); for N seconds more the
// player's network stays down: a link that names the player (107, 58) is closed by the server
// (107).
using System;
using System.Collections.Generic;
using UnityPluginForWindowsPhone;

namespace Server
{
	public partial class GameServer
	{
		// Seconds a dropped player's seat waits before it concedes.
		public float reconnectWait = 45;
		readonly Dictionary<Account, DateTime> away = new Dictionary<Account, DateTime>();
		readonly HashSet<Account> resuming = new HashSet<Account>();
		readonly Dictionary<Account, DateTime> cutUntil = new Dictionary<Account, DateTime>();

		void RegisterReconnect()
		{
			On(58, Reconnect);
			On(107, (c, m) => Relink(c, myIO.readInt(m), null));
			On(10, (c, m) => { Table t = TableOf(c); if (t != null) Opponent(t, c.account, Text(10, myIO.readString(m))); });
			ticks.Add(Rejoin);
			Console("cut NICK [N]", w =>
			{
				Account a = accounts[w[1]];
				if (a.conn == null) return;
				cutUntil[a] = DateTime.Now.AddSeconds(w.Length > 2 ? double.Parse(w[2]) : 0);
				Log(a.nick + "'s link is cut" + (w.Length > 2 ? ", the network down for " + w[2] + " s" : ""));
				a.conn.Close(true);
			});
		}

		bool Absent(Account a) { return a.conn == null || resuming.Contains(a); }

		void Opponent(Table t, Account a, Message m)
		{
			Account other = t.seat[1 - t.Seat(a)];
			if (!Absent(other)) other.conn.Send(m);
		}

		// The account of userid (and nick, from 58) comes back on this link; false if the player's
		// network is still down (the link is closed: 107).
		bool Relink(Conn c, int userid, string nick)
		{
			foreach (Account a in accounts.Values)
				if (a.userid == userid && (nick == null || a.nick == nick))
				{
					DateTime until;
					if (cutUntil.TryGetValue(a, out until) && DateTime.Now < until)
					{
						c.Send(new Message(107));
						Log(a.nick + "'s network is still down: the link is closed (107)");
						return false;
					}
					if (a.conn != null && a.conn != c) a.conn.account = null;
					a.conn = c;
					c.account = a;
					c.seen.Clear();
					Log(a.name + " is back");
					Back(a);
				}
			return true;
		}

		// A player away from a game is back: 16 to the opponent.
		void Back(Account a)
		{
			Table t;
			if (away.Remove(a) && tables.TryGetValue(a, out t)) Opponent(t, a, Text(16, "True"));
		}

		void Reconnect(Conn c, Message m)
		{
			string nick = myIO.readString(m);
			if (Relink(c, myIO.readInt(m), nick)) Resume(c);
		}

		// The seat of a player whose link dropped during a game waits.
		void Away(Account a, Table t)
		{
			resuming.Remove(a);
			away[a] = DateTime.Now;
			Log("table " + t.id + ": " + a.nick + "'s link dropped, the seat waits " + reconnectWait + " s");
			Opponent(t, a, Text(15, "True"));
			if (t.shotPending && t.facts[1 - t.Seat(a)] != null) Judge(t);
		}

		// Whether a game at a table waits for this player; its 55 and 17 go out once no shot is on
		// its way.
		bool TableResume(Account a)
		{
			Table t;
			if (a == null || !tables.TryGetValue(a, out t) || !t.playing) return false;
			Back(a);
			resuming.Add(a);
			Rejoin();
			return true;
		}

		// Every 0.1 s: the 55 and 17 of the players coming back, the seats that waited too long.
		void Rejoin()
		{
			foreach (Account a in new List<Account>(resuming))
			{
				Table t;
				bool open = tables.TryGetValue(a, out t) && t.playing;
				if (open && t.shotPending && a.conn != null) continue;
				resuming.Remove(a);
				if (a.conn == null) continue;
				Message r = new Message(55);
				myIO.writeByte(open ? 1 : 0, r);
				Tour tr = null;
				if (open && t.venue == -1) tours.TryGetValue(a, out tr);
				if (open) WriteTour(tr, tr == null ? 0 : Array.FindIndex(tr.match, x => x.table == t), r);
				a.conn.Send(r);
				if (open) a.conn.Send(State(t, t.Seat(a)));
				Log("table " + (open ? t.id + ": " + a.nick + " resumes the game" : "of " + a.nick + " has ended"));
			}
			foreach (KeyValuePair<Account, DateTime> p in new List<KeyValuePair<Account, DateTime>>(away))
			{
				Table t;
				if (!tables.TryGetValue(p.Key, out t) || !t.playing) away.Remove(p.Key);
				else if ((DateTime.Now - p.Value).TotalSeconds >= reconnectWait)
				{
					away.Remove(p.Key);
					Both(t, Text(98, p.Key.nick));
					End(t, 1 - t.Seat(p.Key), true);
					Unseat(p.Key);
				}
			}
		}

		// 17 for seat s. Numbers go as text but the stick ids, clocks, balls and rack. The pocket called
		// this turn and the match clocks at the turn's start (the client takes this turn's time off).
		Message State(Table t, int s)
		{
			Account me = t.seat[s], other = t.seat[1 - s];
			Facts f = t.last;
			Message m = new Message(17);
			int hand = t.shooter == s ? t.inHand : 0, handOther = t.shooter == s ? 0 : t.inHand;
			int clock = (int)(Math.Clamp((t.deadline - DateTime.Now).TotalSeconds - (turnSeconds - 30), 0.2, 30) * 5);
			Put(m, f == null ? 2 : -100, other.nick, me.nick, other.Level(), me.Level(), t.stake, t.shooter == s, true, s == 0 ? 2 : 1, clock);
			if (f == null) Put(m, false, handOther == 5, handOther, hand == 5, hand);
			else
			{
				foreach (double p in f.pos) myIO.writeDouble(p, m);
				foreach (int i in f.ingame) myIO.writeInt(i, m);
				for (int b = 1; b < 16; b++)
					if (b != 8) Put(m, f.ingame[b] == 1);
				int[] bih = new int[6];
				for (int i = 0; i < 6; i++) bih[i] = i < f.nih ? f.bih[i] : -1;
				Put(m, handOther == 5, handOther, hand == 5, hand, Math.Min(f.nih, 6), bih[0], bih[1], bih[2], bih[3], bih[4], bih[5],
					t.small == 1, t.small == 0, t.endgame[0], t.endgame[1], t.small >= 0, f.ballfirsttouch, f.newballinhole, f.ball0inhole,
					f.ball8inhole, f.numberballinwall, f.smallballinwall, f.bigballinwall, false, false, false);
			}
			Put(m, t.venue, t.id, t.stake, true);
			foreach (Account p in t.seat)
			{
				Put(m, p.userid, p.nick, p.name, p.xp, p.logintype);
				myIO.writeInt(p.CueInUse(), m);
			}
			Put(m, 1);
			if (f == null)
			{
				Message rack = new Message(5, t.start.getBuffer().getData(), -1);
				myIO.readInt(rack);
				myIO.readString(rack);
				myIO.readString(rack);
				for (int i = 0; i < 15; i++) myIO.writeInt(myIO.readInt(rack), m);
				for (int i = 0; i < 30; i++) myIO.writeDouble(myIO.readDouble(rack), m);
			}
			else Put(m, t.pocket, t.pocket >= 0);
			Put(m, t.turn, t.hits);
			myIO.writeInt(t.clock[0], m);
			myIO.writeInt(t.clock[1], m);
			myIO.writeString(t.seat[0].nick + ":" + t.wins[0] + ":" + t.wins[1], m);
			return m;
		}

		// Fields as text ("True"/"False" for bools).
		static void Put(Message m, params object[] fields)
		{
			foreach (object f in fields) myIO.writeString("" + f, m);
		}
	}
}
