using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// How an avatar shows on the map: its header and its buff effects (children named BUFF_EFFECT and the
/// buff's server id; the effect art is not shipped, so an empty object stands for it).
/// </summary>
public class PlayerView : MonoBehaviour
{
	public const string BUFF_EFFECT = "BuffEffect_";

	public UILabel txtName;

	void Start()
	{
		UpdateViewInfo();
	}

	/// <summary>
	/// Shows the name; another player's name is green when on the hero's side, else white.
	/// </summary>
	public void UpdateViewInfo()
	{
		PlayerVO vo = GetComponent<PlayerVO>();
		txtName.text = vo.playerInfo.nick_name;
		if (!ManagerTemplate<PlayerManager>.instance.isMe(vo))
			txtName.color = ManagerTemplate<PlayerManager>.instance.isMyFamily(vo) ? Color.green : Color.white;
	}

	/// <summary>
	/// Takes away the effects of the buffs that are gone.
	/// </summary>
	public void UpdateBuffViewEffect()
	{
		List<BuffData> buffs = GetComponent<PlayerVO>().buffVO.getBuffList();
		foreach (Transform child in transform)
		{
			if (child.name.StartsWith(BUFF_EFFECT) && !buffs.Exists(e => BUFF_EFFECT + e.info.buffid == child.name))
				Destroy(child.gameObject);
		}
	}

	public PlayerAniConifg.directionStatus GetDirectionState()
	{
		return GetComponent<PlayerAnimationContoller>().directionStatus;
	}

	/// <summary>
	/// The animation art the view uses, by Resources path: the body and the weapon of the player's look
	/// (career / 100).
	/// </summary>
	public Dictionary<string, string> GetAniResIDList()
	{
		string folder = GameConfig.playerViewCfg + GetComponent<PlayerVO>().playerInfo.career / 100;
		Dictionary<string, string> list = new Dictionary<string, string>();
		list[folder + "/Body_Ani"] = "body";
		list[folder + "/Weapon_Ani"] = "weapon";
		return list;
	}
}
