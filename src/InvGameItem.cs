using Config;
using NetProtocol;
using UnityEngine;

/// <summary>
/// A goods as the screens show it: its config row, and the server's stack when the player holds
/// it (else a stack made here with the count given, id 0).
/// </summary>
public class InvGameItem
{
	/// <summary>
	/// The equipment columns a worn goods sits in, as the server numbers them.
	/// </summary>
	public enum Slot
	{
		None = 0,
		Weapon = 1,
		Clothes = 2,
		Helmet = 3,
		Necklace = 4,
		Bracelet = 5,
		Ring = 6,
		Belt = 7,
		Shoes = 8,
	}

	public Goodscfg itemcfg;
	public GoodsInfo miteminfo;

	/// <summary>
	/// A goods by config id with a count of num; an unknown id leaves itemcfg null.
	/// </summary>
	public InvGameItem(long cfgId, short bind, short num)
	{
		itemcfg = ManagerTemplate<ItemManager>.instance.GetGoodsCfg(cfgId);
		miteminfo = new GoodsInfo();
		miteminfo.goods_id = (int)cfgId;
		miteminfo.bind = (byte)bind;
		miteminfo.total = num;
	}

	/// <summary>
	/// A stack the server sent.
	/// </summary>
	public InvGameItem(GoodsInfo info)
	{
		itemcfg = ManagerTemplate<ItemManager>.instance.GetGoodsCfg(info.goods_id);
		miteminfo = info;
	}

	public int total
	{
		get { return miteminfo.total; }
	}

	/// <summary>
	/// The quality colour of the goods, white for an unknown one.
	/// </summary>
	public Color color
	{
		get { return ItemManager.GetQualityColor(itemcfg == null ? 0 : itemcfg.color); }
	}
}
