// A game on one device started from the menu (78: u8 mode, 0 against the computer, 1 two players
// at one screen): it costs 50 gold, taken from the account; the reply 78 has the client take them too.
using System;
using UnityPluginForWindowsPhone;

namespace Server
{
	public partial class GameServer
	{
		void RegisterOfflinePlay()
		{
			On(78, (c, m) =>
			{
				if (c.account == null) return;
				c.account.money = Math.Max(0, c.account.money - 50);
				c.Send(new Message(78));
			});
		}
	}
}
