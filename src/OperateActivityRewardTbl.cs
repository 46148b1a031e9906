using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The cumulative activities' reward table (global, as the cumulative views name it).
/// </summary>
public class OperateActivityRewardTbl : ScriptableObject {
	public List<OperateActivityRewardData> data;
}

[System.Serializable]
public class OperateActivityRewardData {
	public int id;	// 0| 奖励id
	public string desc;	// 1| 说明
	public List<OperateActivityRewardCondition> conditions;	// 2| 条件（累计金额）
	public List<OperateActivityRewardGoods> rewardGoods;	// 3| 奖励物品
}

[System.Serializable]
public class OperateActivityRewardCondition {
	public int value;	// 0| 条件值
}

[System.Serializable]
public class OperateActivityRewardGoods {
	public int goodsId;	// 0| 物品id
	public int number;	// 1| 物品数量
}

// ScriptTbl End
