using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// The client's settings from Resources/config.ini: "[Section]" lines, then "Key = Value" lines; text
/// after ';' is a comment.
/// </summary>
public class ConfigManager : ManagerTemplate<ConfigManager>
{
	private Dictionary<string, string> values = new Dictionary<string, string>();

	protected override void OnInit()
	{
		string section = string.Empty;
		foreach (string raw in File.ReadAllLines(Path.Combine(Application.dataPath, "Resources", "config.ini")))
		{
			string line = raw.Split(';')[0].Trim();
			if (line.StartsWith("[") && line.EndsWith("]"))
			{
				section = line.Substring(1, line.Length - 2).Trim();
			}
			else if (line.Contains("="))
			{
				int eq = line.IndexOf('=');
				values[section + "/" + line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
			}
		}
	}

	/// <summary>
	/// The value, or an empty string when the setting is not there.
	/// </summary>
	public string GetValue(string section, string key)
	{
		string value;
		return values.TryGetValue(section + "/" + key, out value) ? value : string.Empty;
	}

	public string GetResURL()
	{
		return GetValue("Resource", "URL");
	}
}
