using UnityEngine;

/// <summary>
/// The GUI skins that the UI's text is drawn with.
/// </summary>
public class UISkins
{
	public static readonly UISkins ChineseRocksNormal = new UISkins();
	public static readonly UISkins BigSkin = new UISkins();
	public static readonly UISkins LetterSkin = new UISkins();

	public readonly GUISkin Skin = new GUISkin();
}
