using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The engine's part: builds each scene's objects as its scene file would, with their inspector
/// values, and acts as the device (keys, mouse, wheel) while frames run.
/// </summary>
public static class Scenes
{
	public const float FrameTime = 0.1f;

	public static T Load<T>(string path) where T : Object
	{
		return (T)Resources.Load(path, typeof(T));
	}

	/// <summary>
	/// Empties the scene and adds its GameTuningValues with the string tables.
	/// </summary>
	public static GameTuningValues Tuning(RunMode runMode)
	{
		Frame.Clear();
		GameTuningValues tuningValues = new GameObject("GameTuningValues").AddComponent<GameTuningValues>();
		tuningValues.ForceRunModeTo = runMode;
		tuningValues.LocalizedStringsMobile = Load<TextAsset>("LocalizedStrings");
		tuningValues.LocalizedStringsPCMac = tuningValues.LocalizedStringsMobile;
		tuningValues.LocalizedStoryStrings = Load<TextAsset>("LocalizedStoryStrings");
		return tuningValues;
	}

	public static MenuController Menu(RunMode runMode)
	{
		Tuning(runMode);
		GameObject menu = new GameObject("MenuController");
		MenuTuningValues menuTuningValues = menu.AddComponent<MenuTuningValues>();
		menuTuningValues.AnyMenuAcceptButtonSound = Load<AudioClip>("Audio/Menu/Accept");
		menuTuningValues.AnyMenuCancelButtonSound = menuTuningValues.AnyMenuAcceptButtonSound;
		MenuController menuController = menu.AddComponent<MenuController>();
		menuController.MenuTuningValues = menuTuningValues;
		Frame.Run(FrameTime);
		return menuController;
	}

	public static LetterScreen Letter(string levelToLoadAfterLetter)
	{
		Tuning(RunMode.Steam);
		new GameObject("VoiceOverPlayer").AddComponent<AudioSource>();
		GameObject letter = new GameObject("LetterScreen");
		PCAssetValues pcAssetValues = letter.AddComponent<PCAssetValues>();
		pcAssetValues.LetterBackgroundPC = Load<Texture>("Textures/LetterBackgroundPC");
		pcAssetValues.LetterTopTexturePC = Load<Texture>("Textures/LetterTopPC");
		LetterScreen.LevelToLoadAfterLetter = levelToLoadAfterLetter;
		LetterScreen letterScreen = letter.AddComponent<LetterScreen>();
		letterScreen.PlayerMonTexture = Load<Texture>("Textures/PlayerMon");
		letterScreen.LetterMaskTexture = Load<Texture>("Textures/LetterMask");
		letterScreen.LetterTopTextureNonPC = Load<Texture>("Textures/LetterTopNonPC");
		letterScreen.AcceptButtonSound = Load<AudioClip>("Audio/Menu/Accept");
		letterScreen.AcceptButtonSoundVolume = 1f;
		Frame.Run(FrameTime);
		return letterScreen;
	}

	/// <summary>
	/// A battle scene, with multiplayer game mode 2 or 3 or none (0), after its first frame.
	/// </summary>
	public static Level Battle(int multiplayerMode)
	{
		Tuning(RunMode.Steam);
		GameObject level = new GameObject("Level");
		level.AddComponent<GPSetup>();
		if (multiplayerMode == 2)
		{
			MultiplayerGameMode2 mode = level.AddComponent<MultiplayerGameMode2>();
			mode.UnitSpawnFrequencyEnd = 10f;
			mode.UnitSpawnFrequencyPeriod = 60f;
		}
		else if (multiplayerMode == 3)
		{
			MultiplayerGameMode3 mode = level.AddComponent<MultiplayerGameMode3>();
			mode.UnitSpawnFrequencyEnd = 10f;
			mode.UnitSpawnFrequencyPeriod = 60f;
		}
		Level theLevel = level.AddComponent<Level>();
		Frame.Run(FrameTime);
		return theLevel;
	}

	/// <summary>
	/// Trees tagged AnimatedFlora at the given x positions, each with a bark and a leaves
	/// material, and the Flora that moves them.
	/// </summary>
	public static Flora Trees(Flora.Wind windType, params float[] treePositions)
	{
		Frame.Clear();
		foreach (float x in treePositions)
		{
			GameObject tree = new GameObject("Tree");
			tree.tag = "AnimatedFlora";
			tree.transform.position = new Vector3(x, 0f, 0f);
			tree.AddComponent<Renderer>().materials = new Material[] { new Material { name = "Tree_Bark" }, new Material { name = "Tree_Leaves" } };
		}
		Flora flora = new GameObject("Flora").AddComponent<Flora>();
		flora.WindType = windType;
		return flora;
	}

	/// <summary>
	/// Presses Backspace so many times, then types the text, a key-down event a character, in
	/// one frame.
	/// </summary>
	public static void Type(string text, int backspaces = 0)
	{
		List<Event> keys = new List<Event>();
		for (int i = 0; i < backspaces; i++)
		{
			keys.Add(new Event { type = EventType.KeyDown, keyCode = KeyCode.Backspace });
		}
		foreach (char character in text)
		{
			keys.Add(new Event { type = EventType.KeyDown, character = character });
		}
		Frame.Run(FrameTime, keys.ToArray());
	}

	public static void Key(EventType type, KeyCode keyCode)
	{
		Frame.Run(FrameTime, new Event { type = type, keyCode = keyCode });
	}

	/// <summary>
	/// Presses the mouse in the middle of the rect (GUI pixels from the top-left) for a frame,
	/// then lets it go.
	/// </summary>
	public static void Click(Rect rect)
	{
		Vector2 point = new Vector2(rect.x + rect.width * 0.5f, rect.y + rect.height * 0.5f);
		Input.mousePosition = new Vector3(point.x, Screen.height - point.y, 0f);
		Input.leftButtonHeld = true;
		Frame.Run(FrameTime);
		Input.leftButtonHeld = false;
		Frame.Run(FrameTime, new Event { type = EventType.MouseUp, mousePosition = point });
	}

	public static void Wheel(float steps)
	{
		Input.scrollWheel = steps;
		Frame.Run(FrameTime);
		Input.scrollWheel = 0f;
	}

	/// <summary>
	/// The enabled element drawn with the named texture, or null.
	/// </summary>
	public static UIElement Shown(string textureName)
	{
		return LevelBase.TheLevelBase.UIManager.Elements.Find(element => element.Enabled && element.Texture != null && element.Texture.name == textureName);
	}

	/// <summary>
	/// The texts of the enabled labels.
	/// </summary>
	public static List<string> Texts()
	{
		List<string> texts = new List<string>();
		foreach (UIElement element in LevelBase.TheLevelBase.UIManager.Elements)
		{
			UILabel label = element as UILabel;
			if (label != null && label.Enabled && !string.IsNullOrEmpty(label.Text))
			{
				texts.Add(label.Text);
			}
		}
		return texts;
	}
}
