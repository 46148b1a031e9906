using System.Collections.Generic;
using Config;
using NetProtocol;
using UnityEngine;
using ZALMERIOEngine.Managers;

/// <summary>
/// The goods table and the player's goods: the bag and the worn equipment, both as the server last
/// sent them. Each change dispatches BACKPACK_UPDATE with this manager as target; a change of the worn
/// equipment also sends the EQUIP_CHANGE notification.
/// </summary>
public class ItemManager : ManagerTemplate<ItemManager>
{
	private const string BACKPACK_UPDATE = "BACKPACK_UPDATE";

	/// <summary>
	/// Goods types of the table's type column.
	/// </summary>
	private const int TYPE_EQUIP = 1;
	private const int TYPE_METERIAL = 3;

	/// <summary>
	/// The goods that stand for each currency, by the currency's name as PlayerAllInfo names it.
	/// </summary>
	private static readonly Dictionary<string, int> currencyGoods = new Dictionary<string, int>
	{
		{ "coin", 299991 },
		{ "gold", 299992 },
		{ "bind_gold", 299993 },
		{ "bind_coin", 299994 },
		{ "honor", 299995 },
	};

	/// <summary>
	/// NGUI colour codes of the qualities, white to red.
	/// </summary>
	private static readonly string[] colorCodes = { "ffffff", "00ff00", "00b4ff", "c800ff", "ff9600", "ff0000" };

	private Dictionary<long, Goodscfg> goodsCfgs = new Dictionary<long, Goodscfg>();
	private List<InvGameItem> backpackList = new List<InvGameItem>();
	private List<InvGameItem> equipList = new List<InvGameItem>();

	protected override void OnInit()
	{
		GoodscfgTbl tbl = DataManager.instance.GetData<GoodscfgTbl>("Config.GoodscfgTbl");
		if (tbl != null && tbl.data != null)
		{
			foreach (Goodscfg cfg in tbl.data)
				goodsCfgs[cfg.id] = cfg;
		}
		ProtocolManager.instance.AddProtocolListent(MsgId.GOODS_BACKPACK_LIST, OnBackpackList);
		ProtocolManager.instance.AddProtocolListent(MsgId.GOODS_EQUIP_LIST, OnEquipList);
	}

	/// <summary>
	/// The bag's goods, in the server's order.
	/// </summary>
	public List<InvGameItem> BackpackList
	{
		get { return backpackList; }
	}

	/// <summary>
	/// The worn equipment.
	/// </summary>
	public List<InvGameItem> EquipList
	{
		get { return equipList; }
	}

	private void OnBackpackList(params object[] args)
	{
		GoodsBackpackListResp resp = args[1] as GoodsBackpackListResp;
		if ((int)args[0] != 0 || resp == null)
			return;
		backpackList = ToItems(resp.goods);
		EventManager.instance.DispatchEvent(this, BACKPACK_UPDATE);
	}

	private void OnEquipList(params object[] args)
	{
		GoodsEquipListResp resp = args[1] as GoodsEquipListResp;
		if ((int)args[0] != 0 || resp == null)
			return;
		equipList = ToItems(resp.goods);
		EventManager.instance.DispatchEvent(this, BACKPACK_UPDATE);
		PureMVC.Patterns.Facade.Instance.SendNotification(RoleNotes.ROLE_EQUIP_CHANGE);
	}

	/// <summary>
	/// Stacks of goods the table does not hold are logged and left out.
	/// </summary>
	private List<InvGameItem> ToItems(List<GoodsInfo> goods)
	{
		List<InvGameItem> items = new List<InvGameItem>();
		if (goods == null)
			return items;
		foreach (GoodsInfo info in goods)
		{
			InvGameItem item = new InvGameItem(info);
			if (item.itemcfg == null)
			{
				JZLog.LogError("ItemManager: unknown goods " + info.goods_id);
				continue;
			}
			items.Add(item);
		}
		return items;
	}

	/// <summary>
	/// The goods' row of the table, or null for an unknown id.
	/// </summary>
	public Goodscfg GetGoodsCfg(long id)
	{
		Goodscfg cfg;
		return goodsCfgs.TryGetValue(id, out cfg) ? cfg : null;
	}

	/// <summary>
	/// A goods the table holds that the local player's career and sex may have (0 in the table
	/// matches everyone); before the player's data has come, any goods the table holds.
	/// </summary>
	public bool IsValidGoods(long id)
	{
		Goodscfg cfg = GetGoodsCfg(id);
		if (cfg == null)
			return false;
		PlayerAllInfo me = PlayerManager.me;
		if (me == null)
			return true;
		return (cfg.career == 0 || cfg.career == me.career) && (cfg.sex == 0 || cfg.sex == me.sex);
	}

	/// <summary>
	/// How many of the goods the bag holds, bound and unbound.
	/// </summary>
	public int SpecifyItemCount(long goodsId)
	{
		int count = 0;
		foreach (InvGameItem item in backpackList)
		{
			if (item.miteminfo.goods_id == goodsId)
				count += item.total;
		}
		return count;
	}

