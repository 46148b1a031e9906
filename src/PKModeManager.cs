using NetProtocol;
using ZALMERIOEngine.Managers;

/// <summary>
/// The local player's PK mode as the server last sent it (13012); each one refreshes the mode icon
/// of the town main panel.
/// </summary>
public class PKModeManager : ManagerTemplate<PKModeManager>
{
	public byte CurrentMode;

	protected override void OnInit()
	{
		ProtocolManager.instance.AddProtocolListent(13012, OnChangeMode);
	}

	private void OnChangeMode(params object[] args)
	{
		PlayerChangeModeResp resp = args[1] as PlayerChangeModeResp;
		if ((int)args[0] != 0 || resp == null)
			return;
		CurrentMode = resp.mode;
		Panel town = ManagerTemplate<UIManager>.instance.getPanel(TownMainPanel.PATH);
		if (town != null)
			town.GetComponentInChildren<PKModeView>().RefleshPKModeIcon();
	}
}
