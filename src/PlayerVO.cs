using System.Collections.Generic;
using NetProtocol;
using UnityEngine;

/// <summary>
/// The data of an avatar on the map (the hero, another player, a pet): the player info it shows, its
/// buffs and its cells. HP, MP, kingdom, career, sex and look read the player info, so they follow its updates.
/// </summary>
public class PlayerVO : MonoBehaviour
{
	public PlayerAllInfo playerInfo;
	public long playerID;
	public PlayerData.PlayerType type;
	public BuffVO buffVO;
	/// <summary>
	/// The cell it stands on, and the cell it goes to.
	/// </summary>
	public Vector2 curGridPos;
	public Vector2 toGridPos;

	public void InitData(PlayerAllInfo info)
	{
		playerInfo = info;
		playerID = info.id;
		type = PlayerData.PlayerType.Player;
		buffVO = new BuffVO();
	}

	public int curHP
	{
		get { return playerInfo.hp; }
	}

	public int maxHP
	{
		get { return playerInfo.max_hp; }
	}

	public int curMP
	{
		get { return playerInfo.mp; }
	}

	public int maxMP
	{
		get { return playerInfo.max_mp; }
	}

	public int Kingdom
	{
		get { return playerInfo.kingdom; }
	}

	public int career
	{
		get { return playerInfo.career; }
	}

	public int sex
	{
		get { return playerInfo.sex; }
	}

	/// <summary>
	/// The parts of the look the player info holds, by property id.
	/// </summary>
	public Dictionary<int, OutlookPopertyList> OutLookDict
	{
		get
		{
			Dictionary<int, OutlookPopertyList> dict = new Dictionary<int, OutlookPopertyList>();
			if (playerInfo.outlook_property != null)
			{
				foreach (OutlookPopertyList item in playerInfo.outlook_property)
					dict[item.property_id] = item;
			}
			return dict;
		}
	}

	public void UpdateNickName(string name)
	{
		playerInfo.nick_name = name;
		GetComponent<PlayerView>().UpdateViewInfo();
	}
}
