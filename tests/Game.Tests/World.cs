using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the player does: a fresh Engine object, then frames.
/// </summary>
public static class World
{
	public static Engine StartEngine()
	{
		GameObject old = GameObject.Find("Engine");
		if (old != null)
			UnityEngine.Object.Destroy(old);
		GameObject go = new GameObject("Engine");
		Engine engine = go.AddComponent<Engine>();
		PlayerLoop.RunFrames(2);
		return engine;
	}

	/// <summary>
	/// What the game writes to the log while the action runs (the Android side's calls among it).
	/// </summary>
	public static string Capture(Action action)
	{
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try
		{
			action();
		}
		finally
		{
			Console.SetOut(console);
		}
		return log.ToString();
	}
}
