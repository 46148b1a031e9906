using UnityEngine;

/// <summary>
/// The common goods slot (prefab of UIManager.ObjectType.OT_ITEM): a goods' icon, its count, its
/// name in the quality's colour, a quality border. A click goes to OnClickCommonItemSlot when a
/// screen set it, else it shows the item tips when the slot was updated with tips on.
/// </summary>
public class CommonItemSlot : UIViewBase
{
	public UISprite icon;
	public UILabel txtNum;
	public UILabel txtItemName;
	public UISprite border;
	public UISprite icoNewAdd;
	public UISprite icoCompare;
	/// <summary>
	/// Where the item tips show; null shows them where the slot is.
	/// </summary>
	public GameObject tipsPlace;
	/// <summary>
	/// Shows the goods' name on the slot's own name label.
	/// </summary>
	public bool isLocalItemNameShow;
	public UIEventListener.VoidDelegate OnClickCommonItemSlot;

	private InvGameItem mItem;
	private bool isNeedTips;
	private Vector3 tipsOffset;

	/// <summary>
	/// The new-goods and better-equipment marks show only when a screen asks.
	/// </summary>
	void Awake()
	{
		if (icoNewAdd != null)
			icoNewAdd.gameObject.SetActive(false);
		if (icoCompare != null)
			icoCompare.gameObject.SetActive(false);
	}

	/// <summary>
	/// Shows the goods as the CommonItem asks; null empties the slot.
	/// </summary>
	public void UpdateCommonItemSlot(CommonItem item)
	{
		if (item == null)
		{
			UpdateCommonItemSlot(null, false);
			return;
		}
		UpdateCommonItemSlot(item.item, item.isNeedTips);
		if (border != null)
			border.gameObject.SetActive(item.hasBorder && mItem != null);
		if (txtItemName != null && item.isShowItemName)
			ShowName(txtItemName);
	}

	/// <summary>
	/// Shows the goods with its count; null, or a goods the table does not hold, empties the slot.
	/// </summary>
	public void UpdateCommonItemSlot(InvGameItem item, bool showTips)
	{
		mItem = item != null && item.itemcfg != null ? item : null;
		isNeedTips = showTips;
		tipsOffset = Vector3.zero;
		if (mItem == null)
		{
			Clear();
			return;
		}
		ManagerTemplate<AniResManager>.instance.SetItemIcon(icon, mItem.itemcfg.icon);
		icon.gameObject.SetActive(true);
		if (txtNum != null)
			txtNum.text = mItem.total > 1 ? SimpleCalculator.FormatNum_Tenthousand(mItem.total) : string.Empty;
		if (border != null)
			border.color = mItem.color;
		if (txtItemName != null)
		{
			if (isLocalItemNameShow)
				ShowName(txtItemName);
			else
				txtItemName.text = string.Empty;
		}
		if (icoCompare != null)
			icoCompare.gameObject.SetActive(false);
	}

	public void UpdateCommonItemSlot(long goodsId, int num, bool showTips)
	{
		UpdateCommonItemSlot(new InvGameItem(goodsId, 0, (short)num), showTips);
	}

	/// <summary>
	/// Shows the goods with its count and writes its coloured name on nameLabel; the tips show
	/// offset from where they would.
	/// </summary>
	public void UpdateSlotWithNum(long goodsId, Vector3 offset, int num, UILabel nameLabel, bool showTips = false)
	{
		UpdateCommonItemSlot(goodsId, num, showTips);
		tipsOffset = offset;
		if (nameLabel != null)
			ShowName(nameLabel);
	}

	/// <summary>
	/// Shows the goods with its count and its name on the slot's own name label; the tips show at
	/// place.
	/// </summary>
	public void UpdateSlotWithLocalNameLabel(long goodsId, int num, GameObject place, bool showTips)
	{
		UpdateCommonItemSlot(goodsId, num, showTips);
		tipsPlace = place;
		if (txtItemName != null)
			ShowName(txtItemName);
	}

	/// <summary>
	/// Shows the goods without a count and writes its coloured name on nameLabel.
	/// </summary>
	public void UpdateSlot(long goodsId, UILabel nameLabel, bool showTips = false)
	{
		UpdateSlotWithNum(goodsId, Vector3.zero, 0, nameLabel, showTips);
	}

	/// <summary>
	/// Shows a cost: the goods, costText (such as "[00ff00]3/5") in place of the count, and name on
	/// the name label, or the goods' name when name is empty. A null item shows only name.
	/// </summary>
	public void UpdateSlotInCostStyle(InvGameItem item, string costText, string name)
	{
		UpdateCommonItemSlot(item, true);
		if (txtNum != null)
			txtNum.text = costText;
		if (txtItemName != null)
		{
			if (!string.IsNullOrEmpty(name))
				txtItemName.text = name;
			else
				ShowName(txtItemName);
		}
	}

	/// <summary>
	/// Back to the plain style: the count instead of a cost, no name unless the slot shows its own.
	/// </summary>
	public void ResetSlotStyle()
	{
		UpdateCommonItemSlot(mItem, isNeedTips);
	}

	/// <summary>
	/// Marks an equipment that beats the one worn in its place (a higher level, or at the same
	/// level a higher quality), or one for an empty place.
	/// </summary>
	public void UpdateEquipCompare()
	{
		if (icoCompare == null)
			return;
		bool better = false;
		if (mItem != null && mItem.itemcfg.subtype != 0 && mItem.itemcfg.type == 1)
		{
			InvGameItem worn = ManagerTemplate<ItemManager>.instance.EquipList.Find(e => e.itemcfg.subtype == mItem.itemcfg.subtype);
			better = worn == null || mItem.itemcfg.level > worn.itemcfg.level
				|| (mItem.itemcfg.level == worn.itemcfg.level && mItem.itemcfg.color > worn.itemcfg.color);
		}
		icoCompare.gameObject.SetActive(better);
	}

	private void ShowName(UILabel label)
	{
		label.text = mItem == null ? string.Empty : "[" + ManagerTemplate<ItemManager>.instance.GetColorCode(mItem.itemcfg) + "]" + mItem.itemcfg.goodsName + "[-]";
	}

	private void Clear()
	{
		if (icon != null)
		{
			icon.spriteName = string.Empty;
			icon.gameObject.SetActive(false);
		}
		if (txtNum != null)
			txtNum.text = string.Empty;
		if (txtItemName != null)
			txtItemName.text = string.Empty;
		if (border != null)
			border.color = Color.white;
		if (icoCompare != null)
			icoCompare.gameObject.SetActive(false);
	}

	void OnClick()
	{
		if (OnClickCommonItemSlot != null)
		{
			OnClickCommonItemSlot(gameObject);
			return;
		}
		if (mItem == null || !isNeedTips)
			return;
		NewNormalTips tips = ManagerTemplate<UIManager>.instance.CreateTips();
		tips.transform.position = (tipsPlace != null ? tipsPlace.transform.position : transform.position) + tipsOffset;
		tips.ShowTips(mItem.itemcfg.id);
	}
}
