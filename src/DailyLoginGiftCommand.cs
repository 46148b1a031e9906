using NetProtocol;
using PureMVC.Interfaces;
using PureMVC.Patterns;

/// <summary>
/// Routes login-gift notifications by their type: the server gift data request and TAKE_ITEM.
/// </summary>
public class DailyLoginGiftCommand : SimpleCommand {
	public static string NAME = typeof(DailyLoginGiftCommand).Name;
	public override void Execute(INotification notification)
	{
		DailyLoginGiftProxy dailyLoginGiftProxy = Facade.RetrieveProxy(DailyLoginGiftProxy.NAME) as DailyLoginGiftProxy;
		switch (notification.Type)
		{
			case DailyLoginGiftNotes.DAILYLOGIN_GET_SERVER_GIFT_DATA:
			dailyLoginGiftProxy.getServerGiftData(new PlayerLoginRewardDataReq());
			break;
			case DailyLoginGiftNotes.TAKE_ITEM:
			// The body must be a PlayerLoginRewardReq or the cast throws.
			dailyLoginGiftProxy.takeItem((PlayerLoginRewardReq)notification.Body);
			break;
		}
	}
}
