using NetProtocol;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using ZALMERIOEngine.Managers;

/// <summary>
/// The activities' requests, by the notification's type: ACTIVITY_GET_WIFI_REWARD takes the Wi-Fi
/// bonus (no body); NEW_GET_ACCUMULATION_REWARD claims a cumulative top-up or spending reward (the
/// body is the AcumulativeConsumeRewardReq); GROW_GIFT_GET_REWARD claims a growth gift (the body is
/// its type).
/// </summary>
public class ActivityCommand : SimpleCommand
{
	public static string NAME = typeof(ActivityCommand).Name;

	public override void Execute(INotification notification)
	{
		switch (notification.Type)
		{
			case "ACTIVITY_GET_WIFI_REWARD":
				ProtocolManager.instance.SendMessage(MsgId.WIFI_REWARD_GET, null);
				break;
			case "NEW_GET_ACCUMULATION_REWARD":
				ProtocolManager.instance.SendMessage(MsgId.CUMULATIVE_REWARD, notification.Body);
				break;
			case "GROW_GIFT_GET_REWARD":
				GrowGiftGetRewardReq req = new GrowGiftGetRewardReq();
				req.type = (byte)notification.Body;
				ProtocolManager.instance.SendMessage(MsgId.GROW_GIFT_REWARD, req);
				break;
		}
	}
}
