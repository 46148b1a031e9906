/// <summary>
/// Resources paths of the prefabs and config tables the code loads by name.
/// </summary>
public static class ResConfig
{
	/// <summary>
	/// Prefab paths are relative and have no extension, the same form as the panel paths
	/// RewardManager and SkillManager look up through UIManager.
	/// </summary>
	public const string MAP_PLAYER_VIEW = "Map/MapPlayerView";
	public const string FIND_BACK_COMFIRM_PANEL = "UI/Prefab/DailyActivity/FindBackComfirmPanel";

	/// <summary>
	/// Table keys take the form Config.&lt;name&gt;Tbl, matching the keys other managers pass to
	/// DataManager.GetData.
	/// </summary>
	public const string TPL_AUTO_ATK_SKILL = "Config.AutoAtkSkillCfgTbl";
	public const string TPL_MERIDIANS = "Config.MeridianscfgTbl";
	public const string TPL_PRACTICES = "Config.PracticecfgTbl";
	public const string TPL_BUFF = "Config.BuffcfgTbl";
	public const string TPL_PLAYER_LV_UP = "Config.PlayerlvcfgTbl";
	public const string TPL_POWER = "Config.PowercfgTbl";
	public const string TPL_TITLE = "Config.TitlecfgTbl";
	public const string TPL_FUNC_OPEN = "Config.FunctionOpenCfgTbl";
	public const string TPL_CFGGEMSTONECELLMOSACI = "Config.CfgGemstoneCellMosaicTbl";
}
