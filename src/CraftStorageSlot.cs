/*
 * A storage slot that wires its button's click to a handler with an empty body.
 */
using UnityEngine;

public class CraftStorageSlot : UIStorageSlot {
	
	public UIButton btnCraftStorageSlot;							// 分解confirm
    
	protected override void _InitSlot() {
		Pool.GetComponent<UIEventListener>(btnCraftStorageSlot).onClick = OnClickbtnCraftStorageSlot;
	}
	
	private void OnClickbtnCraftStorageSlot(GameObject go) {
	}
}
