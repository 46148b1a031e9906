namespace NetProtocol
{
	/// <summary>
	/// The online-time rewards: times the seconds online today when sent, got_ids the tiers (the
	/// online reward table's ids) already claimed; sent again after each claim.
	/// </summary>
	public class OnlineRewardInfoResp
	{
		public int times;
		public int[] got_ids;
	}

	/// <summary>
	/// Claims the online reward tier id.
	/// </summary>
	public class OnlineRewardGetReq
	{
		public byte id;
	}

	/// <summary>
	/// A reward: g the goods id, n the count.
	/// </summary>
	public class Gnb
	{
		public int g;
		public int n;
	}

	/// <summary>
	/// Today's Wi-Fi bonus: its rewards, status 0 while not yet taken.
	/// </summary>
	public class WifiRewardInfoResp
	{
		public Gnb[] reward;
		public byte status;
	}

	/// <summary>
	/// The answer to taking the Wi-Fi bonus: result 0 when nothing is left to take today.
	/// </summary>
	public class WifiRewardGetResp
	{
		public byte result;
	}

	/// <summary>
	/// A currency of a find-back: type its goods id (299991 coin, ...), num the amount.
	/// </summary>
	public class CurTypeNum
	{
		public int type;
		public int num;
	}

	/// <summary>
	/// Goods of a find-back: type the goods id, num the count, is_bind 1 when bound.
	/// </summary>
	public class TypeNumIsBind
	{
		public int type;
		public short num;
		public byte is_bind;
	}

	/// <summary>
	/// Yesterday's missed runs of the module id (the find-back table's module): times missed, the
	/// coin and gold costs of finding them back, and what they give.
	/// </summary>
	public class IdReward
	{
		public int id;
		public int times;
		public int coin;
		public int gold;
		public CurTypeNum[] curs;
		public TypeNumIsBind[] goods;
	}

	/// <summary>
	/// Every module's find-back; sent again after each find-back.
	/// </summary>
	public class PlayerRewardFindBackInfoResp
	{
		public IdReward[] id_reward;
	}

	/// <summary>
	/// Finds back the module id's missed runs: type 1 for coin, 2 for gold.
	/// </summary>
	public class PlayerRewardFindBackReq
	{
		public byte id;
		public byte type;
	}
}
