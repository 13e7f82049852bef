/// <summary>
/// Explicit values: Female 0, Male 1, Unknown 2, so the default value is Female.
/// </summary>
public enum GoogleGenger
{
	Unknown = 2,
	Male = 1,
	Female = 0
}
