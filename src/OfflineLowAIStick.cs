using UnityPluginForWindowsPhone;

/// <summary>
/// Power at the table against the computer: OfflineStick's bar, capped by the player's cue. The shot
/// goes to OfflineLowAIClientMoveBall (the cue ball in scene units) with stickshot; the computer's
/// shots go there too (OfflineLowAIEightBallClientGamePlay).
/// </summary>
public class OfflineLowAIStick : OfflineStick
{
	protected override int shooterstick()
	{
		return ShareNetWork.player != null ? ShareNetWork.player.idstick : 1;
	}

	protected override void shoot(float dx, float dy, float dz, float power)
	{
		OfflineLowAIClientMoveBall.dx = dx;
		OfflineLowAIClientMoveBall.dy = dy;
		OfflineLowAIClientMoveBall.dz = dz;
		OfflineLowAIClientMoveBall.pw = power;
		OfflineLowAIClientMoveBall.hitx = OfflineLowAIHitPoint.hitpoint_x;
		OfflineLowAIClientMoveBall.hity = OfflineLowAIHitPoint.hitpoint_y;
		OfflineLowAIClientMoveBall.cuex = OfflineLowAIClientMoveBall.Ball[0].transform.position.x;
		OfflineLowAIClientMoveBall.cuey = OfflineLowAIClientMoveBall.Ball[0].transform.position.y;
	}
}
