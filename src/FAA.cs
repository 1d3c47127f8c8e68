using System.Collections.Generic;

/// <summary>
/// Datatypes shared by the FAA classes and their callers.
/// </summary>
public static class FAA
{
	/// <summary>
	/// An event's parameters, name to value.
	/// </summary>
	public class EventParameters : Dictionary<string, string>
	{
	}
}
