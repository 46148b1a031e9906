/// <summary>
/// Top-ups: billing belongs to the platform's Android side.
/// </summary>
public class RechargeManager : ManagerTemplate<RechargeManager>
{
	/// <summary>
	/// Asks the platform to bill a top-up of amount fen. Only the Android side takes the payment, and
	/// nothing here marks it paid.
	/// </summary>
	public void RechargeRmb(int amount)
	{
		PayParam payParam = new PayParam();
		payParam.m = amount;
		payParam.at = 1;
		ManagerTemplate<SDKManager>.instance.OpenPay(payParam, new OrderResult());
	}
}
