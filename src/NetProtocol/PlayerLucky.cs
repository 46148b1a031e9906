namespace NetProtocol
{
	/// <summary>
	/// A lucky draw: type is the draw config's id (Config.LuckyConfig).
	/// </summary>
	public class PlayerLuckyReq
	{
		public int type;
	}

	/// <summary>
	/// One reward of a draw: num of the goods type (a goods config id).
	/// </summary>
	public class PlayerLuckyItem
	{
		public int type;
		public int num;
	}

	/// <summary>
	/// The rewards of the draw of config type.
	/// </summary>
	public class PlayerLuckyResp
	{
		public int type;
		public PlayerLuckyItem[] item;
	}
}
