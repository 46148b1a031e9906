using UnityEngine;

/// <summary>
/// The game's log: each line goes to Unity's log, with its tag in front when one is given.
/// </summary>
public static class JZLog
{
	public static void Log(object message, string tag = "")
	{
		Debug.Log(string.IsNullOrEmpty(tag) ? message : "[" + tag + "] " + message);
	}

	public static void LogError(object message, string tag = "")
	{
		Debug.LogError(string.IsNullOrEmpty(tag) ? message : "[" + tag + "] " + message);
	}
}
