/*
 * A Unity asset of opening-server activity rewards. Each row holds a description, a set of
 * currencies and goods for everyone, and a second set for the guild leader. Two small row types
 * serve both sets: one holds a currency named by a string with an amount, and the other holds a
 * goods id with a count.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Config {
	public class OpenServerActivityRewardTbl : ScriptableObject {
		public List<OpenServerActivityRewardData> data;
	}
	
	[System.Serializable]
	public class OpenServerActivityRewardData {
		public string desc;	// 0| 说明
		public List<OpenServerActivityRewardRewardCurrency> rewardCurrency;	// 1| 奖励货币
		public List<OpenServerActivityRewardRewardGoods> rewardGoods;	// 2| 奖励物品
		public List<OpenServerActivityRewardRewardCurrency> specialRewardCurrency;	// 3| 帮主奖励货币
		/// <summary>
		/// An empty list leaves the leader with the ordinary reward.
		/// </summary>
		public List<OpenServerActivityRewardRewardGoods> specialRewardGoods;	// 4| 帮主奖励物品（有则帮主只得帮主奖励）
	}
	
	[System.Serializable]
	public class OpenServerActivityRewardRewardCurrency {
		public string currency;	// 0| 货币类型
		public int value;	// 1| 数量
	}
	
	[System.Serializable]
	public class OpenServerActivityRewardRewardGoods {
		public int goodsId;	// 0| 物品id
		public int number;	// 1| 物品数量
	}
	
	// ScriptTbl End
}
