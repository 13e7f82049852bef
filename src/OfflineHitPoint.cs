using UnityEngine;
using OfflineAssemblyCSharp;

/// <summary>
/// The spin point: pressing the spin ball (this object, RADIUS wide) puts the cue's tip there,
/// hitpoint_x right and hitpoint_y above the centre, 1.6 at the rim (1 is half the cue ball's
/// radius, as PlayShot takes it). needreset puts it back in the centre after a shot. The table
/// against the computer shares it (OfflineLowAIHitPoint).
/// </summary>
public class OfflineHitPoint : MonoBehaviour
{
	private const float RADIUS = 1.5f;
	public GameObject sPoint;
	public static bool needreset;
	public static float hitpoint_x, hitpoint_y;

	protected void Update()
	{
		if (needreset)
		{
			needreset = false;
			hitpoint_x = hitpoint_y = 0;
		}
		if (OfflineClientClickManager.batmesbatgl && Input.GetMouseButton(0))
		{
			Vector3 pos = vmath.get3Dposfrom2D(Input.mousePosition);
			float x = pos.x - transform.position.x, y = pos.y - transform.position.y;
			if (x * x + y * y <= RADIUS * RADIUS)
			{
				hitpoint_x = 1.6f * x / RADIUS;
				hitpoint_y = 1.6f * y / RADIUS;
			}
		}
		sPoint.transform.position = new Vector3(transform.position.x + hitpoint_x * RADIUS / 1.6f, transform.position.y + hitpoint_y * RADIUS / 1.6f, 0);
	}
}
