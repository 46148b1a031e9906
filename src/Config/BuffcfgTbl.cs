using System.Collections.Generic;
using UnityEngine;

namespace Config {
	public class BuffcfgTbl : ScriptableObject {
		public List<Buffcfg> data;
	}
	
	[System.Serializable]
	public class Buffcfg {
		public int id;	// 0| buff ID
		public int type;	// 1| buff类型（GameConfig.FREEZEN_BUFF_ID：冰冻 GameConfig.INVISIBLE_BUFF_ID：隐身 53、54：阵营）
		public int disable;	// 2| 是否无法行动（0：否 1：是）
		public string effectId;	// 3| 场景特效ID（空：无特效）
	}
	
	/// <summary>
	/// A buff a goods gives when used (Config.Goodscfg.otherBuffer).
	/// </summary>
	[System.Serializable]
	public class GoodsBuff {
		public int id;	// 0| buff ID
	}
	
	// ScriptTbl End
}
