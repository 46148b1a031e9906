using UnityEngine;

namespace Config {
	/// <summary>
	/// Upgrade conditions and costs come in two forms. UpConds and UpCosts have int keys; the *Type
	/// classes have string keys. Every value is an int.
	/// </summary>
	[System.Serializable]
	public class UpConds {
		public int cond;	// 0| 条件
		public int value;	// 1| 值
	}
	
	[System.Serializable]
	public class UpCondsType {
		public string key;	// 0| 条件类型
		public int value;	// 1| 值
	}
	
	[System.Serializable]
	public class UpCostType {
		public string key;	// 0| 消耗类型
		public int value;	// 1| 值
	}
	
	[System.Serializable]
	public class UpCosts {
		public int cost;	// 0| 消耗
		public int value;	// 1| 值
	}
	
	[System.Serializable]
	public class UpCostsType {
		public string key;	// 0| 消耗类型
		public int value;	// 1| 值
	}
	
	[System.Serializable]
	public class UpCurrency {
		public string type;	// 0| 货币类型
		public int num;	// 1| 数量
	}
	
	[System.Serializable]
	public class UpGoods {
		public int id;	// 0| 物品ID
		public int num;	// 1| 数量
	}
	
	// ScriptTbl End
}
