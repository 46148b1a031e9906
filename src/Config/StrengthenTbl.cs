using System.Collections.Generic;
using UnityEngine;

namespace Config {
	/// <summary>
	/// Equipment strengthening: the cost of each level, the ratios by equipment place and by
	/// equipment level and quality, and the level cap by equipment level.
	/// </summary>
	public class StrengthenTbl : ScriptableObject {
		public List<Strengthen> data;
	}
	
	[System.Serializable]
	public class Strengthen {
		public int lv;	// 0| 强化到的等级
		public int currencyBase;	// 1| 基础绑定铜钱消耗（乘以两种系数，千分比）
		public int chance;	// 2| 成功率（万分比）
		public List<GoodsList> stone;	// 3| 强化石消耗（乘以部位系数）
		public List<GoodsList> successBaseMaterial;	// 4| 必成材料消耗（空：无材料）
		public CurrencyValue successBase;	// 5| 必成货币消耗（type为空：无货币）
		public List<GoodsList> buyBaseMaterial;	// 6| 购买强化次数的材料消耗
		public CurrencyValue buyBase;	// 7| 购买强化次数的货币消耗
	}
	
	[System.Serializable]
	public class CurrencyValue {
		public string type;	// 0| 货币类型（PlayerAllInfo的字段名）
		public int value;	// 1| 数量
	}
	
	public class StrengthenRatioTbl : ScriptableObject {
		public List<StrengthenRatio> data;
	}
	
	[System.Serializable]
	public class StrengthenRatio {
		public int subtype;	// 0| 装备部位
		public int ratio;	// 1| 部位系数
	}
	
	public class StrengthenLvRatioTbl : ScriptableObject {
		public List<DataStrengthenLvRatio> data;
	}
	
	[System.Serializable]
	public class DataStrengthenLvRatio {
		public int level;	// 0| 装备等级（此等级起）
		public int color;	// 1| 装备品质
		public float ratio;	// 2| 等级品质系数
		public List<GoodsList> goods;	// 3| 强化所需材料（空：不需强化石）
		public List<StrengDescType> goodsDesc;	// 4| 强化石获取途径
	}
	
	/// <summary>
	/// Where a strengthen material is got: the screen's path, where in it, the text, the how-to
	/// text, the icon and the function id that must be open.
	/// </summary>
	[System.Serializable]
	public class StrengDescType {
		public int id;	// 0| 功能ID（0：总是开启）
		public string str1;	// 1| 界面路径
		public string str2;	// 2| 界面位置
		public string str3;	// 3| 来源描述
		public string operdesc;	// 4| 操作指导
		public string icon;	// 5| 图标
	}
	
	public class StrenLvLimitTbl : ScriptableObject {
		public List<StrenLvLimit> data;
	}
	
	[System.Serializable]
	public class StrenLvLimit {
		public int level;	// 0| 装备等级（此等级起）
		public int lv;	// 1| 强化等级上限
	}
	
	// ScriptTbl End
}
