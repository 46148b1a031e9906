using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The avatars on the map: the hero and the other players and pets. Their objects go with the manager.
/// </summary>
public class MapAvatarManager : ManagerTemplate<MapAvatarManager>
{
	private List<MapAvatarData> avatarList = new List<MapAvatarData>();

	public List<MapAvatarData> AvatarList
	{
		get { return avatarList; }
	}

	public void addAvatarData(MapAvatarData data)
	{
		avatarList.Add(data);
	}

	/// <summary>
	/// The player with the id, or null.
	/// </summary>
	public MapAvatarData getAvatarData(long id)
	{
		return avatarList.Find(e => e.PlayerVO.playerID == id && e.PlayerVO.type == PlayerData.PlayerType.Player);
	}

	protected override void OnDispose()
	{
		foreach (MapAvatarData data in avatarList)
			Object.Destroy(data.AvatarView);
	}
}
