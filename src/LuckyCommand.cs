using NetProtocol;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using ZALMERIOEngine.Managers;

/// <summary>
/// Sends the lucky draw request; the body of "lucky_req" is the draw config id.
/// </summary>
public class LuckyCommand : SimpleCommand
{
	public static string NAME = "LuckyCommand";

	public override void Execute(INotification notification)
	{
		switch (notification.Type)
		{
			case "lucky_req":
				PlayerLuckyReq req = new PlayerLuckyReq();
				req.type = (int)notification.Body;
				ProtocolManager.instance.SendMessage(MsgId.PLAYER_LUCKY, req);
				break;
		}
	}
}
