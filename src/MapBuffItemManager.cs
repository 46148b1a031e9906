using NetProtocol;
using UnityEngine;

/// <summary>
/// The buff effects shown on the avatars of the map.
/// </summary>
public class MapBuffItemManager : ManagerTemplate<MapBuffItemManager>
{
	/// <summary>
	/// Shows the buff's effect on the avatar, once per buff. A buff without effect shows none, nor does
	/// an avatar that is not on the map (BuffEffectAtion shows it once the avatar is there).
	/// </summary>
	public void ShowBuffEffect(MapAvatarData avatarData, Config.Buffcfg buff, BuffInfo info)
	{
		Transform view = avatarData.AvatarView.transform;
		string name = PlayerView.BUFF_EFFECT + info.buffid;
		if (string.IsNullOrEmpty(buff.effectId) || !view.gameObject.activeInHierarchy || view.Find(name) != null)
			return;
		GameObject effect = new GameObject(name);
		effect.transform.SetParent(view, false);
	}
}
