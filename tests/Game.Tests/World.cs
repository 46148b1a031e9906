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
			Object.Destroy(old);
		GameObject go = new GameObject("Engine");
		Engine engine = go.AddComponent<Engine>();
		PlayerLoop.RunFrames(2);
		return engine;
	}
}
