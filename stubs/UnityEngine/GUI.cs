// Stand-in for the engine's immediate-mode GUI: plain, it draws nothing; the text field and the
// button act on the current event, and text is measured from a fixed character size.
using System;

namespace UnityEngine
{
	public enum EventType { MouseUp, KeyDown, KeyUp, Repaint }

	public enum KeyCode { None, Backspace, Return, KeypadEnter, Escape }

	public enum TextAnchor { UpperLeft }

	public class Event
	{
		public static Event current = new Event { type = EventType.Repaint };

		public EventType type;
		public KeyCode keyCode;
		public char character;
		/// <summary>
		/// In GUI pixels from the top-left corner of the screen.
		/// </summary>
		public Vector2 mousePosition;
	}

	public class GUIContent
	{
		public string text;

		public GUIContent(string text)
		{
			this.text = text;
		}
	}

	public class GUIStyle
	{
		const float CharacterWidth = 8f;
		const float LineHeight = 16f;

		/// <summary>
		/// Height of the text word-wrapped at the given width.
		/// </summary>
		public float CalcHeight(GUIContent content, float width)
		{
			int charactersPerLine = Math.Max(1, (int)(width / CharacterWidth));
			int lines = 0;
			foreach (string paragraph in content.text.Split('\n'))
			{
				int lineLength = 0;
				lines++;
				foreach (string word in paragraph.Split(' '))
				{
					if (lineLength > 0 && lineLength + 1 + word.Length > charactersPerLine)
					{
						lines++;
						lineLength = 0;
					}
					lineLength += (lineLength > 0 ? 1 : 0) + word.Length;
				}
			}
			return lines * LineHeight;
		}
	}

	public class GUISkin
	{
		public GUIStyle label = new GUIStyle();
	}

	public static class GUI
	{
		public static GUISkin skin;
		public static Matrix4x4 matrix;
		static string ms_nextControlName = string.Empty;
		internal static string ms_focusedControl = string.Empty;

		public static void SetNextControlName(string name)
		{
			ms_nextControlName = name;
		}

		public static string GetNameOfFocusedControl()
		{
			return ms_focusedControl;
		}

		/// <summary>
		/// A key-down event edits the text: a character is appended up to maxLength, Backspace
		/// removes the last one. The field that took the key becomes the focused control.
		/// </summary>
		public static string TextField(Rect position, string text, int maxLength)
		{
			string controlName = ms_nextControlName;
			ms_nextControlName = string.Empty;
			Event current = Event.current;
			if (current.type == EventType.KeyDown)
			{
				if (current.keyCode == KeyCode.Backspace && text.Length > 0)
				{
					text = text.Substring(0, text.Length - 1);
				}
				else if (current.character >= ' ' && text.Length < maxLength)
				{
					text += current.character;
				}
				ms_focusedControl = controlName;
			}
			return text;
		}

		public static bool Button(Rect position, string text)
		{
			return Event.current.type == EventType.MouseUp && position.Contains(Event.current.mousePosition);
		}

		public static void Label(Rect position, string text)
		{
		}

		public static void DrawTexture(Rect position, Texture image)
		{
		}
	}

	public static class GUIUtility
	{
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint)
		{
		}
	}
}
