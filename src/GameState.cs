using PureMVC.Patterns;
using ZALMERIOEngine.Managers;

/// <summary>
/// Signed in to the game server: asks for the player's info, and once it has come (GetPlayerInfoSuc,
/// fired by PlayerManager) enters the town with its main panel, and the loading screen ends.
/// </summary>
public class GameState : State
{
	public override void Enter(string evt, object arg)
	{
		ManagerTemplate<PlayerManager>.instance.getPlayerInfo();
	}

	public override void OnEvent(string evt, object arg)
	{
		if (evt == "GetPlayerInfoSuc")
			EnterTown();
		else
			base.OnEvent(evt, arg);
	}

	private void EnterTown()
	{
		Scene.Load<TownScene>();
		ManagerTemplate<UIManager>.instance.ShowUIPanel(TownMainPanel.PATH, false);
		EventManager.instance.DispatchEvent(EventManager.instance, "SCENE_ENTERED");
		Facade.Instance.SendNotification(LoadingNotes.LOADING_END_LOAD);
	}
}
