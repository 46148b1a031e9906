using UnityEngine;

/// <summary>
/// Fixed settings of the game.
/// </summary>
public static class GameConfig
{
	/// <summary>
	/// Buff types (Config.Buffcfg.type) that freeze the player and make the player invisible.
	/// </summary>
	public const int FREEZEN_BUFF_ID = 4;
	public const int INVISIBLE_BUFF_ID = 12;

	/// <summary>
	/// Resources folder of the players' animation art, followed by the look number (1 warrior, 2 magic).
	/// </summary>
	public const string playerViewCfg = "Player/";

	/// <summary>
	/// Platform part of the keys of the version list's asset bundles.
	/// </summary>
	public const string ASSET_PATH_PREFIX = "android";

	/// <summary>
	/// Folder of the downloaded art kept on disk.
	/// </summary>
	public static readonly string CACHE_ASSETS_PATH = Application.persistentDataPath + "/cache/";
}
