using System.Collections.Generic;
using NetProtocol;
using ZALMERIOEngine.Managers;

/// <summary>
/// Who hit the local player, and when last (seconds since 1970, -1 never); each hit shows the PK
/// counter of the town main panel.
/// </summary>
public class FightManager : ManagerTemplate<FightManager>
{
	public List<long> EnemyList = new List<long>();
	public long lastBeAttackedTime = -1;

	protected override void OnInit()
	{
		ProtocolManager.instance.AddProtocolListent(MsgId.FIGHT_BE_ATTACKED, OnBeAttacked);
	}

	private void OnBeAttacked(params object[] args)
	{
		FightBeAttackedResp resp = args[1] as FightBeAttackedResp;
		if ((int)args[0] != 0 || resp == null)
			return;
		if (!EnemyList.Contains(resp.attacker_id))
			EnemyList.Add(resp.attacker_id);
		lastBeAttackedTime = ManagerTemplate<TimeManager>.instance.CurServerTimeSec();
		Panel town = ManagerTemplate<UIManager>.instance.getPanel(TownMainPanel.PATH);
		if (town != null)
			town.GetComponentInChildren<PKModeView>().PKModeShowCounter();
	}
}
