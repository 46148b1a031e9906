using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A storage of goods slots (UIStorageSlot). needSpecialEffect asks the slots for their special
/// look on the next fill.
/// </summary>
public class InvStorage : CommonStorage
{
	public bool needSpecialEffect;

	private List<UIStorageSlot> _slotlist = new List<UIStorageSlot>();

	public List<UIStorageSlot> slotlist
	{
		get { return _slotlist; }
	}

	protected override void GetSlot(GameObject go)
	{
		UIStorageSlot slot = go.GetComponent<UIStorageSlot>();
		slot.storage = this;
		_slotlist.Add(slot);
	}

	protected override void ClearStorage()
	{
		_slotlist = new List<UIStorageSlot>();
	}

	/// <summary>
	/// Puts the goods in the slots in order and empties the rest; goods beyond the slots are not
	/// shown.
	/// </summary>
	public void Fill(List<InvGameItem> items)
	{
		for (int i = 0; i < _slotlist.Count; i++)
			_slotlist[i].UpdateSlot(i < items.Count ? items[i] : null);
	}
}
