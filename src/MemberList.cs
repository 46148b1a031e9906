/*
 * Spreads a team roster over a fixed leader slot and a list of member slots, then pairs later
 * per-player replies with slots by player id. RefreshMemberList clears every slot, fills them and
 * asks PartyManager to query member details. UpdateMembersInfo and UpdateMembersOutLook reset all
 * slots before applying matches, so a slot with no matching reply ends up empty.
 */
using System.Collections.Generic;

using UnityEngine;

using PureMVC.Interfaces;
using PureMVC.Patterns;
using ZALMERIOEngine.Managers;
using NetProtocol;

public class MemberList : MonoBehaviour
{
	public Member Leader;
	public List<Member> Members;

	List<PlayerTeamMemberInfo> memberList = new List<PlayerTeamMemberInfo>();
	
	public void RefreshMemberList(List<PlayerTeamMemberInfo> memberinfo)
	{
		if (memberinfo == null)
		{
			ClearPartyInfo();
			return;
		}

		// Clearing also replaces memberList, so entries from an earlier roster never carry over.
		ClearPartyInfo();

		// Entries with a position other than Leader or Member are skipped; if several entries are
		// Leader, the last one stays in the slot.
		foreach (PlayerTeamMemberInfo item in memberinfo)
		{
			switch (item.position)
			{
				case (byte)Member.MemberPlace.Leader:
					Leader.memberInfo = item;
					Leader.UpdateInfo();
					break;
				case (byte)Member.MemberPlace.Member:
					memberList.Add(item);
					break;
				default:
					break;
			}
		}

		if (memberList.Count > 0)
		{
			// Members are placed in roster order, so Members needs at least as many slots as there
			// are Member entries; for example, three entries fill Members[0] to Members[2].
			for (int i = 0; i < memberList.Count; i++)
			{
				Members[i].memberInfo = memberList[i];
				Members[i].UpdateInfo();
			}
		}

		ManagerTemplate<PartyManager>.instance.QueryMemberInfo();
	}

	public void ClearPartyInfo()
	{
		Leader.memberInfo = null;
		Leader.UpdateInfo();
		Leader.UpdateOutLook(null);
		foreach (Member item in Members)
		{
			item.memberInfo = null;
			item.UpdateInfo();
			item.UpdateOutLook(null);
		}

		memberList = new List<PlayerTeamMemberInfo>();
	}
	
	public void UpdateMembersInfo(List<PlayerGetOtherPlayerInfoResp> membersInfoList)
	{
		Leader.UpdateMemberInfo(null);
		foreach (Member member in Members)
		{
			member.UpdateMemberInfo(null);
		}

		if (membersInfoList != null)
		{
			// The leader lookup reads Leader.memberInfo.id for each entry, so it expects the
			// leader slot to be filled whenever the list has entries.
			PlayerGetOtherPlayerInfoResp leaderInfo = membersInfoList.Find((e) =>
			{
				return e.player_info.id == Leader.memberInfo.id;
			});

			if (leaderInfo != null)
			{
				Leader.UpdateMemberInfo(leaderInfo);
			}

			foreach (Member item in Members)
			{
				if (item.memberInfo != null)
				{
					PlayerGetOtherPlayerInfoResp info = membersInfoList.Find((e) =>
					{
						return e.player_info.id == item.memberInfo.id;
					});
					if (info != null)
					{
						item.UpdateMemberInfo(info);
					}
				}
			}
		}

	}

	public void UpdateMembersOutLook(List<PlayerImageQueryResp> membersLook)
	{
		Leader.UpdateOutLook(null);
		foreach (Member member in Members)
		{
			member.UpdateOutLook(null);
		}

		if (membersLook != null)
		{
			PlayerImageQueryResp leaderLook = membersLook.Find((e) =>
			{
				return e.id == Leader.memberInfo.id;
			});
			if (leaderLook != null)
			{
				Leader.UpdateOutLook(new List<OutlookPopertyList>(leaderLook.outlook));
			}

			foreach (Member item in Members)
			{
				if (item.memberInfo != null)
				{
					PlayerImageQueryResp look = membersLook.Find((e) =>
					{
						return e.id == item.memberInfo.id;
					});
					if (look != null)
					{
						item.UpdateOutLook(new List<OutlookPopertyList>(look.outlook));
					}
				}
			}
		}
	}
}
