/// <summary>
/// Functions the screens check before opening another, as the panel ids the server opens
/// (PlayerManager.OwnPanelType): the main dungeons, the experience dungeon and the vitality panel.
/// </summary>
public enum FuncOpenType
{
	LINE = (int)PlayerManager.OwnPanelType.PANEL_MAIN_DUN,
	EXP_RUSH = (int)PlayerManager.OwnPanelType.PANEL_EXP_DUN,
	VITALITY = (int)PlayerManager.OwnPanelType.PANEL_VITALITY,
}
