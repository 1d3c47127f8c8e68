/// <summary>
/// Datatypes shared by the AMA classes and their callers.
/// </summary>
public static class AMA
{
	public enum BannerPosition
	{
		Top,
		Bottom
	}
}
