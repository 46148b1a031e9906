/*
 * An evolution slot that clears its choose and equipped marks on reset. Clicking a slot that holds
 * an item sends CRAFT_CHOOSE_EVOLUTION_ITEM with that item; clicking an empty slot does nothing.
 */
using UnityEngine;
using PureMVC.Patterns;

/// <summary>
/// 进化仓库格子
/// </summary>
public class CraftEvoStorageSlot : UIStorageSlot {
	
	public GameObject ChooseMark;					// 选中标识
	public GameObject isEq;							// 装备标识
	
	public ButtonHint nRedHit;						// 红点提示
	
	protected override void _ResetSlot() {
		ChooseMark.SetActive(false);
		isEq.SetActive(false);
	}
	
	protected override void OnClickbtnCusSlot(GameObject go) {
		if(observedItem != null) {
			Facade.Instance.SendNotification("CRAFT_CHOOSE_EVOLUTION_ITEM", observedItem);
		}
	}
}
