/*
 * Holds the profiles in one static list for the whole run, finds the active one by name and gives
 * one shared application profile; MenuController opens profile creation when HasProfiles is false
 * at its start.
 */
using System.Collections.Generic;

/// <summary>
/// Keeps the players' profiles in memory.
/// </summary>
public static class ProfileManager
{
	static readonly List<PlayerProfile> ms_profiles = new List<PlayerProfile>();
	static readonly ApplicationProfile ms_applicationProfile = new ApplicationProfile();

	public static bool HasProfiles { get { return ms_profiles.Count > 0; } }

	public static PlayerProfile ActivePlayerProfile { get; private set; }

	public static ApplicationProfile ApplicationProfile { get { return ms_applicationProfile; } }

	public static bool ProfileExists(string name)
	{
		return ms_profiles.Exists(profile => profile.Name == name);
	}

	/// <summary>
	/// Adds even when the name is taken; ProfileExists and ActivateProfile then match the first
	/// profile with that name.
	/// </summary>
	public static void CreateProfile(string name)
	{
		ms_profiles.Add(new PlayerProfile(name));
	}

	/// <summary>
	/// An unknown name sets ActivePlayerProfile to null, since Find gives null when nothing
	/// matches.
	/// </summary>
	public static void ActivateProfile(string name)
	{
		ActivePlayerProfile = ms_profiles.Find(profile => profile.Name == name);
	}

	/// <summary>
	/// A purchase's experience goes to every profile on the device.
	/// </summary>
	public static void AddPurchasedExperienceToProfiles(string productIdentifier, int experience)
	{
		foreach (PlayerProfile profile in ms_profiles)
		{
			profile.Experience += experience;
		}
	}
}
