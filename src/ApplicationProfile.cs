using System.Collections.Generic;

/// <summary>
/// What the application keeps across the players' profiles.
/// </summary>
public class ApplicationProfile
{
	public enum AchievementID { }

	public readonly List<string> AppStoreTransactions = new List<string>();

	public void RecordAppStoreTransaction(string productIdentifier)
	{
		AppStoreTransactions.Add(productIdentifier);
	}
}
