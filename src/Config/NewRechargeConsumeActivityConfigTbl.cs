/*
 * A Unity asset with one row for each recharge or spending activity type: the texts, time note,
 * reward picture and reward names that its screen shows.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Config {
	public class NewRechargeConsumeActivityConfigTbl : ScriptableObject {
		public List<NewRechargeConsumeActivityConfig> data;
	}
	
	[System.Serializable]
	public class NewRechargeConsumeActivityConfig {
		public int type;	// 0| 活动类型（3：周充值排行）
		public string desc;	// 1| 活动说明
		public string actDesc;	// 2| 副说明
		public string timeDes;	// 3| 活动时间说明
		public string panelResourceId;	// 4| 奖励图片
		public string resourceName;	// 5| 奖励名称（翅膀名#奖励名）
	}
	
	// ScriptTbl End
}
