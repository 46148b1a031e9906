using NetProtocol;
using ZALMERIOEngine.Managers;

/// <summary>
/// Top-ups: the server makes the order, and billing belongs to the platform's Android side.
/// </summary>
public class RechargeManager : ManagerTemplate<RechargeManager>
{
	protected override void OnInit()
	{
		ProtocolManager.instance.AddProtocolListent(MsgId.RECHARGE_ORDER, OnRechargeOrder);
	}

	/// <summary>
	/// Asks the server for the order of a top-up of amount fen. Only the Android side takes the
	/// payment, and nothing here marks it paid.
	/// </summary>
	public void RechargeRmb(int amount)
	{
		RequestRechargeOrderReq req = new RequestRechargeOrderReq();
		req.amount = amount;
		ProtocolManager.instance.SendMessage(MsgId.RECHARGE_ORDER, req);
	}

	/// <summary>
	/// The server's order goes to the platform as its pay parameters; a platform that gives none
	/// stops there.
	/// </summary>
	private void OnRechargeOrder(params object[] args)
	{
		if ((int)args[0] != 0)
			return;
		ResponseRechargeOrderResp resp = args[1] as ResponseRechargeOrderResp;
		PayParam payParam = ManagerTemplate<SDKManager>.instance.FillPayParam(resp);
		if (payParam == null)
			return;
		OrderResult order = new OrderResult();
		order.data = resp.order_id;
		ManagerTemplate<SDKManager>.instance.OpenPay(payParam, order);
	}
}
