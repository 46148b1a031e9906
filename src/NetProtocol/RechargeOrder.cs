namespace NetProtocol
{
	/// <summary>
	/// Asks the server for the order of a top-up of amount fen.
	/// </summary>
	public class RequestRechargeOrderReq
	{
		public int amount;
	}

	/// <summary>
	/// The server's order for a purchase: pay_param is the JSON of the pay parameters (PayParam),
	/// order_id the id of the order the server made.
	/// </summary>
	public class ResponseRechargeOrderResp
	{
		public string pay_param;
		public string order_id;
	}
}
