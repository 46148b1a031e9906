/*
 * A ScriptableObject holding the AutoAtkSkillCfg rows; career uses the same numbers as the Career
 * enum.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Config {
	public class AutoAtkSkillCfgTbl : ScriptableObject {
		public List<AutoAtkSkillCfg> data;
	}
	
	[System.Serializable]
	public class AutoAtkSkillCfg {
		public int career;	// 0| 职业（100：战士 200：法师 300：道士）
	}
	
	// ScriptTbl End
}
