/*
 * Shows one crafting place's item through an icon, a colour sprite and a name label. Each of these
 * is optional and skipped when unassigned. UpdatePlace fills them from the item's config, or
 * clears them for a null item. Start blanks the icon and the animation sprite.
 */
using UnityEngine;

/// <summary>
/// 槽灵槽
/// </summary>
public class CraftPlace : MonoBehaviour {
	
	// 地点类别。供附加外观
	public enum PlaceType {
		None,								// 不使用
		MergeInput,							// 合成选择灵器
		StrengthenInput,					// 强化选择灵器
		Buster,								// 破灭槽
		Output,								// 战魂结果
	}
	public PlaceType type;
	
	public UISprite icon;					// 图标
	public UISprite spColor;				// 颜色
	public UILabel txtItemName;				// 物品名字
	public GameObject AniICON;				// 进化动画图片
	public UISprite ani;					// 进化动画槽
	public UIPlayTween playtween;			// 进化动画
	public UIButton btnCraftPlace;

	void Start () {
		if(icon != null) {
			icon.spriteName = string.Empty;
		}
		// ani is overwritten with AniICON's UISprite, so AniICON must be assigned even when ani
		// was set in the inspector.
		ani = AniICON.GetComponent<UISprite>();
		ani.spriteName = string.Empty;
	}
	
	/// <summary>
	/// 显示物品
	/// </summary>
	public void UpdatePlace(InvGameItem item) {	
		if(item != null) {
			// 设置物品图片
			if(icon != null) {
				ManagerTemplate<AniResManager>.instance.SetItemIcon(icon, item.itemcfg.icon);
			}
			
			if(spColor != null) {
				// 有颜色属性
				if(item.itemcfg.color > 0) {
					// A config colour above 0 shows the sprite tinted with item.color; 0 or below
					// hides it.
					spColor.gameObject.SetActive(true);
					spColor.color = item.color;
				}
				// 没有颜色明确不显示颜色
				else {
					spColor.gameObject.SetActive(false);
				}
			}
			
			// 物品名字
			if(txtItemName != null) {
				txtItemName.text = item.itemcfg.goodsName;
			}
		}
		else {
			// 恢复状态
			if(icon != null) {
				// A null item clears all three optional parts.
				icon.spriteName = string.Empty;
			}
			// 外观
			if(spColor != null) {
				spColor.gameObject.SetActive(false);
			}
			// 名字
			if(txtItemName != null) {
				txtItemName.text = string.Empty;
			}
		}
	}
}
