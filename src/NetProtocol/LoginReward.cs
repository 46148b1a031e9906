namespace NetProtocol
{
	/// <summary>
	/// Asks for the daily login gifts' state.
	/// </summary>
	public class PlayerLoginRewardDataReq
	{
	}

	/// <summary>
	/// Claims the gift of the day index (the gift table's id).
	/// </summary>
	public class PlayerLoginRewardReq
	{
		public byte index;
	}

	/// <summary>
	/// One day of the daily login gifts: status 0 not yet claimable, 1 claimable, 2 claimed; spree 1
	/// for a special day; day counts from 1.
	/// </summary>
	public class PlayerLoginRewardDataInfo
	{
		public byte status;
		public byte spree;
		public short day;
	}

	/// <summary>
	/// Every day of the daily login gifts, in day order; sent again after each claim.
	/// </summary>
	public class PlayerLoginRewardDataResp
	{
		public PlayerLoginRewardDataInfo[] login_reward_data;
	}
}
