using UnityEngine;

/// <summary>
/// The chat at the virtual opponent's table.
/// </summary>
public class ChatInGameControl : MonoBehaviour
{
	public static int isrndchat;
}
