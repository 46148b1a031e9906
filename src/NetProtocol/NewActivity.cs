namespace NetProtocol
{
	/// <summary>
	/// Smashes the egg id (1 to 3).
	/// </summary>
	public class BreakEggReq
	{
		public byte id;
	}

	/// <summary>
	/// A reward: goodsid the goods id, goodsnum the count.
	/// </summary>
	public class RewardCfgData
	{
		public int goodsid;
		public int goodsnum;
	}

	/// <summary>
	/// The answer to a smash: the egg and what it gave.
	/// </summary>
	public class BreakEggResp
	{
		public byte id;
		public RewardCfgData goods;
	}

	/// <summary>
	/// Today's smashes used; sent again after each smash.
	/// </summary>
	public class BreakEggTimesResp
	{
		public int times;
	}

	/// <summary>
	/// A time activity: its id (the time activity table's), type (5 god armor, 6 god weapon, 7 mount
	/// soul, ...) and sub_type (the rank or times view of the type: 9 to 14), its start and end in
	/// seconds since 1970, status 2 while it runs.
	/// </summary>
	public class TimeActInfo
	{
		public int id;
		public byte type;
		public byte sub_type;
		public int start_time;
		public int end_time;
		public byte status;
	}

	/// <summary>
	/// A reward of a time activity: id the reward table's, status 0 not reached, 1 claimable, 2 claimed.
	/// </summary>
	public class TimeActivityReward
	{
		public int id;
		public byte status;
	}

	/// <summary>
	/// One time activity: what it is, the player's progress in it and its rewards; sent for each
	/// activity, again after each claim.
	/// </summary>
	public class TimeActivityInfoResp
	{
		public TimeActInfo time_act_info;
		public int process;
		public TimeActivityReward[] rewards;
	}

	/// <summary>
	/// Claims the reward reward_id of the time activity id.
	/// </summary>
	public class TimeActivityRewardReq
	{
		public int id;
		public int reward_id;
	}

	/// <summary>
	/// A reward of a cumulative activity: id the reward table's, status 1 claimable, 2 claimed.
	/// </summary>
	public class NewActivityReward
	{
		public int id;
		public byte status;
	}

	/// <summary>
	/// Cumulative top-up (type 2, amount in yuan) or spending (type 3, in gold) during the activity
	/// activity_id, its start and end in seconds since 1970, and its rewards' states; sent for each
	/// type, again after each claim.
	/// </summary>
	public class CumulativeRechargeConsumeInfo
	{
		public byte type;
		public int amount;
		public int start_time;
		public int end_time;
		public short activity_id;
		public NewActivityReward[] rewards;
	}

	/// <summary>
	/// Claims the reward reward_id of the cumulative activity of the type.
	/// </summary>
	public class AcumulativeConsumeRewardReq
	{
		public byte type;
		public byte reward_id;
		public short activity_id;
	}

	/// <summary>
	/// A growth gift: type its place, id the gift table's, state 1 claimable, 2 claimed.
	/// </summary>
	public class GrowGiftState
	{
		public byte type;
		public int id;
		public byte state;
	}

	/// <summary>
	/// The growth gifts; sent again after each claim.
	/// </summary>
	public class GrowGiftInfoResp
	{
		public GrowGiftState[] state;
	}

	/// <summary>
	/// Claims the growth gift of the type.
	/// </summary>
	public class GrowGiftGetRewardReq
	{
		public byte type;
	}

	/// <summary>
	/// A player of the weekly top-up ranking: rank (0 when off the list), name, amount topped up,
	/// VIP level and month card.
	/// </summary>
	public class WeekRankPlayerPower
	{
		public int rank;
		public string name;
		public int num;
		public byte vip;
		public int card;
	}

	/// <summary>
	/// Asks for the weekly top-up ranking: type 0 for both weeks, each answered by its own message.
	/// </summary>
	public class WeekChargeRankReq
	{
		public byte type;
	}

	/// <summary>
	/// A week's top-up ranking (type 0 this week, 1 last week) and the player's own place in it.
	/// </summary>
	public class WeekChargeRankResp
	{
		public byte type;
		public WeekRankPlayerPower[] datas;
		public WeekRankPlayerPower myRank;
	}

	/// <summary>
	/// A one-off top-up reward: id the reward table's, max the times it can still be done today,
	/// a_state its state (1 and 5 keep it from being done).
	/// </summary>
	public class ActInfo
	{
		public int id;
		public int max;
		public byte a_state;
	}

	/// <summary>
	/// The one-off top-up rewards; sent again after each top-up.
	/// </summary>
	public class SingleRechargeInfoResp
	{
		public ActInfo[] acts;
	}
}
