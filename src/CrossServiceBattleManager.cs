using Config;

/// <summary>
/// The fashions table.
/// </summary>
public class CrossServiceBattleManager : ManagerTemplate<CrossServiceBattleManager>
{
	/// <summary>
	/// The fashion's row of Config.FashionDataTbl, or null for an unknown id.
	/// </summary>
	public FashionData GetFashionDataById(int id)
	{
		return DataManager.instance.GetData<FashionDataTbl>("Config.FashionDataTbl").data.Find(e => e.id == id);
	}
}
