using System.Collections.Generic;
using NetProtocol;
using ZALMERIOEngine.Managers;

/// <summary>
/// The local player's team as the server last sent it, shown on the team panel while it shows, with
/// each member's details asked for (13004); and the team's invites and requests to join, each a
/// PartyCall on the UI layer.
/// </summary>
public class PartyManager : ManagerTemplate<PartyManager>
{
	private const string PARTY_CALL = "UI/Prefab/Party/PartyCall";

	public PlayerTeamInfoResp teaminfo = new PlayerTeamInfoResp();

	/// <summary>
	/// The details of the members that came since the last query.
	/// </summary>
	private List<PlayerGetOtherPlayerInfoResp> membersInfo = new List<PlayerGetOtherPlayerInfoResp>();

	protected override void OnInit()
	{
		ProtocolManager.instance.AddProtocolListent(MsgId.TEAM_INFO, OnTeamInfo);
		ProtocolManager.instance.AddProtocolListent(MsgId.TEAM_INVITE, OnInvite);
		ProtocolManager.instance.AddProtocolListent(MsgId.TEAM_APPLY, OnApply);
		ProtocolManager.instance.AddProtocolListent(13004, OnMemberInfo);
	}

	/// <summary>
	/// The team panel's list while the panel shows, else null.
	/// </summary>
	private MemberList memberList
	{
		get
		{
			Panel panel = ManagerTemplate<UIManager>.instance.getPanel(PartyPanel.PATH);
			return panel == null ? null : panel.GetComponent<MemberList>();
		}
	}

	private void OnTeamInfo(params object[] args)
	{
		PlayerTeamInfoResp resp = args[1] as PlayerTeamInfoResp;
		if ((int)args[0] != 0 || resp == null)
			return;
		teaminfo = resp;
		if (memberList != null)
			memberList.RefreshMemberList(teaminfo.members);
	}

	private void OnInvite(params object[] args)
	{
		PlayerTeamInviteResp resp = args[1] as PlayerTeamInviteResp;
		if ((int)args[0] == 0 && resp != null)
			Call(PartyMessage.MessageType.Invite, resp.team_id, 0);
	}

	private void OnApply(params object[] args)
	{
		PlayerTeamPetitionResp resp = args[1] as PlayerTeamPetitionResp;
		if ((int)args[0] == 0 && resp != null)
			Call(PartyMessage.MessageType.Apply, 0, resp.player_id);
	}

	private void Call(PartyMessage.MessageType type, long teamId, long playerId)
	{
		PartyCall call = Pool.Get(PARTY_CALL, Scene.Instance.uiLayer).GetComponent<PartyCall>();
		call.callType = type;
		call.call_team_id = teamId;
		call.call_player_id = playerId;
	}

	/// <summary>
	/// Asks for the details of each member; the replies go to the team panel's list as they come.
	/// </summary>
	public void QueryMemberInfo()
	{
		membersInfo.Clear();
		foreach (PlayerTeamMemberInfo member in teaminfo.members)
		{
			PlayerGetOtherPlayerInfoReq req = new PlayerGetOtherPlayerInfoReq();
			req.id = member.id;
			ProtocolManager.instance.SendMessage(13004, req);
		}
	}

	/// <summary>
	/// Replies for players outside the team are PlayerManager's.
	/// </summary>
	private void OnMemberInfo(params object[] args)
	{
		PlayerGetOtherPlayerInfoResp resp = args[1] as PlayerGetOtherPlayerInfoResp;
		if ((int)args[0] != 0 || resp == null || teaminfo.members == null || !teaminfo.members.Exists(e => e.id == resp.player_info.id))
			return;
		membersInfo.RemoveAll(e => e.player_info.id == resp.player_info.id);
		membersInfo.Add(resp);
		if (memberList != null)
			memberList.UpdateMembersInfo(membersInfo);
	}
}
