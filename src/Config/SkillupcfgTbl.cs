using System.Collections.Generic;
using UnityEngine;

namespace Config {
	/// <summary>
	/// How a skill reaches each stage and level: the operation, its conditions and its costs.
	/// </summary>
	public class SkillupcfgTbl : ScriptableObject {
		public List<Skillupcfg> data;
	}
	
	[System.Serializable]
	public class Skillupcfg {
		public int id;	// 0| 技能ID
		public int stage;	// 1| 阶
		public int level;	// 2| 等级
		public SkillOpeartion opeartion;	// 3| 操作
	}
	
	/// <summary>
	/// opear is "activate", "uplevel" or "upstage"; upConds' first entry is the player level needed
	/// ("lv"); upCosts are goods ids with counts, or "exp" with the experience needed.
	/// </summary>
	[System.Serializable]
	public class SkillOpeartion {
		public string opear;	// 0| 操作类型
		public List<UpCondsType> upConds;	// 1| 条件
		public List<UpCostsType> upCosts;	// 2| 消耗
	}
	
	// ScriptTbl End
}
