using System.Collections.Generic;
using UnityEngine;

namespace Config {
	public class SignTemplateTbl : ScriptableObject {
		public List<SignTemplate> data;
	}
	
	[System.Serializable]
	public class SignTemplate {
		public int type;	// 0| 类型（1：每日签到 2：累计签到奖励）
		public int index;	// 1| 星期几（1：星期一 … 7：星期天）或累计签到天数
		public List<TypeNum> item;	// 2| 奖励物品
	}
	
	// ScriptTbl End
}
