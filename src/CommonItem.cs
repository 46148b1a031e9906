/// <summary>
/// A goods to show in a CommonItemSlot, with how to show it: its name under it, a quality border,
/// and the item tips on a click.
/// </summary>
public class CommonItem
{
	public InvGameItem item;
	public bool isShowItemName;
	public bool hasBorder;
	public bool isNeedTips = true;

	/// <summary>
	/// num is the count shown on the slot; 1 or less shows none.
	/// </summary>
	public CommonItem(long goodsId, short num)
	{
		item = new InvGameItem(goodsId, 0, num);
	}
}
