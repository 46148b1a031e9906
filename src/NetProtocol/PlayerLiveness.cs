using System.Collections.Generic;

namespace NetProtocol
{
	/// <summary>
	/// A liveness task's progress today: src done of dest.
	/// </summary>
	public class PlayerLivenessTaskInfo
	{
		public int id;
		public int src;
		public int dest;
	}

	/// <summary>
	/// A liveness reward box: status 0 not reached, 1 can be claimed, 2 claimed.
	/// </summary>
	public class PlayerLivenessRewardInfo
	{
		public byte status;
	}

	/// <summary>
	/// Today's liveness points, the tasks' progress and the reward boxes in order (box 1 first);
	/// sent again after each change and each claim.
	/// </summary>
	public class PlayerLivenessInfoResp
	{
		public int liveness;
		public List<PlayerLivenessTaskInfo> tasks = new List<PlayerLivenessTaskInfo>();
		public List<PlayerLivenessRewardInfo> rewards = new List<PlayerLivenessRewardInfo>();
	}
}
