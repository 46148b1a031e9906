using System.Collections.Generic;
using NetProtocol;
using UnityEngine;

/// <summary>
/// The player's name, level, power and guild, and the worn gear: equipSlots[i] shows the equipment
/// of InvGameItem.Slot i + 1 (weapon, clothes, ...).
/// </summary>
public class RoleInfoView : MonoBehaviour
{
	public UILabel txtName;
	public UILabel txtLevel;
	public UILabel txtPower;
	public UILabel txtGuild;
	public List<CommonItemSlot> equipSlots;

	public void UpdatePlayerInfo(PlayerAllInfo info)
	{
		txtName.text = info.nick_name;
		txtLevel.text = "LV" + info.lv;
		txtPower.text = info.power.ToString();
		txtGuild.text = info.guild_name;
	}

	public void UpdateEquip(List<InvGameItem> equips)
	{
		for (int i = 0; i < equipSlots.Count; i++)
		{
			int slot = i + 1;
			equipSlots[i].UpdateCommonItemSlot(equips.Find(e => e.itemcfg.subtype == slot), true);
		}
	}
}
