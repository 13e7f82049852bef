using UnityEngine;
using Xunit;

public class PlayerTests
{
	// Scene Game opens on its login frame; with no server the port fetch fails and the login still
	// answers an empty user name with the game's message.
	[Fact]
	public void GameOpensOnTheLoginFrameAndRefusesAnEmptyName()
	{
		if (Start.server != null) Start.server.Stop();
		Start.server = null;
		Start.Player();
		Assert.Contains("FrameLogin: [LoginControl]", UnityPlayer.Show());
		UnityPlayer.Do("click LoginControl.CallDialogLoginUser");
		UnityPlayer.Do("type sPass secret");
		UnityPlayer.Do("click LoginControl.CallLogin");
		UnityPlayer.Do("wait 0.5");
		Assert.Contains("stvMessage: \"Account or pass is empty, please try again!\"", UnityPlayer.Show());
	}
}
