/*
 * A Unity asset of online-time reward tiers: how long each tier needs the player online, and the
 * goods and counts it gives.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Config {
	public class OnlineAwardCfgTbl : ScriptableObject {
		public List<OnlineAwardCfg> data;
	}
	
	[System.Serializable]
	public class OnlineAwardCfg {
		public int id;	// 0| 档位id
		public int time;	// 1| 在线时长(秒)
		public List<OnlineReward> reward;	// 2| 奖励物品
	}
	
	[System.Serializable]
	public class OnlineReward {
		public int goodsid;	// 0| 物品id
		public int number;	// 1| 物品数量
	}
	
	// ScriptTbl End
}
