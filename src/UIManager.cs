using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the UI's elements, draws the enabled ones and clicks the buttons. UI units times UIScale
/// are screen pixels; the UI window is the whole screen unless CreateUIRect sets another.
/// </summary>
public class UIManager
{
	public enum ScaleAxisPriority { X }

	public readonly List<UIElement> Elements = new List<UIElement>();
	readonly AudioSource m_audioSource;

	public UIManager(float uiScale, AudioSource audioSource)
	{
		UIScale = uiScale;
		UIWindowRect = new Rect(0f, 0f, Screen.width / uiScale, Screen.height / uiScale);
		m_audioSource = audioSource;
	}

	public float UIScale { get; private set; }

	public Rect UIWindowRect { get; private set; }

	public float UIWidth { get { return UIWindowRect.width; } }

	public float UIHeight { get { return UIWindowRect.height; } }

	/// <summary>
	/// Sets the UI window to a rect of the screen given in pixels.
	/// </summary>
	public void CreateUIRect(Rect screenRect, bool clipX, bool clipY)
	{
		UIWindowRect = screenRect.Scale(1f / UIScale);
	}

	/// <summary>
	/// Deeper elements are drawn first, so that lower depths lie on top.
	/// </summary>
	public void OnGUI()
	{
		List<UIElement> elements = new List<UIElement>(Elements);
		elements.Sort((a, b) => b.Depth.CompareTo(a.Depth));
		foreach (UIElement element in elements)
		{
			if (element.Enabled)
			{
				element.Draw();
			}
		}
	}

	/// <summary>
	/// A finger lifted over an enabled button clicks the topmost one.
	/// </summary>
	public bool InputHandler(InputEvent inputEvent, FingerID finger)
	{
		if (inputEvent.Type != InputEvent.EventType.FingerUp)
		{
			return false;
		}
		Vector2 position = new Vector2(inputEvent.FingerX, Screen.height - inputEvent.FingerY);
		UIButton clicked = null;
		foreach (UIElement element in Elements)
		{
			if (element is UIButton && element.Enabled && element.ScreenRect.Contains(position) && (clicked == null || element.Depth < clicked.Depth))
			{
				clicked = (UIButton)element;
			}
		}
		if (clicked == null)
		{
			return false;
		}
		clicked.Click(position, m_audioSource);
		return true;
	}
}
