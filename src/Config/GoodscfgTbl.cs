using System.Collections.Generic;
using UnityEngine;

namespace Config {
	public class GoodscfgTbl : ScriptableObject {
		public List<Goodscfg> data;
	}
	
	[System.Serializable]
	public class Goodscfg {
		public int id;	// 0| 物品ID
		public string name;	// 1| 物品名称（未着色）
		public string goodsName;	// 2| 物品显示名称
		public int type;	// 3| 物品类型（1：装备 2：消耗品 3：材料 4：货币）
		public int subtype;	// 4| 物品子类型（装备为部位）
		public int level;	// 5| 等级
		public int color;	// 6| 品质（0：白，1：绿，2：蓝，3：紫，4：橙，5：红）
		public int career;	// 7| 职业（0：通用 100：战士 200：法师 300：战弓）
		public int sex;	// 8| 性别（0：通用 1：男 2：女）
		public string icon;	// 9| 图标资源ID
		public string panelResId;	// 10| 界面资源ID
		public string intro;	// 11| 物品描述
		public int exp;	// 12| 提供经验（技能升级材料）
		public List<GoodsBuff> otherBuffer;	// 13| 使用后附带的buff
	}
	
	// ScriptTbl End
}
