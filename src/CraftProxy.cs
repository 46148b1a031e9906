/*
 * Sends each craft request to the server through ProtocolManager, one method for each message id.
 * The caller's body is passed on as given. The proxy keeps no state and handles no reply. It is
 * registered with the PureMVC facade under NAME, and callers fetch it by that name.
 */
using PureMVC.Patterns;
using ZALMERIOEngine.Managers;
using NetProtocol;

/// <summary>
/// Sends the craft requests to the server, each with the body it is given.
/// </summary>
public class CraftProxy : Proxy
{
	/// <summary>
	/// CraftModule registers and removes the proxy by this key, so both follow any change to it.
	/// </summary>
	public static string NAME = "CraftProxy";

	public CraftProxy() : base(NAME) { }

	public void requestCraft(object body)
	{
		ProtocolManager.instance.SendMessage(MsgId.CRAFT_MERGE, body);
	}

	public void requestAutoMerge(object body)
	{
		ProtocolManager.instance.SendMessage(MsgId.CRAFT_AUTO_MERGE, body);
	}

	public void requestCompose(object body)
	{
		ProtocolManager.instance.SendMessage(MsgId.CRAFT_COMPOSE, body);
	}

	/// <summary>
	/// body is a GoodsStrengthenEquipReq.
	/// </summary>
	public void requestStrengthen(object body)
	{
		ProtocolManager.instance.SendMessage(MsgId.GOODS_STRENGTHEN_EQUIP, body);
	}

	/// <summary>
	/// body is a GoodsBuyStrengthenNumReq.
	/// </summary>
	public void requestBuyStrengthenChance(object body)
	{
		ProtocolManager.instance.SendMessage(MsgId.GOODS_BUY_STRENGTHEN_NUM, body);
	}

	public void requestDecompose(object body)
	{
		ProtocolManager.instance.SendMessage(MsgId.CRAFT_DECOMPOSE, body);
	}

	/// <summary>
	/// Sends no body, as does the storage check below; the message id alone names the request.
	/// </summary>
	public void requestGetDecomposeResult()
	{
		ProtocolManager.instance.SendMessage(MsgId.CRAFT_DECOMPOSE_RESULT, null);
	}

	public void requestCheckDecomposeStorage()
	{
		ProtocolManager.instance.SendMessage(MsgId.CRAFT_DECOMPOSE_STORAGE, null);
	}

	public void requestEvolution(object body)
	{
		ProtocolManager.instance.SendMessage(MsgId.CRAFT_EVOLUTION, body);
	}

	public void requestGraduale(object body)
	{
		ProtocolManager.instance.SendMessage(MsgId.CRAFT_GRADUALE, body);
	}

	public void reqTransfer(object body)
	{
		ProtocolManager.instance.SendMessage(MsgId.CRAFT_TRANSFER, body);
	}

	public void reqRefreshTransfer_1(object body)
	{
		ProtocolManager.instance.SendMessage(MsgId.CRAFT_REFRESH_TRANSFER_1, body);
	}

	public void reqRefreshTransfer_2(object body)
	{
		ProtocolManager.instance.SendMessage(MsgId.CRAFT_REFRESH_TRANSFER_2, body);
	}

	/// <summary>
	/// Sends the refresh cancel with the body the caller gives, unchanged.
	/// </summary>
	public void reqCancelRefresh(object body)
	{
		ProtocolManager.instance.SendMessage(MsgId.CRAFT_REFRESH_CANCEL, body);
	}
}
