using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Looks strings up by id in tables of "ID&lt;TAB&gt;text" lines, where \n in a text is a new line.
/// </summary>
public class LanguageManager
{
	readonly Dictionary<string, string> m_strings = new Dictionary<string, string>();

	public LanguageManager(params TextAsset[] stringTables)
	{
		foreach (TextAsset stringTable in stringTables)
		{
			foreach (string line in stringTable.text.Split('\n'))
			{
				int tab = line.IndexOf('\t');
				if (tab > 0)
				{
					m_strings[line.Substring(0, tab)] = line.Substring(tab + 1).TrimEnd('\r').Replace("\\n", "\n");
				}
			}
		}
	}

	public string GetLocalizedString(LocalizedStringID id)
	{
		return GetLocalizedString(id.ToString());
	}

	public string GetLocalizedString(LocalizedStoryStringID id)
	{
		return GetLocalizedString(id.ToString());
	}

	/// <summary>
	/// An id with no string stands for itself.
	/// </summary>
	public string GetLocalizedString(string id)
	{
		string text;
		return m_strings.TryGetValue(id, out text) ? text : id;
	}
}
