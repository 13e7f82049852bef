// Logging in and out: login (1) by name and password, as a guest or through Facebook, register (3),
// the offline games' charge (79), log out (99), the password change (Command.doimatkhau, 88), and the
// operator's forced update (119, the answer to every login while it stands) and maintenance (125).
using System;
using UnityPluginForWindowsPhone;

namespace Server
{
	public partial class GameServer
	{
		void RegisterLogin()
		{
			On(1, Login);
			On(3, Register);
			On(79, OfflineCharge);
			On(99, Logout);
			On(88, ChangePassword);
			leaves.Add(c => { if (c.account != null && c.account.conn == c) c.account.conn = null; });
			// update URL: this version must be updated; every login is answered with 119 and the link
			// ("update off" lifts it).
			Console("update URL|off", w =>
			{
				updateUrl = w.Length > 1 && w[1] != "off" ? w[1] : null;
			});
			Console("maintenance MINUTES [TEXT]", w =>
			{
				Message m = new Message(125);
				myIO.writeByte(0, m);
				myIO.writeInt(int.Parse(w[1]), m);
				myIO.writeString(string.Join(" ", w, 2, w.Length - 2), m);
				foreach (Conn c in conns.ToArray()) c.Send(m);
			});
		}

		string updateUrl;

		public static Message Text(byte cmd, string text)
		{
			Message m = new Message(cmd);
			myIO.writeString(text, m);
			return m;
		}

		// 1: u8 type (1 name and password, 2 guest, 0 Facebook), channel, device, language, u8,
		// device id, [name, password | Facebook id, name], then the saved table's ints.
		void Login(Conn c, Message m)
		{
			if (updateUrl != null)
			{
				c.Send(Text(119, updateUrl));
				return;
			}
			byte type = myIO.readByte(m);
			myIO.readString(m);
			myIO.readString(m);
			myIO.readString(m);
			myIO.readByte(m);
			string device = myIO.readString(m);
			Account a;
			if (type == 1)
			{
				string nick = myIO.readString(m), password = myIO.readString(m);
				if (!accounts.TryGetValue(nick, out a) || a.password != password)
				{
					Refuse(c, "Wrong account name or password!");
					return;
				}
			}
			else if (type == 0)
			{
				string id = myIO.readString(m), name = myIO.readString(m);
				if (!accounts.TryGetValue("fb" + id, out a)) a = NewAccount("fb" + id, name, null, 0);
			}
			else
			{
				if (!accounts.TryGetValue("guest" + device, out a))
				{
					a = NewAccount("guest" + device, "", null, 2);
					a.name = "Guest " + a.userid;
				}
			}
			LoggedIn(c, a, "Welcome, " + a.name + "!");
		}

		void Refuse(Conn c, string notice)
		{
			Message r = new Message(1);
			myIO.writeInt(0, r);
			myIO.writeString(notice, r);
			c.Send(r);
		}

		// The replies that bring a logged-in player to the menu: 1 with the account, 51 with the
		// record, what waits for them, then 55.
		void LoggedIn(Conn c, Account a, string welcome)
		{
			if (a.conn != null && a.conn != c) a.conn.account = null;
			a.conn = c;
			c.account = a;
			c.seen.Clear();
			Message r = new Message(1);
			myIO.writeInt(a.userid, r);
			myIO.writeString(a.nick, r);
			myIO.writeString("340", r);
			myIO.writeString("gold", r);
			myIO.writeString("jewel", r);
			myIO.writeString(a.name, r);
			myIO.writeString("", r);
			myIO.writeLong(a.money, r);
			myIO.writeLong(a.jewel, r);
			myIO.writeInt(a.numspin, r);
			myIO.writeString(a.shopstick, r);
			myIO.writeInt(a.logintype, r);
			myIO.writeString(welcome, r);
			c.Send(r);
			c.Send(a.Record());
			foreach (Action<Conn> after in afterLogin) after(c);
			Resume(c);
			Log(a.name + " (" + a.userid + ") logged in");
		}

		readonly System.Collections.Generic.List<Action<Conn>> afterLogin = new System.Collections.Generic.List<Action<Conn>>();

		// 55: whether a game waits for this player; 0 is nothing to resume, 2 a game against a
		// virtual opponent (Virtual.cs), 1 a game at a table (sent by Reconnect.cs); a tournament
		// answers with 87/5 (Tour.cs).
		void Resume(Conn c)
		{
			Message r = VirtualResume(c.account);
			if (r == null && (TourResume(c.account) || TableResume(c.account))) return;
			if (r == null)
			{
				r = new Message(55);
				myIO.writeByte(0, r);
			}
			c.Send(r);
		}

		// 3: u8, channel, device, language, device id, name, password, password again.
		void Register(Conn c, Message m)
		{
			myIO.readByte(m);
			myIO.readString(m);
			myIO.readString(m);
			myIO.readString(m);
			myIO.readString(m);
			string nick = myIO.readString(m), password = myIO.readString(m), again = myIO.readString(m);
			string refused = nick.Trim().Length == 0 || password.Length == 0 ? "Account or pass is empty, please try again!"
				: password != again ? "The passwords do not match!"
				: accounts.ContainsKey(nick) ? "This account name is taken, please choose another!" : null;
			if (refused != null)
			{
				c.Send(Text(3, refused));
				return;
			}
			LoggedIn(c, NewAccount(nick, nick, password, 1), "Welcome, " + nick + "!");
		}

		// 79: the balance after the games played offline before logging in.
		void OfflineCharge(Conn c, Message m)
		{
			long money = myIO.readLong(m);
			if (c.account != null && money < c.account.money) c.account.money = Math.Max(0, money);
		}

		// 99: log out.
		void Logout(Conn c, Message m)
		{
			Message r = new Message(99);
			myIO.writeByte(1, r);
			c.Send(r);
			if (c.account != null)
			{
				Log(c.account.name + " logged out");
				c.account.conn = null;
				c.account = null;
			}
		}

		// 88 (Command.doimatkhau): old password, new, new again; answered by 61.
		void ChangePassword(Conn c, Message m)
		{
			string old = myIO.readString(m), pass = myIO.readString(m), again = myIO.readString(m);
			Message r = new Message(61);
			bool ok = c.account != null && c.account.password == old && pass.Length > 0 && pass == again;
			myIO.writeByte(ok ? 1 : 0, r);
			myIO.writeString(ok ? "Your password has been changed." : c.account != null && c.account.password != old ? "The old password is wrong!" : "The new passwords are empty or do not match!", r);
			if (ok) c.account.password = pass;
			c.Send(r);
		}
	}
}
