/*
 * Routes craft requests to CraftProxy. The notification's Type string picks one proxy request
 * method, and its Body is passed through unchanged. A Type that matches no case is ignored.
 */
using System;
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class CraftCommand : SimpleCommand
{
    public new static string NAME = "CraftCommand";

    public override void Execute(INotification notification)
    {
        // The proxy is looked up again on every Execute, so it must be registered under
        // CraftProxy.NAME before any of these notifications is sent.
        CraftProxy proxy = Facade.RetrieveProxy(CraftProxy.NAME) as CraftProxy;
        switch (notification.Type)
        {
			case "CRAFT_START_MERGE":
				proxy.requestCraft(notification.Body);
				break;
			case "CRAFT_START_AUTO_MERGE":
				proxy.requestAutoMerge(notification.Body);
				break;
			case "CRAFT_START_COMPOSE":
				proxy.requestCompose(notification.Body);
				break;
			case "CRAFT_START_STRENGTHEN":
                proxy.requestStrengthen(notification.Body);
				break;
            case "CRAFT_BUY_STRENGTHEN_CHANCE":
                proxy.requestBuyStrengthenChance(notification.Body);
                break;
            case "CRAFT_START_DECOMPOSE":
                proxy.requestDecompose(notification.Body);
                break;
            // The decompose-result and storage-check requests take no payload, so Body is not
            // forwarded for these two types.
            case "CRAFT_GET_DECOMPOSE_RESULT":
                proxy.requestGetDecomposeResult();
                break;
            case "CRAFT_CHECK_DECOMPOSE_STORAGE":
                proxy.requestCheckDecomposeStorage();
                break;
            case "CRAFT_REQ_EVOLUTION":
                proxy.requestEvolution(notification.Body);
                break;
            case "CRAFT_REQ_GRADUALE":
                proxy.requestGraduale(notification.Body);
                break;
            case "CRAFT_TRANSFER_REQ":
                proxy.reqTransfer(notification.Body);
                break;
            // REFRESH_2 maps to the first refresh/transfer step and TRANSFER_2 to the second, so
            // the case labels and the method suffixes do not pair up by number.
            case "CRAFT_REFRESH_2_REQ":
                proxy.reqRefreshTransfer_1(notification.Body);
                break;
            case "CRAFT_TRANSFER_2_REQ":
                proxy.reqRefreshTransfer_2(notification.Body);
                break;
            case "CRAFT_REFRESH_CANCEL_REQ":
                proxy.reqCancelRefresh(notification.Body);
                break;
        }
    }
}
