// Stands in for the game server's tables: finding an opponent at a venue, the game (the rack, the
// relays, the verdicts by the game's own rule class, the turn clock), its end and settlement, play
// again, tat-tay (best of three) with its chat, the lobby's counts and the players' info.
//
// Requests that src sends but whose layout no file of src fixes (chosen here; the client sends
// them as reliable UDP, as the game's own table messages):
//   52 find     i32 userid, i32 venue (SelectSimpleTour's simpleplayId; 8 is tat-tay)
//   56 cancel   i32 userid
//   7  shot     i32 userid; hit x, hit y, power, cue ball x, cue ball y (x 1e4, metres), aim (x 1e3,
//               radians) and the called pocket (-1 none) as i16; i32 hit number, i32 turn
//   21 call     i32 userid, i32 turn, i32 pocket
//   53 again    i32 userid, i32 table id (as 54)
// The game's own: 4 drag, 8 the shot's facts, 22 (nothing to answer), 54 leave, 80
// info, 100 chat. Replies and pushes (52 types 0 waiting, 1 seated, 2 refused, 5 play again; 5, 7,
// 8, 9, 21, 51, 53, 54, 56, 80, 98, 100, 116, 126) are written as Messenger reads them.
using System;
using System.Collections.Generic;
using UnityPluginForWindowsPhone;

namespace Server
{
	// One table: two seats (seat 0, who waited, is listed first: the client's host 1), the game's
	// state and its clock.
	public class Table
	{
		// inHand: the shooter's ball in hand (1 behind the line, 5 anywhere, 0 none).
		public int id, venue, shooter, breaker, turn, seq, hits, missed, games, startsLeft, inHand;
		public long stake;
		public readonly Account[] seat = new Account[2];
		public readonly int[] wins = new int[2], balls = new int[2];
		// Each seat's match clock (seconds left at the start of the turn; run only at a tournament's
		// table) and the pocket called this turn (-1 none).
		public readonly int[] clock = { 180, 180 };
		public int pocket = -1;
		public readonly bool[] endgame = new bool[2], again = new bool[2];
		// The seat that has the solids, -1 while the table is open.
		public int small = -1;
		public bool playing, shotPending;
		public OfflineBrimeZaEightBallGameRule rule = new OfflineBrimeZaEightBallGameRule(0);
		public readonly Facts[] facts = new Facts[2];
		// The last judged shot's facts (null before the first), for a player who comes back.
		public Facts last;
		public DateTime deadline, factsAt, startAt;
		public Message start;

		public int Seat(Account a) { return seat[0] == a ? 0 : 1; }
	}

	// A shot's facts as EightBallClientGamePlay.synAfterShotData sends them in 8.
	public class Facts
	{
		public int hitnum, turn, ballfirsttouch, nih, numberballinwall;
		public bool newballinhole, ball0inhole, ball8inhole, smallballinwall, bigballinwall;
		public int[] bih;
		// After the shot: the balls' x then y (metres) and in_game.
		public double[] pos;
		public int[] ingame;
	}

	public partial class GameServer
	{
		// Each venue's stake (the gold it asks for, lost or won), as the invite panel shows it
		// (PublicControl.moneytour; 8, tat-tay, as SelectSimpleTour.checkmoney), and its level.
		public static readonly long[] Stakes = { 500, 2500, 10000, 50000, 250000, 500000, 1000000, 2000000, 10000 };
		static readonly int[] Levels = { 1, 4, 4, 8, 12, 16, 18, 20, 1 };
		const int TATTAY = 8;
		// GameOverTatTay's sixteen chat buttons, in their order.
		static readonly string[] Phrases = { "Perfect!", "Nice shot!", "Well played!", "Good luck!", "Thanks a lot!", "So lucky!",
			"Out of luck!", "You're a pro!", "So unlucky!", "Missed!", "So close!", "Come on!", "Keep trying!", "Hehe", "Play on!", "See you next time!" };
		// A turn's clock (the client's own runs out after 31 s and waits 16 s more for 9).
		public float turnSeconds = 33;
		public Random random = new Random();
		readonly List<Account> waiting = new List<Account>();
		readonly Dictionary<Account, int> venueOf = new Dictionary<Account, int>();
		public readonly Dictionary<Account, Table> tables = new Dictionary<Account, Table>();
		int nextTableId = 1;

