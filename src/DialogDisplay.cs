using System;
using UnityEngine;

namespace UIDialogs
{
	/// <summary>
	/// A dialog in the middle of the screen with its title from the UI strings: an information
	/// dialog with OK, or an input dialog with a text field, OK and Cancel.
	/// </summary>
	public class DialogDisplay : MonoBehaviour
	{
		Action<string> m_onAbort;
		Action<string> m_onPost;

		/// <summary>
		/// The open dialog's text; null when no dialog is open.
		/// </summary>
		public string Message { get; private set; }

		public string InputText { get; private set; }

		public Rect OkButtonRect
		{
			get { return new Rect(Screen.width * 0.5f - 170f, Screen.height * 0.5f + 40f, 160f, 40f); }
		}

		public Rect CancelButtonRect
		{
			get { return new Rect(Screen.width * 0.5f + 10f, Screen.height * 0.5f + 40f, 160f, 40f); }
		}

		public static DialogDisplay Instance()
		{
			GameObject dialogObject = GameObject.Find("DialogDisplay");
			return dialogObject != null ? dialogObject.GetComponent<DialogDisplay>() : new GameObject("DialogDisplay").AddComponent<DialogDisplay>();
		}

		public void OpenDialog(InformationDialogType type)
		{
			Message = LevelBase.TheLevelBase.LanguageManager.GetLocalizedString(type.ToString());
			m_onAbort = null;
			m_onPost = null;
		}

		public void OpenInputDialog(InformationDialogType type, Action<string> onAbort, Action<string> onPost, string prompt)
		{
			OpenDialog(type);
			Message += "\n" + prompt;
			InputText = string.Empty;
			m_onAbort = onAbort;
			m_onPost = onPost;
		}

		void OnGUI()
		{
			if (Message == null)
			{
				return;
			}
			GUI.Label(new Rect(Screen.width * 0.5f - 180f, Screen.height * 0.5f - 80f, 360f, 50f), Message);
			Action<string> onPost = m_onPost;
			Action<string> onAbort = m_onAbort;
			if (onPost != null)
			{
				GUI.SetNextControlName("DialogInput");
				InputText = GUI.TextField(new Rect(Screen.width * 0.5f - 180f, Screen.height * 0.5f - 20f, 360f, 30f), InputText, 140);
			}
			if (GUI.Button(OkButtonRect, "OK"))
			{
				Message = null;
				if (onPost != null)
				{
					onPost(InputText);
				}
			}
			else if (onAbort != null && GUI.Button(CancelButtonRect, "Cancel"))
			{
				Message = null;
				onAbort(InputText);
			}
		}
	}
}
