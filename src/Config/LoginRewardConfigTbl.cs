/*
 * A ScriptableObject of LoginRewardData rows keyed by day number, each listing the reward goods as
 * goods id and count pairs.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Config {
	public class LoginRewardConfigTbl : ScriptableObject {
		public List<LoginRewardData> data;
	}
	
	[System.Serializable]
	public class LoginRewardData {
		public int id;	// 0| 天数
		public List<RewardGoods> rewardGoods;	// 1| 奖励物品
	}
	
	[System.Serializable]
	public class RewardGoods {
		public int goodsId;	// 0| 物品id
		public int number;	// 1| 物品数量
	}
	
	// ScriptTbl End
}
