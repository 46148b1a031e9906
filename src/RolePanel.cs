using UnityEngine;

/// <summary>
/// The character page of RoleComPanel: the player's info and worn gear, the look, and the
/// properties; filled each time it shows, and by RoleMediator on updates.
/// </summary>
public class RolePanel : MonoBehaviour
{
	public RoleInfoView roleInfo;
	public RoleEquipView roleEquip;
	public RolePropertyView roleProperty;

	void OnEnable()
	{
		roleInfo.UpdatePlayerInfo(PlayerManager.me);
		roleProperty.UpdateProperty_Dynamic(PlayerManager.me);
		roleInfo.UpdateEquip(ManagerTemplate<ItemManager>.instance.EquipList);
		roleEquip.UpdateEquipView(PlayerManager.PlayerVO);
	}
}