	/// <summary>
	/// How many unbound ones of the goods the bag holds.
	/// </summary>
	public int SpecifyItemUnBlend(long goodsId)
	{
		int count = 0;
		foreach (InvGameItem item in backpackList)
		{
			if (item.miteminfo.goods_id == goodsId && item.miteminfo.bind != 1)
				count += item.total;
		}
		return count;
	}

	/// <summary>
	/// The bag's stacks of the goods, bound ones first, so they are used up first.
	/// </summary>
	public List<InvGameItem> SpecifyItem(int goodsId)
	{
		List<InvGameItem> items = backpackList.FindAll(e => e.miteminfo.goods_id == goodsId);
		items.Sort(new SortItemByBind());
		return items;
	}

	/// <summary>
	/// The bag's goods of a type of the table.
	/// </summary>
	public List<InvGameItem> GetItemlistByType(int type)
	{
		return backpackList.FindAll(e => e.itemcfg.type == type);
	}

	/// <summary>
	/// The stack with the server id, in the bag or worn; null when neither holds it.
	/// </summary>
	public InvGameItem locateItem(long id)
	{
		InvGameItem item = backpackList.Find(e => e.miteminfo.id == id);
		if (item == null)
			item = equipList.Find(e => e.miteminfo.id == id);
		return item;
	}

	/// <summary>
	/// Asks the server to use n of the bag's stack id.
	/// </summary>
	public static void UseItem(long id, int n)
	{
		GoodsUseReq req = new GoodsUseReq();
		req.id = id;
		req.num = n;
		ProtocolManager.instance.SendMessage(MsgId.GOODS_USE, req);
	}

	/// <summary>
	/// The goods that stands for a currency, 0 for an unknown currency.
	/// </summary>
	public int GetCurrencyCfgID(string currency)
	{
		int id;
		return currency != null && currencyGoods.TryGetValue(currency, out id) ? id : 0;
	}

	/// <summary>
	/// The icon sprite of a currency, empty for an unknown one.
	/// </summary>
	public string CalMoneySpName(string currency)
	{
		Goodscfg cfg = GetGoodsCfg(GetCurrencyCfgID(currency));
		return cfg == null ? string.Empty : cfg.icon;
	}

	/// <summary>
	/// The NGUI colour code of the goods' quality without its brackets, e.g. "00ff00" for green.
	/// </summary>
	public string GetColorCode(Goodscfg cfg)
	{
		int color = cfg == null ? 0 : System.Math.Clamp(cfg.color, 0, colorCodes.Length - 1);
		return colorCodes[color];
	}

	/// <summary>
	/// The colour of a quality, as GetColorCode writes it.
	/// </summary>
	internal static Color GetQualityColor(int quality)
	{
		string code = colorCodes[System.Math.Clamp(quality, 0, colorCodes.Length - 1)];
		return new Color(int.Parse(code.Substring(0, 2), System.Globalization.NumberStyles.HexNumber) / 255f,
			int.Parse(code.Substring(2, 2), System.Globalization.NumberStyles.HexNumber) / 255f,
			int.Parse(code.Substring(4, 2), System.Globalization.NumberStyles.HexNumber) / 255f);
	}

	/// <summary>
	/// An equipment that still has strengthen tries left.
	/// </summary>
	public bool HasEquipSlotCanStrengthen(InvGameItem item)
	{
		return item != null && item.itemcfg != null && item.itemcfg.type == TYPE_EQUIP && item.miteminfo.remain_strengthen > 0;
	}

	/// <summary>
	/// The goods that give skills experience, by table order.
	/// </summary>
	public List<int> GetSkillUpLvMeterialConfigIDs()
	{
		List<int> ids = new List<int>();
		foreach (Goodscfg cfg in goodsCfgs.Values)
		{
			if (cfg.type == TYPE_METERIAL && cfg.exp > 0)
				ids.Add(cfg.id);
		}
		return ids;
	}

	/// <summary>
	/// A recipe's material shows the red dot while the bag holds it.
	/// </summary>
	public bool isNeedComposeHint(long goodsId)
	{
		return SpecifyItemCount(goodsId) > 0;
	}

	/// <summary>
	/// The look of the newcomer's clothes of a career and sex: the lowest level clothes of the table
	/// that fit them; empty when the table has none.
	/// </summary>
	public string getNewerClothesID(int career, int sex)
	{
		Goodscfg best = null;
		foreach (Goodscfg cfg in goodsCfgs.Values)
		{
			if (cfg.type != TYPE_EQUIP || cfg.subtype != (int)InvGameItem.Slot.Clothes)
				continue;
			if ((cfg.career != 0 && cfg.career != career) || (cfg.sex != 0 && cfg.sex != sex))
				continue;
			if (best == null || cfg.level < best.level)
				best = cfg;
		}
		return best == null ? string.Empty : best.panelResId;
	}

	/// <summary>
	/// Orders bound goods before unbound ones.
	/// </summary>
	public class SortItemByBind : IComparer<InvGameItem>
	{
		public int Compare(InvGameItem x, InvGameItem y)
		{
			return y.miteminfo.bind.CompareTo(x.miteminfo.bind);
		}
	}
}
