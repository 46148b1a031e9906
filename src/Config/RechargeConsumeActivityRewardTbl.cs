/*
 * A Unity asset of recharge or spending reward rows. Each row is found by its id and holds a
 * description, the condition values to meet, and the goods and counts it gives.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Config {
	public class RechargeConsumeActivityRewardTbl : ScriptableObject {
		public List<RechargeConsumeActivityRewardData> data;
	}
	
	[System.Serializable]
	public class RechargeConsumeActivityRewardData {
		public int id;	// 0| 奖励id
		public string desc;	// 1| 说明
		/// <summary>
		/// This is a list, so one row may carry several thresholds.
		/// </summary>
		public List<RechargeConsumeActivityRewardCondition> conditions;	// 2| 条件（单笔充值元数）
		public List<RechargeConsumeActivityRewardGoods> rewardGoods;	// 3| 奖励物品
	}
	
	[System.Serializable]
	public class RechargeConsumeActivityRewardCondition {
		public int value;	// 0| 条件值
	}
	
	[System.Serializable]
	public class RechargeConsumeActivityRewardGoods {
		public int goodsId;	// 0| 物品id
		public int number;	// 1| 物品数量
	}
	
	// ScriptTbl End
}
