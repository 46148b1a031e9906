/*
 * Drives one party slot: MemberList sets memberInfo and calls UpdateInfo for name, career, level
 * and marks, then UpdateMemberInfo and UpdateOutLook add power, guild and the role model. Clicks
 * become PureMVC notifications, either a selection note or a PartyCommand with a request body. A
 * null memberInfo means an empty slot. A non-null list given to UpdateOutLook, directly or through
 * UpdateMemberInfo, still reads memberInfo.
 */
using System.Collections.Generic;

using UnityEngine;

using ZALMERIOEngine.Managers;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using NetProtocol;

public class Member : MonoBehaviour 
{
	/// <summary>
	/// These values match team_pos and the member position byte. MemberList compares position
	/// against them, and UpdateInfo casts team_pos to this type.
	/// </summary>
	public enum MemberPlace
	{
		None = 0,
		Leader,
		Member
	}


	public MemberPlace pos;
	public GameObject Info, Function;
	public UIImageButton btnKickMember;
	public RollNumController memberPower;
	public GameObject powerPlace;
	public PlayerTeamMemberInfo memberInfo;
	public UILabel memberName,memberJob,memberLV;
	public GameObject PlaceMark, LeaderMark;
	public RoleEquipView roleOutLook;
	public GameObject GuildInfo;
	public UILabel txtGuildName,txtPower;
	public UIButton btnSelect;

    public bool isAway = false;

	/// <summary>
	/// btnSelect must be assigned because its listener is set unconditionally; btnKickMember is
	/// optional and stays unwired when absent.
	/// </summary>
	void Start()
	{
		Pool.GetComponent<UIEventListener>(btnSelect).onClick = OnClickbtnSelect;

		if (btnKickMember != null)
		{
			Pool.GetComponent<UIEventListener>(btnKickMember).onClick = OnClickbtnKickMember;
		}
	}

	/// <summary>
	/// An empty slot and the local player's own slot both raise PARTY_SELECT_SELF with no body. Any
	/// other member raises PARTY_SELECT_MEMBER carrying its PlayerTeamMemberInfo.
	/// </summary>
	void OnClickbtnSelect(GameObject go)
	{
		JZLog.Log("------ OnClickbtnSelect ------", string.Empty);
		if (memberInfo != null)
		{
			if (memberInfo.id != PlayerManager.me.id)
			{
				Facade.Instance.SendNotification("PARTY_SELECT_MEMBER", memberInfo);
			}
			else if (memberInfo.id == PlayerManager.me.id)
			{
				Facade.Instance.SendNotification("PARTY_SELECT_SELF");
			}
		}
		else
		{
			Facade.Instance.SendNotification("PARTY_SELECT_SELF");
		}
	}

	public void OnClickAssignLeader()
	{
		if (memberInfo != null)
		{
			PlayerAppointTeamerReq body = new PlayerAppointTeamerReq();
			body.player_id = memberInfo.id;

			// The third argument is the notification type, which PartyCommand switches on to call
			// PartyProxy.AssignLeader with this body.
			Facade.Instance.SendNotification(PartyCommand.NAME, body, "PARTY_ASSIGN_LEADER");
		}
	}

	void OnClickbtnKickMember(GameObject go)
	{
		if (memberInfo != null)
		{
			PlayerKickTeamReq body = new PlayerKickTeamReq();
			body.player_id = memberInfo.id;

			Facade.Instance.SendNotification(PartyCommand.NAME, body, "PARTY_KICK_MEMBER");
		}
	}

	/// <summary>
	/// LeaderMark is only switched on when the slot is filled and only switched off when it is
	/// empty, so a filled leader slot keeps it lit until cleared.
	/// </summary>
	public void UpdateInfo()
	{
		if (memberInfo != null)
		{
			if (pos == MemberPlace.Leader && LeaderMark != null)
			{
				LeaderMark.SetActive(true);
			}

            memberName.text = memberInfo.name;
			// Career values other than the three shown leave the previous job text in place.
			switch (memberInfo.career)
			{
                case (int)Career.Warrior:
                    memberJob.text = "战士";
                    break;
                case (int)Career.Magican:
                    memberJob.text = "法师";
                    break;
                case (int)Career.Daoshi:
                    memberJob.text = "道士";
                    break;
				default:
					break;
			}
            memberLV.text = "LV" + memberInfo.level.ToString();
            // Function shows only when the local player's own team_pos is Leader, whichever member
            // this slot holds.
            MemberPlace selfpos = (MemberPlace)ManagerTemplate<PartyManager>.instance.teaminfo.team_pos;
            if (PlaceMark != null)
            {
                // PlaceMark shows when the member's scene_id differs from the loaded map's
                // sceneId.
                if (memberInfo.scene_id != ManagerTemplate<MapSceneManager>.instance.getCurMapInfo().sceneId)
                {
                    PlaceMark.SetActive(true);
                }
                else
                {
                    PlaceMark.SetActive(false);
                }
            }
			
			if (Function != null)
			{
				switch (selfpos)
				{
					case MemberPlace.Leader:
						{
							Function.SetActive(true);
						} break;
					default:
						{
							Function.SetActive(false);
						} break;
				}
			}
		}
		else
		{
			if (pos == MemberPlace.Leader && LeaderMark != null)
			{
				LeaderMark.SetActive(false);
			}
			memberName.text = string.Empty;
			memberJob.text = string.Empty;
			memberLV.text = string.Empty;
			// PlaceMark, powerPlace and GuildInfo are used here without a null check, so every
			// slot needs them assigned.
			PlaceMark.SetActive(false);

			if (Function != null)
			{
				Function.SetActive(false);
			}

			powerPlace.SetActive(false);
			txtPower.text = string.Empty;
			GuildInfo.SetActive(false);
		}
	}

	public void UpdateMemberInfo(PlayerGetOtherPlayerInfoResp info)
	{
		if (info != null)
		{
			UpdateOutLook(new List<OutlookPopertyList>(info.player_info.outlook_property));
			// Every refresh hides the power place first, so it shows again with the power.
			powerPlace.SetActive(true);
			txtPower.text = info.player_info.power.ToString();

			//公会
			if (info.player_info.guild_id != 0L)
			{
				GuildInfo.SetActive(true);
				txtGuildName.text = info.player_info.guild_name;
			}
			else
			{
				GuildInfo.SetActive(false);
			}
		}
		else
		{
			powerPlace.SetActive(false);
			txtPower.text = string.Empty;
		}
	}

	public void UpdateOutLook(List<OutlookPopertyList> outlooklist)
	{
		if (outlooklist != null)
		{
			roleOutLook.UpdateRoleView(outlooklist, memberInfo.career, memberInfo.sex);
		}
		else
		{
			roleOutLook.ClearRoleView();
		}
	}
}
