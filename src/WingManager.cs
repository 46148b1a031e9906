using Config;

/// <summary>
/// The wings table.
/// </summary>
public class WingManager : ManagerTemplate<WingManager>
{
	/// <summary>
	/// The wing's row of Config.WingcfgnewTbl, or null for an unknown id.
	/// </summary>
	public Wingcfgnew GetWingcfgnew(long id)
	{
		return DataManager.instance.GetData<WingcfgnewTbl>("Config.WingcfgnewTbl").data.Find(e => e.id == id);
	}
}
