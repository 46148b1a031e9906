/*
 * A strengthen slot that hides its checkmark on reset. A click sends CRAFT_CHOOSE_STRENGTHEN_EQUIP
 * with slotItem when the slot holds one, and CRAFT_CHOOSE_EMPTY_EQUIP_SLOT otherwise.
 */
using UnityEngine;
using PureMVC.Patterns;

public class CraftStrengthenStorageSlot : UIStorageSlot {
	
	public UIButton btnCustomStorageSlot;	// 强化选择按钮
	
	public GameObject checkmark;			// 选择标记
	public ButtonHint nRedHit;				// 红点提示
	
	protected override void _ResetSlot() {
		checkmark.gameObject.SetActive(false);
	}
	
	#region 特有回调
	protected override void OnClickbtnCusSlot(GameObject go) {
		if(slotItem != null) {
			Facade.Instance.SendNotification("CRAFT_CHOOSE_STRENGTHEN_EQUIP", slotItem);
		}
		else {
			Facade.Instance.SendNotification("CRAFT_CHOOSE_EMPTY_EQUIP_SLOT");
		}
	}
	#endregion
}
