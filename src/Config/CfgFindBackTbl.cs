using System.Collections.Generic;
using UnityEngine;

namespace Config {
	public class CfgFindBackTbl : ScriptableObject {
		public List<CfgFindBack> data;
	}
	
	[System.Serializable]
	public class CfgFindBack {
		public int module;	// 0| 功能模块id
		public string name;	// 1| 名称
		public string desc;	// 2| 说明
		public string btn1;	// 3| 铜钱找回按钮
		public string btn2;	// 4| 元宝找回按钮
		public string btn1R;	// 5| 铜钱找回确认说明
		public string btn2R;	// 6| 元宝找回确认说明
		public string btn3R;	// 7| 一键铜钱找回确认说明
		public string btn4R;	// 8| 一键元宝找回确认说明
		public List<FindBackRate> coinRate;	// 9| 铜钱找回倍率
		public List<FindBackRate> goldRate;	// 10| 元宝找回倍率
	}
	
	[System.Serializable]
	public class FindBackRate {
		public int rate;	// 0| 倍率
	}
	
	// ScriptTbl End
}