		void RegisterTable()
		{
			On(52, Find);
			On(56, Cancel);
			On(4, Drag);
			On(7, Shot);
			On(8, AfterShot);
			On(21, CallPocket);
			On(22, (c, m) => { });
			On(53, Again);
			On(54, Leave);
			On(80, Info);
			On(100, Chat);
			ticks.Add(Clock);
			leaves.Add(Gone);
			// money NICK GOLD: sets a player's gold (seen at the next login).
			Console("money NICK GOLD", w => accounts[w[1]].money = long.Parse(w[2]));
		}

		// 52: refused (52 type 2) without the venue's gold or level; paired with the player who
		// invited this one, else with whoever waits there; else waiting (52 type 0), and the idle
		// players are invited.
		void Find(Conn c, Message m)
		{
			Account a = c.account;
			myIO.readInt(m);
			int venue = myIO.readInt(m);
			if (a == null || venue < 0 || venue >= Stakes.Length) return;
			Unseat(a);
			waiting.Remove(a);
			string refused = a.money < Stakes[venue] ? "You are not enough gold to play!" : a.Level() < Levels[venue] ? "You are not enough level to play!" : null;
			if (refused != null)
			{
				c.Send(FindReply(2, refused));
				return;
			}
			Account other;
			if (!invitedBy.TryGetValue(a, out other) || !waiting.Contains(other) || venueOf[other] != venue)
				other = waiting.Find(w => venueOf[w] == venue);
			invitedBy.Remove(a);
			// Nobody waits: this player waits, and after virtualAfter seconds alone a virtual player
			// is seated (Virtual.cs).
			if (other == null)
			{
				waiting.Add(a);
				venueOf[a] = venue;
				c.Send(FindReply(0, "Waiting for an opponent..."));
				Log(a.nick + " waits at venue " + venue);
				Invite(a, venue);
				return;
			}
			waiting.Remove(other);
			Seat(other, a, venue);
		}

		static Message FindReply(int type, string notice)
		{
			Message m = new Message(52);
			myIO.writeByte(type, m);
			myIO.writeString(notice, m);
			return m;
		}

		// 56: 56 u8 1 if the search stopped, 0 if none was running (a match came first).
		void Cancel(Conn c, Message m)
		{
			Message r = new Message(56);
			myIO.writeByte(c.account != null && waiting.Remove(c.account) ? 1 : 0, r);
			c.Send(r);
		}

		// 52 type 1 to both: venue, table, stake, simple, not virtual, then each seat's userid,
		// nick, name, xp, login type and cue in use; then the first game.
		void Seat(Account first, Account second, int venue)
		{
			Table t = new Table { id = nextTableId++, venue = venue, stake = Stakes[venue] };
			t.seat[0] = first;
			t.seat[1] = second;
			tables[first] = tables[second] = t;
			Log("table " + t.id + " at venue " + venue + ": " + first.nick + " and " + second.nick);
			Message m = new Message(52);
			myIO.writeByte(1, m);
			myIO.writeInt(venue, m);
			myIO.writeInt(t.id, m);
			myIO.writeLong(t.stake, m);
			myIO.writeBoolean(true, m);
			myIO.writeBoolean(false, m);
			foreach (Account a in t.seat) WriteSeat(a, m);
			Both(t, m);
			StartGame(t, 2);
		}

