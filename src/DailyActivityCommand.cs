using NetProtocol;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using ZALMERIOEngine.Managers;

/// <summary>
/// The daily activities' requests, by the notification's type: TAKE_ONLINE_ITEM claims an online
/// reward tier (body an OnlineRewardGetReq).
/// </summary>
public class DailyActivityCommand : SimpleCommand
{
	public static string NAME = typeof(DailyActivityCommand).Name;

	public override void Execute(INotification notification)
	{
		switch (notification.Type)
		{
			case "TAKE_ONLINE_ITEM":
				ProtocolManager.instance.SendMessage(MsgId.ONLINE_REWARD_GET, (OnlineRewardGetReq)notification.Body);
				break;
		}
	}
}
