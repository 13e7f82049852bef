/// <summary>
/// Enum of four image size names, valued 0 to 3 in order.
/// </summary>
public enum FacebookProfileImageSize
{
	large,
	normal,
	small,
	square
}