		// 5: the game's number, "", whether seat 0 breaks, newpos[1..15] (the ball on each slot of
		// the rack: apex first, row by row; the 8 in the middle of the third row, one ball of each
		// group in the back corners), newarc[1..30] (each slot's x, y offset, within 1e-4 m), the
		// stake, the score "nick:a:b" and thangluon. slack: seconds before the players are at the
		// table, added to the first turn's clock.
		void StartGame(Table t, float slack)
		{
			t.games++;
			t.rule = new OfflineBrimeZaEightBallGameRule(0);
			t.small = -1;
			t.endgame[0] = t.endgame[1] = t.again[0] = t.again[1] = false;
			t.turn = t.seq = t.hits = t.missed = 0;
			t.shooter = t.breaker;
			t.playing = true;
			t.shotPending = false;
			t.facts[0] = t.facts[1] = null;
			t.last = null;
			t.inHand = 1;
			t.pocket = -1;
			List<int> rack = new List<int>();
			for (int b = 1; b <= 15; b++)
				if (b != 8) rack.Insert(random.Next(rack.Count + 1), b);
			rack.Insert(4, 8);
			if (rack[10] < 8 == rack[14] < 8)
			{
				int j = rack.FindIndex(b => b != 8 && b < 8 != rack[10] < 8);
				int corner = rack[14];
				rack[14] = rack[j];
				rack[j] = corner;
			}
			Message m = new Message(5);
			myIO.writeInt(t.games, m);
			myIO.writeString("", m);
			myIO.writeString(t.breaker == 0 ? "True" : "False", m);
			foreach (int b in rack) myIO.writeInt(b, m);
			for (int i = 0; i < 30; i++) myIO.writeDouble((random.NextDouble() * 2 - 1) * 0.0001, m);
			myIO.writeLong(t.stake, m);
			myIO.writeString(t.seat[0].nick + ":" + t.wins[0] + ":" + t.wins[1], m);
			myIO.writeBoolean(false, m);
			t.start = m;
			Both(t, m);
			t.deadline = DateTime.Now.AddSeconds(slack + turnSeconds);
		}

		// To the players still at the table.
		void Both(Table t, Message m)
		{
			foreach (Account a in t.seat)
			{
				Table at;
				if (!Absent(a) && tables.TryGetValue(a, out at) && at == t) a.conn.Send(m);
			}
		}

		Table TableOf(Conn c)
		{
			Table t;
			return c.account != null && tables.TryGetValue(c.account, out t) ? t : null;
		}

		// 4: the cue ball dragged in hand; x, y go to the opponent.
		void Drag(Conn c, Message m)
		{
			Table t = TableOf(c);
			if (t == null) return;
			myIO.readInt(m);
			Message r = new Message(4);
			myIO.writeDouble(myIO.readDouble(m), r);
			myIO.writeDouble(myIO.readDouble(m), r);
			Account other = t.seat[1 - t.Seat(c.account)];
			if (other.conn != null) other.conn.SendUdp(r, false);
		}

		// 7: the shooter's shot of this turn goes back to both (the same fields but the userid,
		// with the table's hit count), who play it; the turn's clock stops.
		void Shot(Conn c, Message m)
		{
			Table t = TableOf(c);
			if (t == null || !t.playing || t.shotPending || t.Seat(c.account) != t.shooter) return;
			myIO.readInt(m);
			short[] v = new short[7];
			for (int i = 0; i < 7; i++) v[i] = myIO.readShort(m);
			myIO.readInt(m);
			if (myIO.readInt(m) != t.turn) return;
			t.hits++;
			t.clock[t.shooter] = Left(t);
			t.shotPending = true;
			t.missed = 0;
			Message r = new Message(7);
			foreach (short x in v) myIO.writeShort(x, r);
			myIO.writeInt(t.hits, r);
			myIO.writeInt(t.turn, r);
			Both(t, r);
			Log("table " + t.id + ": " + c.account.nick + " shoots from (" + v[3] / 1e4 + ", " + v[4] / 1e4 + "), aim " + v[5] / 1e3 + ", power " + v[2] / 1e4 + ", spin (" + v[0] / 1e4 + ", " + v[1] / 1e4 + ")");
		}

