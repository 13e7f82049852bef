/// <summary>
/// Aiming at the table against the computer: the two-player table's aiming, with the same statics.
/// </summary>
public class OfflineLowAIClientClickManager : OfflineClientClickManager
{
}
