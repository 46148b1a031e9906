/*
 * A transfer slot that clears its choose and equipped marks on reset. Clicking a slot that holds
 * an item sends CRAFT_CHOOSE_TRANSFER_ITEM with that item; clicking an empty slot does nothing.
 */
using UnityEngine;
using PureMVC.Patterns;

/// <summary>
/// 转移仓库格子
/// </summary>
public class CraftTransferStorageSlot : UIStorageSlot {
	
	public GameObject ChooseMark;						// 选择标记
	public GameObject isEq;								// 装备中标识
	
	public ButtonHint nRedHit;							// 红点提示

	protected override void _ResetSlot() {
		ChooseMark.SetActive(false);
		isEq.SetActive(false);
	}
	
	#region 特有回调
	protected override void OnClickbtnCusSlot(GameObject go) {
		if(observedItem != null) {
			Facade.Instance.SendNotification("CRAFT_CHOOSE_TRANSFER_ITEM", observedItem);
		}
	}
	#endregion
}
