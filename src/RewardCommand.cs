using NetProtocol;
using PureMVC.Interfaces;
using PureMVC.Patterns;

/// <summary>
/// Hands each reward request to the proxy by the notification type; the body is the request, none
/// for signing today.
/// </summary>
public class RewardCommand : SimpleCommand
{
	public static string NAME = "RewardCommand";

	public override void Execute(INotification notification)
	{
		RewardProxy proxy = Facade.RetrieveProxy(RewardProxy.NAME) as RewardProxy;
		switch (notification.Type)
		{
			case "REWARD_QIANDAO":
				proxy.signToday();
				break;
			case "REWARD_BUQIAN":
				proxy.signPast((PlayerSignPastReq)notification.Body);
				break;
			case "REWARD_LINJIANG":
				proxy.takeSignAward((PlayerSignAwardReq)notification.Body);
				break;
			case "REWARD_CDK":
				proxy.sendCdkey((PlayerCdkeyReq)notification.Body);
				break;
			case "REWARD_VITALITY":
				proxy.takeLivenessReward((PlayerLivenessRewardReq)notification.Body);
				break;
		}
	}
}
