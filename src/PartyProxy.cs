using NetProtocol;
using PureMVC.Patterns;
using ZALMERIOEngine.Managers;

/// <summary>
/// Sends the team requests to the server, each with the body PartyCommand is given.
/// </summary>
public class PartyProxy : Proxy
{
	public static string NAME = "PartyProxy";

	public PartyProxy() : base(NAME) { }

	public void CreateParty()
	{
		ProtocolManager.instance.SendMessage(MsgId.TEAM_CREATE, null);
	}

	public void InviteTarget(object body)
	{
		ProtocolManager.instance.SendMessage(MsgId.TEAM_INVITE, body);
	}

	/// <summary>
	/// body is a PlayerRespondInviteReq.
	/// </summary>
	public void ReplyInvite(object body)
	{
		ProtocolManager.instance.SendMessage(MsgId.TEAM_REPLY_INVITE, body);
	}

	/// <summary>
	/// body is a PlayerRespondPetitionReq.
	/// </summary>
	public void ReplyApply(object body)
	{
		ProtocolManager.instance.SendMessage(MsgId.TEAM_REPLY_APPLY, body);
	}

	public void ApplyTeam(object body)
	{
		ProtocolManager.instance.SendMessage(MsgId.TEAM_APPLY, body);
	}

	public void QuitParty()
	{
		ProtocolManager.instance.SendMessage(MsgId.TEAM_QUIT, null);
	}

	/// <summary>
	/// body is a PlayerKickTeamReq.
	/// </summary>
	public void KickMember(object body)
	{
		ProtocolManager.instance.SendMessage(MsgId.TEAM_KICK, body);
	}

	/// <summary>
	/// body is a PlayerAppointTeamerReq.
	/// </summary>
	public void AssignLeader(object body)
	{
		ProtocolManager.instance.SendMessage(MsgId.TEAM_APPOINT, body);
	}

	public void RandomJoin()
	{
		ProtocolManager.instance.SendMessage(MsgId.TEAM_RANDOM_JOIN, null);
	}

	public void GetNearPlayerList(int page)
	{
		PlayerNearListReq req = new PlayerNearListReq();
		req.page = page;
		ProtocolManager.instance.SendMessage(MsgId.TEAM_NEAR_LIST, req);
	}

	public void GetNearPlayeScenePosition(object body)
	{
		ProtocolManager.instance.SendMessage(MsgId.TEAM_NEAR_POSITION, body);
	}
}
