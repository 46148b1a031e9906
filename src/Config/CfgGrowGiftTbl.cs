/*
 * A ScriptableObject of CfgGrowGift rows: each gift carries a name, a description and a list of
 * reward goods paired with their counts.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Config {
	public class CfgGrowGiftTbl : ScriptableObject {
		public List<CfgGrowGift> data;
	}
	
	[System.Serializable]
	public class CfgGrowGift {
		public int id;	// 0| 礼包id
		public string name;	// 1| 名称
		public string desc;	// 2| 说明
		public List<GrowGiftGoods> reward;	// 3| 奖励物品
	}
	
	[System.Serializable]
	public class GrowGiftGoods {
		public int type;	// 0| 物品id
		public int num;	// 1| 数量
	}
	
	// ScriptTbl End
}
