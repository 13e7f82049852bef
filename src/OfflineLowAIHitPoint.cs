/// <summary>
/// The spin point at the table against the computer: the two-player table's, with the same statics.
/// </summary>
public class OfflineLowAIHitPoint : OfflineHitPoint
{
}
