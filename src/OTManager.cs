using Config;

/// <summary>
/// The game's texts by key, from the OT table; {0}-style slots are filled from args.
/// </summary>
public class OTManager : ManagerTemplate<OTManager>
{
	private OTDataTbl tbl;

	protected override void OnInit()
	{
		tbl = DataManager.instance.GetData<OTDataTbl>("Config.OTDataTbl");
	}

	/// <summary>
	/// The text, or the key itself when the table has no such key.
	/// </summary>
	public string GetOT(string key, params string[] args)
	{
		OTData data = tbl.data.Find(e => e.key == key);
		return data == null ? key : string.Format(data.content, args);
	}
}
