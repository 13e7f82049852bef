// Stands in for the game server's virtual opponents. A player who waits alone at a venue (not
// tat-tay) for virtualAfter seconds, or whom the operator names ("virtual NICK"), is seated against
// a made-up player: 52 type 1 with isvirtual. The client plays that opponent itself
// (GamePlayBrimeZaComputerScene) and reports:
//   74 each turn  i32 userid, the groups (isselectball, the player's group is the solids, the
//                 opponent's), who is on the 8 (player, opponent), 7 + 7 bools: the solids and
//                 stripes on the table, whether the turn was the player's, i32 balls potted by the
//                 turn, i32 and i32 the match clocks; answered 74 u8 1
//   75 the end    i32 userid, u8 code: 1 or 4 the player won, 2 or 3 lost (1 and 2 after the
//                 player's own shot or clock), 0 conceded; answered 75 with the code (Messenger: 0
//                 conceded, 2 or 3 lost, else won), after 51 with the record (stake, xp and record
//                 settled as at a table) and, after a concession, 116 with the gold
// The game stays open while the player is away: each login until its 75 resumes it (55 r=2 with
// the table and both players, as Messenger reads it; the client keeps the balls in its own save).
// Play again after it (53 from GameOver) is answered 53 u8 1 with the player's nick, as at a table,
// and 121 with the opponent's nick; virtualAfter seconds later, as at the venue, the next game
// against the same opponent at the same stake.
using System;
using System.Collections.Generic;
using UnityPluginForWindowsPhone;

namespace Server
{
	// A game against a virtual opponent: the player, the made-up one, the table and the last turn's
	// report.
	public class VirtualGame
	{
		public Account player, bot;
		public int id, venue;
		public long stake;
		public bool groups, solids;
		// When the player asked to play again after this game.
		public DateTime again;
		public readonly bool[] left = new bool[14];
	}

	public partial class GameServer
	{
		// Seconds a player waits alone at a venue before a virtual opponent is seated.
		public float virtualAfter = 8;
		public readonly Dictionary<Account, VirtualGame> virtuals = new Dictionary<Account, VirtualGame>();
		// The player's last finished game against a virtual opponent, until played again or left.
		readonly Dictionary<Account, VirtualGame> finished = new Dictionary<Account, VirtualGame>();
		readonly Dictionary<Account, DateTime> alone = new Dictionary<Account, DateTime>();
		static readonly string[] BotNames = { "Minh Tran", "Lan Pham", "Tuan Le", "Hoa Nguyen", "Duc Vo", "Mai Do" };

		void RegisterVirtual()
		{
			On(74, VirtualTurn);
			On(75, VirtualEnd);
			ticks.Add(SeatVirtuals);
			// virtual NICK: seats a virtual opponent for that waiting player now.
			Console("virtual NICK", w => { Account a = accounts[w[1]]; if (waiting.Contains(a)) SeatVirtual(a); });
		}

		void SeatVirtuals()
		{
			foreach (Account a in new List<Account>(alone.Keys))
				if (!waiting.Contains(a)) alone.Remove(a);
			foreach (Account a in waiting.ToArray())
			{
				if (venueOf[a] == TATTAY) continue;
				if (!alone.ContainsKey(a)) alone[a] = DateTime.Now;
				else if ((DateTime.Now - alone[a]).TotalSeconds >= virtualAfter) SeatVirtual(a);
			}
			foreach (VirtualGame g in new List<VirtualGame>(finished.Values))
				if (g.again != default(DateTime) && (DateTime.Now - g.again).TotalSeconds >= virtualAfter)
				{
					finished.Remove(g.player);
					SeatVirtual(new VirtualGame { player = g.player, bot = g.bot, id = nextTableId++, venue = g.venue, stake = g.stake });
				}
		}

		// A made-up opponent (a level near the player's, a cue of the shop's) at the player's venue.
		void SeatVirtual(Account a)
		{
			waiting.Remove(a);
			alone.Remove(a);
			string name = BotNames[random.Next(BotNames.Length)];
			Account bot = new Account { userid = 900000 + nextTableId, nick = name.Replace(" ", "").ToLower() + random.Next(10, 99), name = name, logintype = 1,
				xp = Math.Max(0, a.xp + random.Next(-300, 300)), shopstick = random.Next(1, 7) + "&1" };
			SeatVirtual(new VirtualGame { player = a, bot = bot, id = nextTableId++, venue = venueOf[a], stake = Stakes[venueOf[a]] });
		}

		// 52 type 1 with isvirtual: the venue, the table, the stake, then the player and the made-up one.
		void SeatVirtual(VirtualGame g)
		{
			Account a = g.player, bot = g.bot;
			virtuals[a] = g;
			Message m = new Message(52);
			myIO.writeByte(1, m);
			myIO.writeInt(g.venue, m);
			myIO.writeInt(g.id, m);
			myIO.writeLong(g.stake, m);
			myIO.writeBoolean(true, m);
			myIO.writeBoolean(true, m);
			foreach (Account p in new[] { a, bot }) WriteSeat(p, m);
			a.conn.Send(m);
			Log("table " + g.id + " at venue " + g.venue + ": " + a.nick + " and the virtual " + bot.nick);
		}

