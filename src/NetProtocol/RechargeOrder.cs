namespace NetProtocol
{
	/// <summary>
	/// The server's order for a purchase: pay_param is the JSON of the pay parameters (PayParam).
	/// </summary>
	public class ResponseRechargeOrderResp
	{
		public string pay_param;
	}
}
