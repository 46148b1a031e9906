using NetProtocol;
using UnityEngine;
using ZALMERIOEngine.Managers;
using ZALMERIOEngine.Managers.Helper;

/// <summary>
/// The lucky draw: registers the command that sends a draw, and shows the server's answer on the
/// result panel, over the draw panel.
/// </summary>
public class LuckyModule : BaseModule
{
	public const string REWARD_PANEL = "UI/Prefab/Lucky/RewardPanel";

	public LuckyModule() : base(null)
	{
	}

	protected override void _Start()
	{
		facade.RegisterCommand(LuckyCommand.NAME, typeof(LuckyCommand));
		ProtocolManager.instance.AddProtocolListent(MsgId.PLAYER_LUCKY, OnLuckyResp);
	}

	protected override void _Dispose()
	{
		facade.RemoveCommand(LuckyCommand.NAME);
		ProtocolManager.instance.RemoveProtocolListent(MsgId.PLAYER_LUCKY, OnLuckyResp);
	}

	private void OnLuckyResp(params object[] args)
	{
		PlayerLuckyResp resp = args[1] as PlayerLuckyResp;
		if ((int)args[0] != 0 || resp == null)
			return;
		GameObject go = ManagerTemplate<UIManager>.instance.ShowUIPanel(REWARD_PANEL, false);
		go.GetComponent<LuckyRewardView>().Show(resp);
	}
}
