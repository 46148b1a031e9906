using System.Collections.Generic;
using UnityEngine;

namespace Config {
	/// <summary>
	/// A skill at each stage and level: its power, description, cooldown and use cost. Level 0 is
	/// the skill before it is activated.
	/// </summary>
	public class SkillcfgTbl : ScriptableObject {
		public List<Skillcfg> data;
	}
	
	[System.Serializable]
	public class Skillcfg {
		public int id;	// 0| 技能ID
		public int stage;	// 1| 阶
		public int level;	// 2| 等级（0：未激活）
		public int combat;	// 3| 技能战力
		public string desc;	// 4| 技能描述
		public int cdTime;	// 5| 冷却时间（毫秒）
		public List<UseCond> useCost;	// 6| 释放消耗
	}
	
	// ScriptTbl End
}
