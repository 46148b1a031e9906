using NetProtocol;
using PureMVC.Interfaces;
using PureMVC.Patterns;

/// <summary>
/// Routes login-gift notifications by their type; only TAKE_ITEM is handled here.
/// </summary>
public class DailyLoginGiftCommand : SimpleCommand {
	public static string NAME = typeof(DailyLoginGiftCommand).Name;
	public override void Execute(INotification notification)
	{
		DailyLoginGiftProxy dailyLoginGiftProxy = Facade.RetrieveProxy(DailyLoginGiftProxy.NAME) as DailyLoginGiftProxy;
		switch (notification.Type)
		{
			case DailyLoginGiftNotes.TAKE_ITEM:
			// The body must be a PlayerLoginRewardReq or the cast throws.
			dailyLoginGiftProxy.takeItem((PlayerLoginRewardReq)notification.Body);
			break;
		}
	}
}
