using System.Collections.Generic;

namespace NetProtocol
{
	/// <summary>
	/// A skill of the player: its stage, level (0 before it is activated) and experience toward the
	/// next level.
	/// </summary>
	public class SkillInfo
	{
		public int skill_id;
		public int skill_stage;
		public int skill_level;
		public int skill_exp;
	}

	/// <summary>
	/// Every skill of the player; the server sends it again after each activation or level-up.
	/// </summary>
	public class SkillListResp
	{
		public List<SkillInfo> skills;
	}

	/// <summary>
	/// Activates the skill with the goods its activation costs.
	/// </summary>
	public class ActiveSkillReq
	{
		public int skill_id;
	}

	/// <summary>
	/// num goods of the bag's stack gid.
	/// </summary>
	public class GidNum
	{
		public long gid;
		public short num;
	}

	/// <summary>
	/// Levels the skill up with the experience of the given bag stacks.
	/// </summary>
	public class UplvSkillReq
	{
		public int skill_id;
		public GidNum[] equip_ids;
	}
}
