// Stands in for the game server's invites. A player who starts waiting at a venue (FindPlayer's 52)
// sends one to every idle player online who could play there: a challenge, 120 (u8 0, nick, name,
// venue), or at tat-tay 123 (u8 0). Accepting a challenge (120: venue, nick, name) is answered by
// 120 u8 1 (venue), and the accepting player's search (52) is then paired with the one who invited;
// 120 u8 2 (notice) when that player no longer waits. Accepting a tat-tay invite is a plain search
// at venue 8. Refusing sends nothing.
using System.Collections.Generic;
using UnityPluginForWindowsPhone;

namespace Server
{
	public partial class GameServer
	{
		// The player each accepting player will be paired with.
		readonly Dictionary<Account, Account> invitedBy = new Dictionary<Account, Account>();

		void RegisterInvites()
		{
			On(120, Accept);
		}

		void Invite(Account a, int venue)
		{
			foreach (Account b in accounts.Values)
				if (b != a && b.conn != null && !waiting.Contains(b) && !tables.ContainsKey(b) && b.money >= Stakes[venue] && b.Level() >= Levels[venue])
				{
					Message m = new Message(venue == TATTAY ? (byte)123 : (byte)120);
					myIO.writeByte(0, m);
					if (venue != TATTAY)
					{
						myIO.writeString(a.nick, m);
						myIO.writeString(a.name, m);
						myIO.writeInt(venue, m);
					}
					b.conn.Send(m);
				}
		}

		void Accept(Conn c, Message m)
		{
			int venue = myIO.readInt(m);
			Account inviter;
			accounts.TryGetValue(myIO.readString(m), out inviter);
			Message r = new Message(120);
			if (c.account != null && inviter != null && waiting.Contains(inviter) && venueOf[inviter] == venue)
			{
				invitedBy[c.account] = inviter;
				myIO.writeByte(1, r);
				myIO.writeInt(venue, r);
			}
			else
			{
				myIO.writeByte(2, r);
				myIO.writeString("The invitation is no longer open.", r);
			}
			c.Send(r);
		}
	}
}
