/// <summary>
/// The way to the recharge screen from screens that find the player short of money.
/// </summary>
public static class JumpChargePanel
{
	public const string PATH = "UI/Prefab/Recharge/RechargePanel";

	/// <summary>
	/// Opens the recharge screen as the main screen; close names the screen it opens again when it
	/// closes (null for none).
	/// </summary>
	public static void Show(CloseParam close)
	{
		ManagerTemplate<UIManager>.instance.ShowUIPanel(PATH, true, string.Empty, 0, close);
	}
}
