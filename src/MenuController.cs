using UnityEngine;

/// <summary>
/// Main script of the menu scenes: runs the current menu, and opens the profile menu when there is
/// no profile yet.
/// </summary>
public class MenuController : LevelBase
{
	public MenuTuningValues MenuTuningValues;
	public Menu CurrentMenu;

	protected override void Start()
	{
		base.Start();
		if (!ProfileManager.HasProfiles)
		{
			CurrentMenu = new CreateProfileMenu(this, null);
			CurrentMenu.Enabled = true;
		}
	}

	protected override void Update()
	{
		base.Update();
		if (CurrentMenu != null)
		{
			CurrentMenu.Update(Time.deltaTime);
		}
	}

	protected override void OnGUI()
	{
		base.OnGUI();
		if (CurrentMenu == null)
		{
			return;
		}
		if (Event.current.type == EventType.KeyDown && Event.current.keyCode == KeyCode.Escape)
		{
			CurrentMenu.OnEscape();
		}
		else
		{
			CurrentMenu.OnGUI();
		}
	}
}
