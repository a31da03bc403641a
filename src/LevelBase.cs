using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Base of each scene's main script: sets up the run mode, the strings, input and the UI.
/// </summary>
public class LevelBase : MonoBehaviour
{
	public static LevelBase TheLevelBase;
	public static RunMode RunMode;
	static readonly System.Random ms_visualRandom = new System.Random();

	public Texture SoftwareCursorTexture;

	protected float m_uiScale = 1f;
	protected InputCollector m_inputCollector;
	protected AudioSource m_ambientAudioSource;
	protected bool m_showSoftwareCursor;

	public UIManager UIManager { get; private set; }

	public LanguageManager LanguageManager { get; private set; }

	public float MasterVolume { get; set; } = 1f;

	public float AmbientVolume { get { return MasterVolume; } }

	public float VoiceOverVolume { get { return MasterVolume; } }

	/// <summary>
	/// A random number for looks only, apart from the game state's random numbers.
	/// </summary>
	public static float VisualRandom(float min, float max)
	{
		return min + (max - min) * (float)ms_visualRandom.NextDouble();
	}

	protected virtual void Awake()
	{
		TheLevelBase = this;
		GameTuningValues tuningValues = (GameTuningValues)FindObjectOfType(typeof(GameTuningValues));
		RunMode = tuningValues.ForceRunModeTo;
		LanguageManager = new LanguageManager(RunMode == RunMode.Mobile ? tuningValues.LocalizedStringsMobile : tuningValues.LocalizedStringsPCMac, tuningValues.LocalizedStoryStrings);
		m_inputCollector = new InputCollector();
		m_ambientAudioSource = gameObject.AddComponent<AudioSource>();
	}

	protected virtual void Start()
	{
		UIManager = new UIManager(m_uiScale, gameObject.AddComponent<AudioSource>());
		CreateUIRectangle();
		m_inputCollector.AddHandler(UIManager.InputHandler, 0);
	}

	protected virtual void Update()
	{
		m_inputCollector.Update();
	}

	protected virtual void OnGUI()
	{
		UIManager.OnGUI();
	}

	protected virtual void LoadState(TextReader reader)
	{
	}

	protected virtual void CreateUIRectangle()
	{
	}

	protected void SaveException(Exception e)
	{
		Debug.Log("Exception in " + Application.loadedLevelName + ": " + e);
	}

	protected void DrawSoftwareCursor()
	{
		GUI.DrawTexture(new Rect(Input.mousePosition.x, Screen.height - Input.mousePosition.y, SoftwareCursorTexture.width, SoftwareCursorTexture.height), SoftwareCursorTexture);
	}

	public static string LocalizedLevelName(LanguageManager languageManager, string levelName)
	{
		return languageManager.GetLocalizedString(levelName);
	}

	/// <summary>
	/// Shows the level's name in the middle of the screen, large or in the normal skin.
	/// </summary>
	public void CreateLevelNamePresentation(string levelName, bool large)
	{
		UILabel label = new UILabel(0f, 0f, 10f, (Texture)null, false, UIManager);
		label.Text = levelName;
		label.TextSkin = large ? UISkins.BigSkin : UISkins.ChineseRocksNormal;
		label.SetSize(UIManager.UIWidth, UIManager.UIHeight);
		label.TextRect = new Rect(0f, 0f, label.Width, label.Height);
		label.Enabled = true;
	}

	/// <summary>
	/// Loads the level; muteAudio silences this scene's sound while it goes.
	/// </summary>
	public void LoadLevel(string levelName, bool muteAudio = false)
	{
		if (muteAudio)
		{
			MasterVolume = 0f;
		}
		Application.LoadLevel(levelName);
	}
}
