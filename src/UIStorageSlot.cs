using UnityEngine;

/// <summary>
/// A slot of an InvStorage: shows its goods on its CommonItemSlot, and hands a click on it, or on
/// its goods, to OnClickbtnCusSlot. Subclasses add their own look through the hooks: _InitSlot at
/// Start, _ResetSlotStyle at each update, then _UpdateSlot with the goods or _ResetSlot when empty.
/// </summary>
public class UIStorageSlot : MonoBehaviour
{
	public CommonItemSlot mCommonItemSlot;
	public InvStorage storage;

	private InvGameItem mItem;

	/// <summary>
	/// The goods the slot holds, or null.
	/// </summary>
	public InvGameItem slotItem
	{
		get { return mItem; }
	}

	protected InvGameItem observedItem
	{
		get { return mItem; }
	}

	void Start()
	{
		Pool.GetComponent<UIEventListener>(gameObject).onClick = OnClickbtnCusSlot;
		if (mCommonItemSlot != null)
			mCommonItemSlot.OnClickCommonItemSlot = OnClickbtnCusSlot;
		_InitSlot();
	}

	/// <summary>
	/// Shows item, or empties the slot for null.
	/// </summary>
	internal void UpdateSlot(InvGameItem item)
	{
		mItem = item;
		if (mCommonItemSlot != null)
			mCommonItemSlot.UpdateCommonItemSlot(item, false);
		_ResetSlotStyle();
		if (item != null)
			_UpdateSlot(item);
		else
			_ResetSlot();
	}

	protected virtual void _InitSlot()
	{
	}

	protected virtual void _UpdateSlot(InvGameItem item)
	{
	}

	protected virtual void _ResetSlot()
	{
	}

	protected virtual void _ResetSlotStyle()
	{
	}

	protected virtual void OnClickbtnCusSlot(GameObject go)
	{
	}
}
