/// <summary>
/// Portrait is 0 and LandScape is 1, so Portrait is the default value.
/// </summary>
public enum UniWebViewOrientation
{
	Portrait,
	LandScape
}
