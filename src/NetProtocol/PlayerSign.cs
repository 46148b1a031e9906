using System.Collections.Generic;

namespace NetProtocol
{
	/// <summary>
	/// The week's sign-in: the days signed (1 Monday to 7 Sunday) and the milestones claimed (3, 5
	/// and 7 signed days). Sent when the player signs, makes up a day or claims a milestone.
	/// </summary>
	public class PlayerSignInfoResp
	{
		public List<byte> sign_days = new List<byte>();
		public List<byte> award_days = new List<byte>();
	}

	/// <summary>
	/// Signs today.
	/// </summary>
	public class PlayerSignReq
	{
	}

	/// <summary>
	/// Makes up a past day of this week, 1 Monday to 7 Sunday.
	/// </summary>
	public class PlayerSignPastReq
	{
		public byte day_of_week;
	}

	/// <summary>
	/// Claims the milestone of day_count signed days.
	/// </summary>
	public class PlayerSignAwardReq
	{
		public byte day_count;
	}

	/// <summary>
	/// An activation code for its gift.
	/// </summary>
	public class PlayerCdkeyReq
	{
		public string cdk;
	}

	/// <summary>
	/// Claims the liveness reward box index, from 1.
	/// </summary>
	public class PlayerLivenessRewardReq
	{
		public byte index;
	}
}
