/*
 * Sends each reward request to the server through ProtocolManager under its own MsgId.
 * RewardCommand picks which method to call by the notification type. Nothing here reads the
 * server's answers.
 */
using NetProtocol;
using PureMVC.Patterns;
using ZALMERIOEngine.Managers;

/// <summary>
/// Sends the sign-in, milestone, activation code and liveness reward requests to the server.
/// </summary>
public class RewardProxy : Proxy
{
	public static string NAME = "RewardProxy";

	public RewardProxy() : base(NAME)
	{
	}

	public void signToday()
	{
		// Signing today carries no fields, so the request is built here instead of being passed
		// in.
		ProtocolManager.instance.SendMessage(MsgId.SIGN, new PlayerSignReq());
	}

	public void signPast(PlayerSignPastReq req)
	{
		ProtocolManager.instance.SendMessage(MsgId.SIGN_PAST, req);
	}

	public void takeSignAward(PlayerSignAwardReq req)
	{
		ProtocolManager.instance.SendMessage(MsgId.SIGN_AWARD, req);
	}

	public void sendCdkey(PlayerCdkeyReq req)
	{
		ProtocolManager.instance.SendMessage(MsgId.CDKEY, req);
	}

	public void takeLivenessReward(PlayerLivenessRewardReq req)
	{
		ProtocolManager.instance.SendMessage(MsgId.LIVENESS_REWARD, req);
	}
}
