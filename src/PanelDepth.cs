/// <summary>
/// Panel depths for UIManager.ShowUIPanel.
/// </summary>
public static class PanelDepth
{
	public const int _100 = 100;
}
