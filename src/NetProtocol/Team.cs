using System.Collections.Generic;

namespace NetProtocol
{
	/// <summary>
	/// A team member: career 100, 200 or 300; sex as PlayerManager.SEX; position 1 the leader, 2 a
	/// member; scene_id the map the member is on.
	/// </summary>
	public class PlayerTeamMemberInfo
	{
		public long id;
		public string name;
		public short career;
		public byte sex;
		public short level;
		public int scene_id;
		public byte position;
	}

	/// <summary>
	/// The local player's team, sent again after each change: team_pos is the local player's
	/// position in it (0 without a team, 1 leader, 2 member).
	/// </summary>
	public class PlayerTeamInfoResp
	{
		public byte team_pos;
		public List<PlayerTeamMemberInfo> members;
	}

	/// <summary>
	/// An invite of the local player to the team team_id.
	/// </summary>
	public class PlayerTeamInviteResp
	{
		public long team_id;
	}

	/// <summary>
	/// The player player_id asks to join the local player's team.
	/// </summary>
	public class PlayerTeamPetitionResp
	{
		public long player_id;
	}

	/// <summary>
	/// Answers an invite: agree_or_reject 1 agrees, 0 rejects.
	/// </summary>
	public class PlayerRespondInviteReq
	{
		public byte agree_or_reject;
		public long team_id;
	}

	/// <summary>
	/// Answers a request to join: agree_or_reject 1 agrees, 0 rejects.
	/// </summary>
	public class PlayerRespondPetitionReq
	{
		public byte agree_or_reject;
		public long player_id;
	}

	public class PlayerKickTeamReq
	{
		public long player_id;
	}

	/// <summary>
	/// Makes player_id the leader.
	/// </summary>
	public class PlayerAppointTeamerReq
	{
		public long player_id;
	}

	/// <summary>
	/// A page of the players near the local player.
	/// </summary>
	public class PlayerNearListReq
	{
		public int page;
	}

	/// <summary>
	/// The look of the player id.
	/// </summary>
	public class PlayerImageQueryResp
	{
		public long id;
		public OutlookPopertyList[] outlook;
	}
}
