/*
 * Covers creating a profile from the menu. Names are uppercased and checked for allowed characters
 * and duplicates, the first run starts the tutorial, and save-and-exit or cancel return to the
 * scene or menu the creation was opened from. The profile list and the active profile are static,
 * so test parallelization is turned off and each test clears them first.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ProfileTests
{
	/// <summary>
	/// Empties the private static profile list through reflection, clears the active profile and
	/// the loaded level name. The store tests call this too.
	/// </summary>
	internal static void ClearProfiles()
	{
		((List<PlayerProfile>)typeof(ProfileManager).GetField("ms_profiles", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
		typeof(ProfileManager).GetProperty("ActivePlayerProfile").SetValue(null, null);
		Application.loadedLevelName = string.Empty;
	}

	static void Enter(string name, string okTexture)
	{
		Scenes.Type(name, 12);
		Scenes.Click(Scenes.Shown(okTexture).ScreenRect);
	}

	[Fact]
	public void FirstRunCreatesTheProfileAndStartsTheTutorial()
	{
		ClearProfiles();
		Scenes.Menu(RunMode.Steam);
		Enter("alice", "menu_accept");
		Assert.Equal("ALICE", ProfileManager.ActivePlayerProfile.Name);
		Assert.Equal(Main.TutorialLevelNames[0], Application.loadedLevelName);
	}

	[Fact]
	public void NamesAreCheckedAndTheMenuGoesBackOnlyWithAProfile()
	{
		ClearProfiles();
		MenuController menu = Scenes.Menu(RunMode.Steam);
		Menu firstRun = menu.CurrentMenu;
		Assert.Null(Scenes.Shown("menu_cancel"));
		Scenes.Key(EventType.KeyDown, KeyCode.Escape);
		Assert.Same(firstRun, menu.CurrentMenu);
		// Empty, blank and punctuated names all give the same message.
		foreach (string name in new[] { "", "   ", "AL!CE", "bob." })
		{
			Enter(name, "menu_accept");
			Assert.Equal(new[] { "Use only letters, numbers and spaces." }, Scenes.Texts());
		}
		for (int frame = 0; frame < 40; frame++)
		{
			Frame.Run(Scenes.FrameTime);
		}
		// After 40 frames the error message has gone and the profile menu text is showing again.
		Assert.Equal(new[] { "Profiles" }, Scenes.Texts());

		ProfileManager.CreateProfile("BOB");
		// "bob" is uppercased to "BOB" and collides with the profile created just above.
		Enter("bob", "menu_accept");
		Assert.Equal(new[] { "A profile with that name already exists." }, Scenes.Texts());
		Assert.False(ProfileManager.ProfileExists("BOB 2"));
		Scenes.Type("bob 2", 12);
		// Releasing Return submits the name just like the accept button.
		Scenes.Key(EventType.KeyUp, KeyCode.Return);
		Assert.Equal("BOB 2", ProfileManager.ActivePlayerProfile.Name);

		CreateProfileMenu parent = new CreateProfileMenu(menu, null) { Enabled = false };
		foreach (string level in new[] { "kindle_first_time_setup", "options" })
		{
			menu.CurrentMenu.Enabled = false;
			Application.loadedLevelName = level;
			menu.CurrentMenu = new CreateProfileMenu(menu, parent) { Enabled = true };
			// Name lengths differ ("carl 23" and "carl 7"), so the second pass does not hit the
			// duplicate check.
			Enter("carl " + level.Length, "menu_saveAndexit");
			Assert.Equal(level == "options" ? "options" : "title_menu", Application.loadedLevelName);
			// Only the options case hands control back to the enabled parent menu. The other scene
			// loads the title menu instead.
			Assert.Equal(level == "options", parent.Enabled && menu.CurrentMenu == parent);
		}
		parent.Enabled = false;
		menu.CurrentMenu = new CreateProfileMenu(menu, parent) { Enabled = true };
		Scenes.Click(Scenes.Shown("menu_cancel").ScreenRect);
		Assert.Same(parent, menu.CurrentMenu);
		Scenes.Key(EventType.KeyDown, KeyCode.Escape);
		// Escape from a menu with no parent leaves no current menu at all.
		Assert.Null(menu.CurrentMenu);
	}
}
