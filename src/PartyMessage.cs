/*
 * A party request popup that PartyCall spawns and fills with a type and ids; accept and decline
 * send the matching reply through PartyCommand, then destroy the popup. Invite replies carry
 * msg_team_id and apply replies carry msg_player_id. Assign, Kick and None types send nothing and
 * leave the popup open.
 */
using UnityEngine;

using PureMVC.Interfaces;
using PureMVC.Patterns;

using NetProtocol;

public class PartyMessage : MonoBehaviour 
{
    public enum MessageType
    {
        None,
        Invite,
        Apply,
        Assign,
        Kick
    }

    public MessageType type = MessageType.None;

    public long msg_team_id;
    public long msg_player_id;

    /// <summary>
    /// agree_or_reject is 1 for accept and 0 for decline in all four reply methods.
    /// </summary>
    public void OnClickAccept()
    {
        switch (type)
        {
            case MessageType.Invite:
                InviteAccept();
                break;
            case MessageType.Apply:
                ApplyAccept();
                break;
            default:
                break;
        }
    }

    void InviteAccept()
    {
        PlayerRespondInviteReq req = new PlayerRespondInviteReq();
        req.agree_or_reject = 1;
        req.team_id = msg_team_id;

        // PartyCommand maps PARTY_REPLY_INVITE to PartyProxy.ReplyInvite with this request.
        Facade.Instance.SendNotification(PartyCommand.NAME, req, "PARTY_REPLY_INVITE");

        Destroy(this.gameObject);
    }


    void ApplyAccept()
    {
        PlayerRespondPetitionReq req = new PlayerRespondPetitionReq();
        req.agree_or_reject = 1;
        req.player_id = msg_player_id;
        // PARTY_REPLY_APPLY_TEAM goes to PartyProxy.ReplyApply; this request carries msg_player_id
        // rather than a team id.
        Facade.Instance.SendNotification(PartyCommand.NAME, req, "PARTY_REPLY_APPLY_TEAM");

        Destroy(this.gameObject);
    }

    public void OnClickDecline()
    {
        switch (type)
        {
            case MessageType.Invite:
                InviteDecline();
                break;
            case MessageType.Apply:
                ApplyDecline();
                break;
            default:
                break;
        }
    }

    void InviteDecline()
    {
        PlayerRespondInviteReq req = new PlayerRespondInviteReq();
        req.agree_or_reject = 0;
        req.team_id = msg_team_id;

        Facade.Instance.SendNotification(PartyCommand.NAME, req, "PARTY_REPLY_INVITE");

        Destroy(this.gameObject);
    }


    void ApplyDecline()
    {
        PlayerRespondPetitionReq req = new PlayerRespondPetitionReq();
        req.agree_or_reject = 0;
        req.player_id = msg_player_id;
        Facade.Instance.SendNotification(PartyCommand.NAME, req, "PARTY_REPLY_APPLY_TEAM");

        Destroy(this.gameObject);
    }
}
