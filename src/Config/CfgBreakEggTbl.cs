/*
 * A ScriptableObject of CfgBreakEgg rows: each gives a daily count and two cost lists, one of
 * goods and one of currency, each entry pairing an id or a type with an amount.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Config {
	public class CfgBreakEggTbl : ScriptableObject {
		public List<CfgBreakEgg> data;
	}
	
	[System.Serializable]
	public class CfgBreakEgg {
		public int id;	// 0| 蛋id（1～3）
		public string desc;	// 1| 说明
		public int times;	// 2| 每日可砸次数
		public List<BreakEggCostGoods> goods;	// 3| 消耗物品（取最后一个足够的）
		public List<BreakEggValues> values;	// 4| 消耗货币（物品都不够时，取第一个足够的）
	}
	
	[System.Serializable]
	public class BreakEggCostGoods {
		public int id;	// 0| 物品id
		public int num;	// 1| 数量
	}
	
	[System.Serializable]
	public class BreakEggValues {
		/// <summary>
		/// Currencies are named by string, like CurrencyNum.currency.
		/// </summary>
		public string type;	// 0| 货币类型
		public int num;	// 1| 数量
	}
	
	// ScriptTbl End
}