		// 55 r=2 for a player with an open game against a virtual opponent (null if none): no
		// tournament, then the venue, table, stake, simple, and each player's userid, nick, name, xp
		// and login as text and cue as i32.
		public Message VirtualResume(Account a)
		{
			VirtualGame g;
			if (a == null || !virtuals.TryGetValue(a, out g)) return null;
			Message m = new Message(55);
			myIO.writeByte(2, m);
			myIO.writeByte(0, m);
			foreach (object f in new object[] { g.venue, g.id, g.stake, "True" }) myIO.writeString("" + f, m);
			foreach (Account p in new[] { a, g.bot })
			{
				foreach (object f in new object[] { p.userid, p.nick, p.name, p.xp, p.logintype }) myIO.writeString("" + f, m);
				myIO.writeInt(p.CueInUse(), m);
			}
			Log("table " + g.id + ": " + a.nick + " resumes the game against " + g.bot.nick);
			return m;
		}

		// 74: the turn's report, kept; answered 74 u8 1.
		void VirtualTurn(Conn c, Message m)
		{
			if (c.account == null) return;
			VirtualGame g;
			if (virtuals.TryGetValue(c.account, out g))
			{
				myIO.readInt(m);
				g.groups = myIO.readBoolean(m);
				g.solids = myIO.readBoolean(m);
				for (int i = 0; i < 3; i++) myIO.readBoolean(m);
				for (int i = 0; i < 14; i++) g.left[i] = myIO.readBoolean(m);
				bool mine = myIO.readBoolean(m);
				Log("table " + g.id + ": after " + (mine ? c.account.nick : g.bot.nick) + "'s turn " + Array.FindAll(g.left, b => b).Length + " balls but the 8 are on the table");
			}
			Message r = new Message(74);
			myIO.writeByte(1, r);
			c.Send(r);
		}

		// 75: the end of the game; settled, then answered with the code (a tournament hero's game by Tour.cs).
		void VirtualEnd(Conn c, Message m)
		{
			VirtualGame g;
			if (c.account == null || TourHeroEnd(c, m) || !virtuals.TryGetValue(c.account, out g)) return;
			myIO.readInt(m);
			byte code = myIO.readByte(m);
			virtuals.Remove(c.account);
			finished[c.account] = g;
			bool won = Settle(g, code);
			c.Send(c.account.Record());
			// After a concession no result screen counts the stake: the gold comes as 116.
			if (code == 0)
			{
				Message u = new Message(116);
				myIO.writeLong(c.account.money, u);
				myIO.writeLong(c.account.jewel, u);
				myIO.writeInt(c.account.numspin, u);
				myIO.writeString(c.account.shopstick, u);
				c.Send(u);
			}
			Message r = new Message(75);
			myIO.writeByte(code, r);
			c.Send(r);
			Log("table " + g.id + ": " + c.account.nick + (won ? " wins" : code == 0 ? " concedes" : " loses") + " against " + g.bot.nick + " (code " + code + ")");
		}

		// 53 after a finished game against a virtual opponent: 121 (the opponent's nick), and the next
		// game is due (SeatVirtuals); a player short of the stake gets 53 u8 0.
		void VirtualAgain(Conn c)
		{
			VirtualGame g;
			if (c.account == null || !finished.TryGetValue(c.account, out g)) return;
			if (c.account.money < g.stake)
			{
				c.Send(NoReplay(c.account.nick, "You are not enough gold to play!"));
				return;
			}
			g.again = DateTime.Now;
			c.Send(Replay(c.account.nick));
			c.Send(Text(121, g.bot.nick));
			Log("table " + g.id + ": " + c.account.nick + " plays " + g.bot.nick + " again");
		}

		// The player's record after the end code (1 or 4 won, 2 or 3 lost, 0 conceded): the stake
		// won or lost, xp, the games, the balls of the player's group off the table. Returns whether
		// the player won.
		public static bool Settle(VirtualGame g, byte code)
		{
			Account a = g.player;
			bool won = code == 1 || code == 4;
			a.total++;
			if (g.groups)
				for (int i = g.solids ? 0 : 7, n = 0; n < 7; i++, n++)
					if (!g.left[i]) a.totalball++;
			if (won)
			{
				a.win++;
				a.winconsec++;
				a.xp += 100;
				a.money += g.stake;
				a.moneyearn += g.stake;
				a.bestmoney = Math.Max(a.bestmoney, g.stake);
				a.moneymax = Math.Max(a.moneymax, a.money);
			}
			else
			{
				a.winconsec = 0;
				a.xp += 20;
				a.money = Math.Max(0, a.money - g.stake);
				if (code == 0) a.giveup++;
			}
			return won;
		}
	}
}