		// 8: each player's facts of the shot just played (hit and turn numbers of this shot). The
		// verdict goes out when both are in (both played the shot), or one while the other player
		// is away, or 20 s after the shooter's.
		void AfterShot(Conn c, Message m)
		{
			Table t = TableOf(c);
			if (t == null || !t.shotPending) return;
			myIO.readInt(m);
			Facts f = new Facts { hitnum = myIO.readInt(m), turn = myIO.readInt(m) };
			myIO.readBoolean(m);
			myIO.readInt(m);
			f.ballfirsttouch = myIO.readInt(m);
			f.newballinhole = myIO.readBoolean(m);
			f.ball0inhole = myIO.readBoolean(m);
			f.nih = myIO.readInt(m);
			f.ball8inhole = myIO.readBoolean(m);
			f.numberballinwall = myIO.readInt(m);
			f.smallballinwall = myIO.readBoolean(m);
			f.bigballinwall = myIO.readBoolean(m);
			f.bih = new int[f.nih];
			for (int i = 0; i < 4; i++) myIO.readByte(m);
			for (int i = 0; i < f.nih; i++) f.bih[i] = myIO.readInt(m);
			f.pos = new double[32];
			for (int i = 0; i < 32; i++) f.pos[i] = myIO.readDouble(m);
			f.ingame = new int[16];
			for (int i = 0; i < 16; i++) f.ingame[i] = myIO.readInt(m);
			if (f.hitnum != t.hits || f.turn != t.turn) return;
			int s = t.Seat(c.account);
			t.facts[s] = f;
			if (s == t.shooter) t.factsAt = DateTime.Now;
			if (t.facts[1 - s] != null || Absent(t.seat[1 - s])) Judge(t);
		}

		// 8 to both: ac (for seat 0), ac2 (seat 1), the shot type after, the seats on the 8, the
		// decision, the shot type before, the two match clocks, the verdict's number and the new turn.
		void Judge(Table t)
		{
			Facts f = t.facts[t.shooter] ?? t.facts[1 - t.shooter];
			int[] v = Verdict(t, f);
			t.last = f;
			t.inHand = v[0] == 7 || v[0] >= 20 ? 5 : 0;
			foreach (int b in f.bih) if (b > 0) t.balls[t.shooter]++;
			t.shotPending = false;
			t.pocket = -1;
			t.facts[0] = t.facts[1] = null;
			t.seq++;
			t.turn++;
			Message m = new Message(8);
			myIO.writeShort(v[0], m);
			myIO.writeShort(v[1], m);
			myIO.writeShort(v[2], m);
			myIO.writeBoolean(t.endgame[0], m);
			myIO.writeBoolean(t.endgame[1], m);
			myIO.writeShort(v[3], m);
			myIO.writeShort(v[4], m);
			myIO.writeByte(t.clock[0], m);
			myIO.writeByte(t.clock[1], m);
			myIO.writeInt(t.seq, m);
			myIO.writeInt(t.turn, m);
			Both(t, m);
			Log("table " + t.id + ": " + t.seat[t.shooter].nick + "'s shot hit " + f.ballfirsttouch + " first, potted [" + string.Join(" ", f.bih) + "]; decision " + v[3] + ", codes " + v[0] + "/" + v[1] + ", turn " + t.turn);
			if (v[0] == 0 || v[0] == 4)
				End(t, v[0] == 4 ? 0 : 1, false);
			else
			{
				if (v[0] != 1 && v[0] != 11 && v[0] != 12) t.shooter = 1 - t.shooter;
				t.deadline = DateTime.Now.AddSeconds(turnSeconds);
			}
		}

