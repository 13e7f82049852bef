using AssemblyCSharp;
using UnityEngine;

/// <summary>
/// Steps the online table's physics in FixedUpdate and logs each step for ClientMoveBall to draw.
/// </summary>
public class PhysicCore : MonoBehaviour
{
	public static BallStatLog[] balllog = new BallStatLog[800];
	public static int count, balls_moving;
	public static bool runflag;
}
