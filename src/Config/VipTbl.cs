/*
 * VIP level records in a ScriptableObject, holding rewards, the exp needed, the shop index,
 * privilege calls and an activation cost.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Config {
	public class VipDataTbl : ScriptableObject {
		public List<VipData> data;
	}
	
	[System.Serializable]
	public class VipData {
		public int level;	// 0| 等级
		public List<VipReward> reward;	// 1| 等级礼包
		public string desc;	// 2| 功能描述
		public int needExp;	// 3| 提升所需gold数量
		public int vipMall;	// 4| 等级对应商店索引
		public List<VipPrivilege> privilege;	// 5| 相关功能调用
		public CurrencyNum vipRewardCost;	// 6| VIP激活奖励消费金额
	}
	
	[System.Serializable]
	public class VipPrivilege {
		public int function;	// 0| 特权功能ID
		public string parms;	// 1| 参数
	}
	
	[System.Serializable]
	public class VipReward {
		/// <summary>
		/// Rewards are grouped by career, so each level can list a different reward set for each
		/// career.
		/// </summary>
		public int career;	// 0| 职业
		public List<Reward> reward;	// 1| 奖励
	}
	
	// ScriptTbl End
}