		// The verdict on the shooter's facts as OfflineBrimeZaEightBallClientGamePlay reaches its
		// own: the rule's decision and action; the seats whose group is cleared go on the 8; the
		// first legal pot of one group on the open table gives the groups (11: seat 0 has the
		// solids, 12: the stripes); the break opens the table; a fallen cue ball is 20, another
		// ball in hand 21; 0 and 4 (the shooter loses or wins) are given for each seat. Returns ac,
		// ac2, the shot type after, the decision and the shot type before.
		public static int[] Verdict(Table t, Facts f)
		{
			OfflineBrimeZaEightBallGameRule rule = t.rule;
			int s = t.shooter, old = rule.getshottype();
			rule.setAllParas(f.ballfirsttouch, f.newballinhole, f.ball0inhole, f.nih, f.ball8inhole, f.bih, f.numberballinwall, f.smallballinwall, f.bigballinwall);
			int decision = rule.getDecision(t.endgame[s], t.small == s);
			int action = rule.getActionAfterDecision(decision, t.endgame[s]);
			bool solids = false, stripes = false;
			foreach (int b in f.bih)
			{
				solids |= b > 0 && b < 8;
				stripes |= b > 8;
			}
			if (old == 2)
				for (int h = 0; h < 2; h++)
					t.endgame[h] |= Array.IndexOf(t.small == h ? rule.getsmallballcol() : rule.getbigballcol(), true) < 0;
			else if (old == 1 && action == 1 && solids != stripes)
			{
				rule.changeShotType();
				t.small = f.bih[0] < 8 ? s : 1 - s;
				action = t.small == 0 ? 11 : 12;
			}
			else if (old == 0)
				rule.changeShotType();
			if (action == 2) action = rule.getBall0InHole() ? 20 : 21;
			int ac = action == 0 || action == 4 ? (s == 0 ? action : 4 - action) : action;
			return new int[] { ac, action == 0 || action == 4 ? 4 - ac : ac, rule.getshottype(), decision, old };
		}

		// The end of a game: both records and xp (51); the stake goes from the loser to the winner
		// (at tat-tay once the series is won, by two games or a concession; GameOverTatTay counts
		// only the winner's gold, so the loser's comes as 116). A tat-tay series goes on with the
		// next game, whose 5 is sent again a few times until the players are back at the table. The
		// loser breaks the next game.
		void End(Table t, int w, bool conceded)
		{
			Account win = t.seat[w], lose = t.seat[1 - w];
			t.playing = false;
			t.wins[w]++;
			Log("table " + t.id + ": " + win.nick + " wins (" + t.seat[0].nick + " " + t.wins[0] + ":" + t.wins[1] + ")" + (conceded ? ", " + lose.nick + " left" : ""));
			t.breaker = 1 - w;
			win.win++;
			win.winconsec++;
			lose.winconsec = 0;
			if (conceded) lose.giveup++;
			win.xp += 100;
			lose.xp += 20;
			for (int i = 0; i < 2; i++)
			{
				t.seat[i].total++;
				t.seat[i].totalball += t.balls[i];
				t.balls[i] = 0;
			}
			if (t.venue != TATTAY || t.wins[w] == 2 || conceded)
			{
				win.money += t.stake;
				lose.money = Math.Max(0, lose.money - t.stake);
				win.moneyearn += t.stake;
				win.bestmoney = Math.Max(win.bestmoney, t.stake);
				win.moneymax = Math.Max(win.moneymax, win.money);
				if (t.venue == TATTAY && lose.conn != null)
				{
					Message m = new Message(116);
					myIO.writeLong(lose.money, m);
					myIO.writeLong(lose.jewel, m);
					myIO.writeInt(lose.numspin, m);
					myIO.writeString(lose.shopstick, m);
					lose.conn.Send(m);
				}
			}
			else
			{
				t.startAt = DateTime.Now.AddSeconds(4.5);
				t.startsLeft = 4;
			}
			foreach (Account a in t.seat)
				if (a.conn != null) a.conn.Send(a.Record());
		}

