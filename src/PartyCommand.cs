/*
 * Routes every request sent under PartyCommand.NAME to a PartyProxy method chosen by the
 * notification type, such as PARTY_KICK_MEMBER from Member. The body passes through untouched, and
 * unknown types are ignored.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class PartyCommand : SimpleCommand
{
	public static string NAME = "PartyCommand";

	public override void Execute(INotification notification)
	{
		// If no PartyProxy is registered, the as-cast yields null and any handled type throws.
		PartyProxy proxy = Facade.RetrieveProxy(PartyProxy.NAME) as PartyProxy;
		switch (notification.Type)
		{
			case "PARTY_CREATE_PARTY":
				proxy.CreateParty();
				break;
			case "PARTY_INVITE_TARGET":
				proxy.InviteTarget(notification.Body);
				break;
			case "PARTY_REPLY_INVITE":
				proxy.ReplyInvite(notification.Body);
				break;
			case "PARTY_REPLY_APPLY_TEAM":
				proxy.ReplyApply(notification.Body);
				break;
			case "PARTY_APPLY_TEAM":
				proxy.ApplyTeam(notification.Body);
				break;
			case "PARTY_QUIT_PARTY":
				proxy.QuitParty();
				break;
			case "PARTY_KICK_MEMBER":
				proxy.KickMember(notification.Body);
				break;
			case "PARTY_ASSIGN_LEADER":
				proxy.AssignLeader(notification.Body);
				break;
			case "PARTY_RANDOM_JOIN":
				proxy.RandomJoin();
				break;
			case "PARTY_NEAR_PLAYER_LIST":
				// The body must be a boxed int, or the unboxing cast throws.
				proxy.GetNearPlayerList((int)notification.Body);
				break;
			case "PARTY_NEAR_PLAYER_SENCE_POSITION":
				proxy.GetNearPlayeScenePosition(notification.Body);
				break;
			default:
				break;
		}
	}
}
