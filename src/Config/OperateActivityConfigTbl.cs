/*
 * A Unity asset of operating activities; each row points to its rewards by id instead of holding
 * them.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Config {
	public class OperateActivityConfigTbl : ScriptableObject {
		public List<OperateActivityConfig> data;
	}
	
	[System.Serializable]
	public class OperateActivityConfig {
		public int id;	// 0| 活动id
		public List<int> rewards;	// 1| 奖励id（OperateActivityRewardTbl）
	}
	
	// ScriptTbl End
}
