/// <summary>
/// Each id is the texture Resources/Textures/id.png.
/// </summary>
public enum ManagedTextureID
{
	MainMenuBottomBar,
	enterNameBackground,
	enterName,
	/// <summary>
	/// The texture that Program.Profile searches for to click accept.
	/// </summary>
	menu_accept,
	menu_saveAndexit,
	menu_cancel,
	letter_background,
	/// <summary>
	/// The texture that the letter's next button is clicked by.
	/// </summary>
	letter_next,
	/// <summary>
	/// Scenes.Shown compares texture names exactly, so this capital L must match.
	/// </summary>
	Letter_scrollUp,
	letter_scrollDown,
	objective_right_AnyUnit,
	objective_right_AnyBuilding,
	objective_left_Archer,
	objective_left_Samurai,
	objective_left_Yari,
	objective_left_Cavalry,
	objective_left_Dojo,
	objective_left_Sawmill,
	objective_right_Archer,
	objective_right_Samurai,
	objective_right_Yari,
	objective_right_Cavalry,
	objective_right_Dojo,
	objective_right_Sawmill
}