		// Every 0.1 s: a tat-tay game's start (and its repeats), a verdict that waited too long for
		// the opponent's facts, a turn's clock.
		void Clock()
		{
			DateTime now = DateTime.Now;
			foreach (Table t in new HashSet<Table>(tables.Values))
			{
				if (t.startsLeft > 0 && now >= t.startAt)
				{
					if (t.startsLeft-- == 4) StartGame(t, 7);
					else Both(t, t.start);
					t.startAt = now.AddSeconds(1);
				}
				else if (t.shotPending && t.facts[t.shooter] != null && (now - t.factsAt).TotalSeconds > 20)
					Judge(t);
				else if (t.playing && !t.shotPending && Left(t) <= 0)
					OutOfTime(t);
				else if (t.playing && !t.shotPending && now >= t.deadline)
					TimeOut(t);
			}
		}

		// The turn's clock ran out: 9 to both (7: the other player shoots with the ball in hand;
		// the two clocks; the new turn), or after six turns in a row without a shot 126 to both, and
		// the table closes.
		void TimeOut(Table t)
		{
			t.clock[t.shooter] = Left(t);
			t.pocket = -1;
			t.turn++;
			Log("table " + t.id + ": " + t.seat[t.shooter].nick + "'s time ran out, turn " + t.turn);
			if (++t.missed >= 6)
			{
				Message e = new Message(126);
				myIO.writeByte(0, e);
				Both(t, e);
				foreach (Account a in t.seat) tables.Remove(a);
				return;
			}
			t.shooter = 1 - t.shooter;
			t.inHand = 5;
			Message m = new Message(9);
			myIO.writeByte(7, m);
			myIO.writeByte(t.clock[0], m);
			myIO.writeByte(t.clock[1], m);
			myIO.writeInt(t.turn, m);
			Both(t, m);
			t.deadline = DateTime.Now.AddSeconds(turnSeconds);
		}

		// The shooter's match clock now: at a tournament's table (venue -1) the seconds left less
		// this turn's so far (the first turn's slack not counted); elsewhere 180.
		int Left(Table t)
		{
			return t.venue >= 0 ? 180 : t.clock[t.shooter] - (int)Math.Max(0, (DateTime.Now - t.deadline).TotalSeconds + turnSeconds);
		}

		// The shooter's match clock ran out: 98 with the shooter's nick (the opponent's screen reads
		// it as won on total time) and the opponent wins.
		void OutOfTime(Table t)
		{
			t.clock[t.shooter] = 0;
			Log("table " + t.id + ": " + t.seat[t.shooter].nick + "'s match clock ran out");
			Both(t, Text(98, t.seat[t.shooter].nick));
			End(t, 1 - t.shooter, false);
		}

		// 21: the pocket the shooter called (kept for a resume) goes to the opponent (turn, pocket).
		void CallPocket(Conn c, Message m)
		{
			Table t = TableOf(c);
			if (t == null) return;
			myIO.readInt(m);
			int turn = myIO.readInt(m), pocket = myIO.readInt(m);
			if (turn == t.turn && t.Seat(c.account) == t.shooter) t.pocket = pocket;
			Message r = new Message(21);
			myIO.writeInt(turn, r);
			myIO.writeInt(pocket, r);
			Account other = t.seat[1 - t.Seat(c.account)];
			if (other.conn != null) other.conn.Send(r);
		}

		// 53: play again. 53 u8 1 (nick, Replay) to both; when both asked, 52 type 5 and the next
		// game. A player short of the stake, or whose opponent has left, gets 53 u8 0 (nick, notice).
		// After a game against a virtual opponent there is no table (Virtual.cs).
		void Again(Conn c, Message m)
		{
			Table t = TableOf(c);
			if (t == null) VirtualAgain(c);
			if (t == null || t.playing || t.venue == TATTAY) return;
			int s = t.Seat(c.account);
			Account other = t.seat[1 - s];
			if (!tables.ContainsKey(other))
			{
				c.Send(NoReplay(other.nick, "Sorry, I can't play."));
				return;
			}
			if (c.account.money < t.stake)
			{
				c.Send(NoReplay(c.account.nick, "You are not enough gold to play!"));
				return;
			}
			t.again[s] = true;
			Both(t, Replay(c.account.nick));
			if (t.again[1 - s])
			{
				Message go = new Message(52);
				myIO.writeByte(5, go);
				Both(t, go);
				StartGame(t, 2);
			}
		}

