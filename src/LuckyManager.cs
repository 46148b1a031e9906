using Config;

/// <summary>
/// The lucky draw tables: the draw configs (the single draw of type t is t*2-1, the ten-fold one
/// t*2; 7 and 8 are the ten-fold draws of types 1 and 2 paid in copper and in bound diamonds) and
/// each type's base config.
/// </summary>
public class LuckyManager : ManagerTemplate<LuckyManager>
{
	private LuckyConfigTbl luckyTbl;
	private LuckyBaseConfigTbl baseTbl;

	protected override void OnInit()
	{
		luckyTbl = DataManager.instance.GetData<LuckyConfigTbl>("Config.LuckyConfigTbl");
		baseTbl = DataManager.instance.GetData<LuckyBaseConfigTbl>("Config.LuckyBaseConfigTbl");
	}

	/// <summary>
	/// The draw config, or null for an unknown id.
	/// </summary>
	public LuckyConfig GetLuckyConfig(int id)
	{
		return luckyTbl.data.Find(e => e.id == id);
	}

	/// <summary>
	/// The base config of a draw type, or null for an unknown one.
	/// </summary>
	public LuckyBaseConfig GetLuckBaseCfg(int id)
	{
		return baseTbl.data.Find(e => e.id == id);
	}
}
