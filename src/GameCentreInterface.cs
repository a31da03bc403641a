/*
 * Leaderboard, achievement and sign-in calls that do nothing here: authentication always reports
 * success, and only OpenDashboard acts, passing the gamecenter: URL to Application.OpenURL.
 */
using UnityEngine;

public class GameCentreInterface
{
	public GameCentreInterface()
	{
	}
	
	public static void Initialise()
	{
	}
	
	public static bool AuthenticateLocalPlayer()
	{
		return true;
	}	
	
	public static void RetrieveLeaderboardDetails()
	{
	}
	
	public static void RetrieveAchievementsDetails()
	{
	}
	
	public static void UpdateAchievementProgress(ApplicationProfile.AchievementID achievementID, float percentage)
	{
	}
	
	public static void UpdateLeaderboardScore(string leaderboardName, long score)
	{
	}
	
	public static void OpenDashboard()
	{
		Application.OpenURL("gamecenter:");
	}	
}
