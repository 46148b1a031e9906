using System.Collections.Generic;
using UnityEngine;
using ZALMERIOEngine.Managers;

/// <summary>
/// A map's data, Resources/Map/&lt;scene class&gt;.json: its scene id and its mask rows (PathGrid).
/// </summary>
public class MapInfo : ScriptableObject
{
	public int sceneId;
	public List<string> mask;
}

/// <summary>
/// The map of the scene the game is in: loaded when the scene is entered (SCENE_ENTERED; Engine creates
/// this manager before PlayerManager, so the map is there when PlayerManager hears it), with its path
/// grid and safe cells; the hero is put on it then.
/// </summary>
public class MapSceneManager : ManagerTemplate<MapSceneManager>
{
	public static PathGrid PathGrid;
	public static int curMapID;
	private static Scene mapScene;

	private MapInfo mapInfo;

	/// <summary>
	/// True from leaving a scene until the map of the next one is loaded.
	/// </summary>
	public static bool IsChangingScene
	{
		get { return mapScene != Scene.Instance; }
	}

	protected override void OnInit()
	{
		EventManager.instance.AddEventListener(EventManager.instance, "SCENE_ENTERED", OnSceneEntered);
	}

	protected override void OnDispose()
	{
		EventManager.instance.RemoveEventListener(EventManager.instance, "SCENE_ENTERED", OnSceneEntered);
		PathGrid = null;
		curMapID = 0;
		mapScene = null;
	}

	private void OnSceneEntered(params object[] args)
	{
		mapInfo = Resources.Load<MapInfo>("Map/" + Scene.Instance.GetType().Name);
		curMapID = mapInfo.sceneId;
		PathGrid = new PathGrid(mapInfo.mask);
		mapScene = Scene.Instance;
		foreach (MapAvatarData data in ManagerTemplate<MapAvatarManager>.instance.AvatarList)
		{
			if (data.isHero)
			{
				data.AvatarView.transform.position = PathGrid.GetPathNodePos((int)data.PlayerVO.curGridPos.x, (int)data.PlayerVO.curGridPos.y);
				data.AvatarView.SetActive(true);
			}
		}
	}

	public MapInfo getCurMapInfo()
	{
		return mapInfo;
	}

	/// <summary>
	/// The grid of the current map, with its safe cells.
	/// </summary>
	public PathGrid getCurMapMaskInfo()
	{
		return PathGrid;
	}

	/// <summary>
	/// Refreshes the headers of the other avatars, which show whether they are on the hero's side.
	/// </summary>
	public void UpdatePlayersHeader()
	{
		foreach (MapAvatarData data in ManagerTemplate<MapAvatarManager>.instance.AvatarList)
		{
			if (!data.isHero)
				data.PlayerView.UpdateViewInfo();
		}
	}

	/// <summary>
	/// Another player on the map, or null.
	/// </summary>
	public MapAvatarData getAvatarData(long id)
	{
		return ManagerTemplate<MapAvatarManager>.instance.getAvatarData(id);
	}
}
