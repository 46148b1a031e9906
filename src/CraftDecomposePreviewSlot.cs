using UnityEngine;

/// <summary>
/// 分解预览格子
/// </summary>
public class CraftDecomposePreviewSlot : UIStorageSlot {

	public TweenScale twScale;
	
	private InvGameItem iteminfo;
	
	public void ShowTips() {
		if(iteminfo != null) {
			NewNormalTips tips = ManagerTemplate<UIManager>.instance.CreateTips();
			tips.ShowTips(iteminfo.itemcfg.id);
		}
	}
	
	/// <summary>
	/// iteminfo is kept for ShowTips; the scale tween runs only when the storage asks for a special
	/// effect, otherwise the scale is reset to 1.
	/// </summary>
	protected override void _UpdateSlot(InvGameItem item) {
		iteminfo = item;
		if(observedItem != null) {
			if(storage.needSpecialEffect) {
				twScale.enabled = true;
			}
			else {
				twScale.enabled = false;
				twScale.gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
			}
		}
	}
	
	protected override void _ResetSlotStyle() {
		if(observedItem == null) {
			twScale.enabled = false;
			twScale.gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
			iteminfo = null;
		}
	}
}
