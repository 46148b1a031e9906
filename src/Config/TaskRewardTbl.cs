/*
 * Serializable reward records for tasks, with separate lists for goods, currency amounts and guild
 * activity values. Each entry is a small typed pair or triple.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Config {
	[System.Serializable]
	public class TaskRewardData {
		public List<TaskRewardDataGoods> goods;	// 0| 物品奖励
		public List<TaskRewardDataCurrency> currency;	// 1| 货币奖励
		public List<TaskRewardDataGuild> guild;	// 2| 公会活跃度奖励
	}
	
	[System.Serializable]
	public class TaskRewardDataCurrency {
		public string currency;	// 0| 货币类型
		public int count;	// 1| 奖励值
	}
	
	[System.Serializable]
	public class TaskRewardDataGoods {
		public int gid;	// 0| 物品ID
		public int number;	// 1| 数量
		public int bind;	// 2| 是否绑定
	}
	
	[System.Serializable]
	public class TaskRewardDataGuild {
		public string type;	// 0| 经验类型
		public int count;	// 1| 值
	}
	
	// ScriptTbl template
}
