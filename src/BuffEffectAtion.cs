using NetProtocol;
using ZALMERIOEngine;

/// <summary>
/// Shows a buff's effect on an avatar again once its view is on the map (after a scene is entered),
/// then stops ticking.
/// </summary>
public class BuffEffectAtion : ITickObject
{
	private MapAvatarData avatarData;
	private BuffInfo info;

	public BuffEffectAtion(MapAvatarData avatarData, BuffInfo info)
	{
		this.avatarData = avatarData;
		this.info = info;
	}

	public void Tick()
	{
		if (!avatarData.AvatarView.activeInHierarchy)
			return;
		ZALMERIOBaseEngine.RemoveTickObject(this);
		ManagerTemplate<MapBuffItemManager>.instance.ShowBuffEffect(avatarData, ManagerTemplate<PlayerManager>.instance.GetBuffCfg(info.buffcid), info);
	}
}
