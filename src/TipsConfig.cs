/// <summary>
/// Integer tip ids for trade screen actions, kept as named constants.
/// </summary>
public class TipsConfig
{
	public const int CANEL_TRADE= 1001005;
	public const int LOCK_TRADE= 3212;//交易界面的锁定按钮
	public const int CONFIRM_TRADE= 3213;//交易界面的交易按钮
}
