/*
 * A Unity asset with one row for each treasure-hunt draw: what the draw costs and which player and
 * VIP levels may use it.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Config {
	public class LuckyConfigTbl : ScriptableObject {
		public List<LuckyConfig> data;
	}
	
	[System.Serializable]
	public class LuckyConfig {
		/// <summary>
		/// For example, type 3 gives id 5 for a single draw and id 6 for ten draws.
		/// </summary>
		public int id;	// 0| 寻宝ID（类型t单抽为t*2-1，十连为t*2；7：铜钱十连，8：绑钻十连）
		public List<CurrencyNum> cost;	// 1| 消耗（依次取第一个足够的）
		public int minLv;	// 2| 最低等级
		public int maxLv;	// 3| 最高等级
		public int vipLv;	// 4| VIP等级
	}
	
	// ScriptTbl End
}
