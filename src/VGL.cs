/// <summary>
/// Datatypes shared by the VGL classes and their callers.
/// </summary>
public static class VGL
{
	public enum Gender
	{
		Unknown,
		Male,
		Female
	}
}
