/*
 * Timed-activity reward records stored in a ScriptableObject. Each record has conditions, a reward
 * percentage and the goods it grants.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Config {
	public class TimeActiivtyRewardConfigTbl : ScriptableObject {
		public List<TimeActivityRewardData> data;
	}
	
	[System.Serializable]
	public class TimeActivityRewardData {
		public int id;	// 0| id
		public string name;	// 1| 活动名称
		public string desc;	// 2| 活动描述
		public List<TimeActivityRewardCondition> conditions;	// 3| 活动条件
		public int percent;	// 4| 奖励比例
		public List<TimeActivityRewardGoods> rewardGoods;	// 5| 奖励物品
	}
	
	[System.Serializable]
	public class TimeActivityRewardCondition {
		public int type;	// 0| 条件类型
		/// <summary>
		/// The value is a string for every condition type; this class does not parse it by type.
		/// </summary>
		public string value;	// 1| 条件值
	}
	
	[System.Serializable]
	public class TimeActivityRewardGoods {
		public int goodsId;	// 0| 物品id
		public int number;	// 1| 物品数量
		public int bind;	// 2| 是否绑定 -- 暂不开放绑定参数，目前绑定时物品丢失
	}
	
	// ScriptTbl End
}
