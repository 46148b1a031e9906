/// <summary>
/// Integer codes for accumulative activity kinds, recharge and consume.
/// </summary>
internal class ActivityConstant
{
	public const int ACCUMULATIVEACT_RECHARGE = 2;
	public const int ACCUMULATIVEACT_CONSUME = 3;
}
