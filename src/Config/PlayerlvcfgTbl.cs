using System.Collections.Generic;
using UnityEngine;

namespace Config {
	public class PlayerlvcfgTbl : ScriptableObject {
		public List<Playerlvcfg> data;
	}
	
	[System.Serializable]
	public class Playerlvcfg {
		public int level;	// 0| 等级
		public int career;	// 1| 职业（100：战士 200：法师 300：道士）
	}
	
	// ScriptTbl End
}
