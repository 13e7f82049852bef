// The shop on the server stand-in: gift codes (117; a code is added with the console's
// "code CODE:gold:N" or "code CODE:jewel:N", or the start option --code CODE:gold:N), the gift box's
// cheat codes (127, logged, no reply is read), in-app purchase receipts (119 -> 118, credited from
// this server's own price list; it runs no sales, so the sale percent is not added), the lobby's
// cue shop (70) and the cue shop at the computer's table (82 -> 81), priced from the game's cue
// list (Resources/data_stick.json); the shop's reconnect (58) is Reconnect.cs's. Its console adds
// "down N", the network down for N seconds (every link cut, none taken), and "xp NICK N", which
// sets a player's experience (and so the level the cues ask for).
//
// 70 has no sender in src; its request, chosen with the lobby's shop (ShopStickControl), is
// u8 1 buy or 0 put in use, i32 stick id. Its reply is the one Messenger reads: i32 1 bought with
// gold (i32 id, i64 price, str shopstick, str notice), 3 bought with jewels (the same with the price
// in jewels), 2 put in use (i32 id, str shopstick), 0 refused (str notice). 81 is the same with the
// nick before the id. A cue bought is the one in use, as the table's shop takes it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityPluginForWindowsPhone;

namespace Server
{
	public partial class GameServer
	{
		class Pack { public byte style; public long amount; }
		class Cue { public int id; public string name; public long money, jewel; }

		// What a receipt (the store's purchasable id) buys: style 0 gold, 1 jewels.
		readonly Dictionary<string, Pack> prices = new Dictionary<string, Pack>
		{
			{ "gold.099", new Pack { style = 0, amount = 25000 } }, { "gold.299", new Pack { style = 0, amount = 80000 } },
			{ "gold.699", new Pack { style = 0, amount = 200000 } }, { "gold.999", new Pack { style = 0, amount = 300000 } },
			{ "jewel.099", new Pack { style = 1, amount = 20 } }, { "jewel.299", new Pack { style = 1, amount = 70 } },
			{ "jewel.699", new Pack { style = 1, amount = 160 } }, { "jewel.999", new Pack { style = 1, amount = 250 } },
		};
		readonly Dictionary<string, Pack> codes = new Dictionary<string, Pack>();
		readonly HashSet<string> usedCodes = new HashSet<string>();
		readonly List<Cue> cues = new List<Cue>();

		void RegisterShop()
		{
			On(117, GiftCode);
			On(127, (c, m) => Log(myIO.readString(m) + " typed the code " + myIO.readString(m)));
			On(119, Receipt);
			On(70, (c, m) => c.Send(Stick(70, c.account, myIO.readByte(m), myIO.readInt(m))));
			On(82, (c, m) => c.Send(Stick(81, c.account, myIO.readByte(m), myIO.readInt(m))));
			Console("code CODE:gold|jewel:N", w =>
			{
				string[] p = w[1].Split(':');
				codes[p[0]] = new Pack { style = (byte)(p[1] == "jewel" ? 1 : 0), amount = long.Parse(p[2]) };
				Log("the code " + p[0] + " gives " + p[2] + " " + p[1]);
			});
			Console("down SECONDS", w =>
			{
				Log("the network is down for " + w[1] + " s");
				tcp.Stop();
				foreach (Conn c in conns.ToArray()) c.Close(true);
				System.Threading.Tasks.Task.Delay(int.Parse(w[1]) * 1000).ContinueWith(_ => { if (!stopped) { tcp.Start(); Log("the network is back"); } });
			});
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", "data_stick.json");
			foreach (JsonElement s in JsonDocument.Parse(File.ReadAllText(file)).RootElement.GetProperty("stick").EnumerateArray())
				cues.Add(new Cue { id = s.GetProperty("id").GetInt32(), name = s.GetProperty("nameeng").GetString(), money = s.GetProperty("money").GetInt64(),
					jewel = s.GetProperty("jewel").GetInt64() });
		}

		static Message Refused(byte cmd, string notice)
		{
			Message r = new Message(cmd);
			myIO.writeByte(0, r);
			myIO.writeString(notice, r);
			return r;
		}

		// 117 and 118 when credited: u8 1, u8 style, i64 amount, notice.
		static Message Credit(byte cmd, Account a, Pack p)
		{
			if (p.style == 0) a.money += p.amount; else a.jewel += p.amount;
			Message r = new Message(cmd);
			myIO.writeByte(1, r);
			myIO.writeByte(p.style, r);
			myIO.writeLong(p.amount, r);
			myIO.writeString("You got " + p.amount + (p.style == 0 ? " gold." : " jewels."), r);
			return r;
		}

		// 117: u8 0, nick, code. A code is good once for each account.
		void GiftCode(Conn c, Message m)
		{
			myIO.readByte(m);
			myIO.readString(m);
			string code = myIO.readString(m);
			Pack p = null;
			string refused = c.account == null ? "You must login to play" : !codes.TryGetValue(code, out p) ? "This code is not valid."
				: !usedCodes.Add(c.account.nick + "\n" + code) ? "You have already used this code." : null;
			c.Send(refused != null ? Refused(117, refused) : Credit(117, c.account, p));
		}

		// 119: u8 shop (0 gold, 1 jewels), nick, receipt, sale percent.
		void Receipt(Conn c, Message m)
		{
			myIO.readByte(m);
			myIO.readString(m);
			Pack p;
			if (c.account != null && prices.TryGetValue(myIO.readString(m), out p)) c.Send(Credit(118, c.account, p));
			else c.Send(Refused(118, "The purchase could not be verified."));
		}

		// 70 and 82: type 1 buys the cue (priced in gold, or in jewels when it has no gold price), 0 puts
		// an owned one in use; the shops ask only for cues of the player's level.
		Message Stick(byte cmd, Account a, byte type, int id)
		{
			Message r = new Message(cmd);
			Cue cue = cues.Find(x => x.id == id);
			bool owned = a != null && Array.Exists(a.shopstick.Split(':'), s => s.Split('&')[0] == id.ToString());
			bool gold = cue.money > 0;
			string refused = a == null ? "You must login to play" : owned ? null : type == 0 ? "You do not have this stick."
				: (gold ? a.money < cue.money : a.jewel < cue.jewel) ? (gold ? "You do not have enough gold to buy this stick!" : "You do not have enough jewels to buy this stick!") : null;
			if (refused != null)
			{
				myIO.writeInt(0, r);
				myIO.writeString(refused, r);
				return r;
			}
			if (!owned)
			{
				if (gold) a.money -= cue.money; else a.jewel -= cue.jewel;
				a.shopstick += ":" + id + "&0";
			}
			List<string> all = new List<string>();
			foreach (string s in a.shopstick.Split(':')) all.Add(s.Split('&')[0] + "&" + (s.Split('&')[0] == id.ToString() ? 1 : 0));
			a.shopstick = string.Join(":", all);
			int t = owned ? 2 : gold ? 1 : 3;
			myIO.writeInt(t, r);
			if (cmd == 81) myIO.writeString(a.nick, r);
			myIO.writeInt(id, r);
			if (t != 2) myIO.writeLong(gold ? cue.money : cue.jewel, r);
			myIO.writeString(a.shopstick, r);
			if (t != 2) myIO.writeString("You bought the " + cue.name + ".", r);
			Log(a.name + (owned ? " uses the " : " bought the ") + cue.name);
			return r;
		}
	}
}
