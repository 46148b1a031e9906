namespace NetProtocol
{
	/// <summary>
	/// Strengthens the equipment stack id: status 1 asks for the guaranteed success, type 1 pays it
	/// with the success material, 0 with money.
	/// </summary>
	public class GoodsStrengthenEquipReq
	{
		public long id;
		public int status;
		public int type;
	}

	/// <summary>
	/// Buys one more strengthen try for the equipment stack id: type 1 with the material, 0 with
	/// money.
	/// </summary>
	public class GoodsBuyStrengthenNumReq
	{
		public long id;
		public long type;
	}
}
