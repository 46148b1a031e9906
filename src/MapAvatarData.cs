using UnityEngine;

/// <summary>
/// An avatar on the map: its data, its view component and its object.
/// </summary>
public class MapAvatarData
{
	public PlayerVO PlayerVO;
	public PlayerView PlayerView;
	public GameObject AvatarView;
	public bool isHero;

	public static MapAvatarData CreateAvatarData(PlayerVO playerVO, GameObject avatarView, bool isHero)
	{
		MapAvatarData data = new MapAvatarData();
		data.PlayerVO = playerVO;
		data.AvatarView = avatarView;
		data.PlayerView = avatarView.GetComponent<PlayerView>();
		data.isHero = isHero;
		return data;
	}
}
