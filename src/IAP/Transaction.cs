namespace IAP
{
	/// <summary>
	/// The record of a paid purchase; the game reads nothing from it.
	/// </summary>
	public class Transaction
	{
	}
}
