using UnityEngine;

/// <summary>
/// The regular game-over frame (FrameGameOver, iGameOver 1).
/// </summary>
public class GameOver : MonoBehaviour
{
}