		// One player of 52 type 1 (and of 87/5): userid, nick, name, xp, login, cue.
		static void WriteSeat(Account p, Message m)
		{
			myIO.writeInt(p.userid, m);
			myIO.writeString(p.nick, m);
			myIO.writeString(p.name, m);
			myIO.writeLong(p.xp, m);
			myIO.writeInt(p.logintype, m);
			myIO.writeInt(p.CueInUse(), m);
		}

		static Message Replay(string nick)
		{
			Message m = new Message(53);
			myIO.writeByte(1, m);
			myIO.writeString(nick, m);
			return m;
		}

		static Message NoReplay(string nick, string notice)
		{
			Message m = new Message(53);
			myIO.writeByte(0, m);
			myIO.writeString(nick, m);
			myIO.writeString(notice, m);
			return m;
		}

		// 54: leaves the table; 54 (nick) to the one who leaves.
		void Leave(Conn c, Message m)
		{
			if (c.account == null) return;
			Message r = new Message(54);
			myIO.writeString(c.account.nick, r);
			c.Send(r);
			Unseat(c.account);
		}

		// Off the table (and a finished virtual game's); an opponent who has already asked to play
		// again (at GameOver) hears that this one will not; one who asks later hears it as the
		// answer (Again).
		void Unseat(Account a)
		{
			finished.Remove(a);
			Table t;
			if (!tables.TryGetValue(a, out t)) return;
			tables.Remove(a);
			t.startsLeft = 0;
			int s = t.Seat(a);
			Account other = t.seat[1 - s];
			if (!t.playing && t.venue != TATTAY && t.again[1 - s] && tables.ContainsKey(other) && other.conn != null) other.conn.Send(NoReplay(a.nick, "Sorry, I can't play."));
		}

		// A player who drops off: out of the search; at a game, the seat waits (Reconnect.cs).
		void Gone(Conn c)
		{
			Account a = c.account;
			if (a == null) return;
			waiting.Remove(a);
			invitedBy.Remove(a);
			Table t;
			if (tables.TryGetValue(a, out t) && t.playing) Away(a, t);
			else Unseat(a);
		}

		// 80: userid, the player asked about; 80: that player's record.
		void Info(Conn c, Message m)
		{
			myIO.readInt(m);
			int id = myIO.readInt(m);
			foreach (Account a in accounts.Values)
				if (a.userid == id)
				{
					Message r = new Message(80);
					myIO.writeInt(a.userid, r);
					myIO.writeLong(a.moneymax, r);
					myIO.writeLong(a.moneyearn, r);
					myIO.writeLong(a.bestmoney, r);
					myIO.writeLong(a.totalball, r);
					myIO.writeLong(a.achievement, r);
					myIO.writeInt(a.win, r);
					myIO.writeInt(a.total, r);
					myIO.writeInt(a.winconsec, r);
					myIO.writeInt(a.wintour, r);
					myIO.writeInt(a.totaltour, r);
					c.Send(r);
				}
		}

		// 100: userid, nick, phrase; 100 (nick, the phrase's text) to both players of the table.
		void Chat(Conn c, Message m)
		{
			Table t = TableOf(c);
			if (t == null) return;
			myIO.readInt(m);
			Message r = new Message(100);
			myIO.writeString(myIO.readString(m), r);
			myIO.writeString(Phrases[myIO.readInt(m)], r);
			Both(t, r);
		}
	}
}

// The game's shot types (src/EightBallMoveCueBall.cs), which the linked rule class reads.
public class EightBallShotType
{
	public static readonly int FIRST_SHOT = 0;
	public static readonly int SHOT_BALL_NOT_SPEC = 1;
	public static readonly int SHOT_BALL_HAS_SPEC = 2;
}
