/*
 * A decompose slot whose toggle shows whether its item is chosen. A click sends a choose or revert
 * notification carrying the observed item, depending on the toggle's value at click time. Updates
 * and resets switch the toggle off.
 */
using UnityEngine;
using PureMVC.Patterns;

/// <summary>
/// 分解仓库槽
/// </summary>
public class CraftDecomposeStorageSlot : UIStorageSlot {
	
	public GameObject Sprite_DecomposeMark;				// 分解选中标记
	public UIToggle togDecomposeChoose;					// 分解项Toggle按钮
	
	protected override void OnClickbtnCusSlot(GameObject go) {
		if(observedItem != null) {
			// toggle按钮的确认状态作为选中前状态，所以点击时不能为true
			if(!togDecomposeChoose.value) {
				// A false toggle at click time means the item is not yet chosen, so this click
				// chooses it.
				Facade.Instance.SendNotification("CRAFT_CHOOSE_DECOMPOSE_ITEM", observedItem);
			}
			// toggle按钮的未确认状态作为控件更新后外观
			else {
				Facade.Instance.SendNotification("CRAFT_REVERT_DECOMPOSE_ITEM", observedItem);
			}
		}
		// 如果没有物品，则恢复开关
		else {
			// An empty slot cannot be chosen, so its toggle is forced back off.
			togDecomposeChoose.value = false;
		}
	}
	
	protected override void _UpdateSlot(InvGameItem item) {
		// Each update starts the slot unchosen; CRAFT_CHOOSE_DECOMPOSE_ITEM handling is what marks
		// it again.
		if(togDecomposeChoose != null) {
			// toggle控件被 CRAFT_CHOOSE_DECOMPOSE_ITEM 使用
			togDecomposeChoose.value = false;
		}
	}
	
	protected override void _ResetSlotStyle() {
		if(togDecomposeChoose != null) {
			togDecomposeChoose.value = false;
		}
	}
}
