using UnityEngine;


/*
 * 说明
 * LoadingScene
 * 基础场景
 * */

public class LoadingScene : Scene
{
	/// <summary>
	/// Spawn point for this scene.
	/// </summary>
	public Transform birthPos;

}
