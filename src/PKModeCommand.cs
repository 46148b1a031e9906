/*
 * Handles notifications sent under PKModeCommand.NAME: a PKMODE_CHANGE_MODE type passes the body
 * to PKModeProxy.ChangePKMode, and any other type does nothing.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class PKModeCommand : SimpleCommand
{
	public static string NAME = "PKModeCommand";

	public override void Execute(INotification notification)
	{
	    PKModeProxy proxy = Facade.RetrieveProxy(PKModeProxy.NAME) as PKModeProxy;
	    switch (notification.Type)
		{
			case "PKMODE_CHANGE_MODE":
				proxy.ChangePKMode(notification.Body);
				break;

			default:
				break;
		}
	}
}
