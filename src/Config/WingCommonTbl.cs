using UnityEngine;

namespace Config {
	[System.Serializable]
	public class CurrencyType {
		public string type;	// 0| 货币类型
		public int number;	// 1| 数量
	}
	
	[System.Serializable]
	public class GoldList {
		public string name;	// 0| 名称
		public int value;	// 1| 值
	}
	
	[System.Serializable]
	public class GoodsList {
		public int goodsId;	// 0| 物品ID
		public int num;	// 1| 数量
	}
	
	[System.Serializable]
	public class Property {
		public string name;	// 0| 属性名
		public int value;	// 1| 值
	}
	
	/// <summary>
	/// count is a string, so it has to be parsed before any numeric comparison.
	/// </summary>
	[System.Serializable]
	public class WingUp {
		public string count;	// 0| 次数
		public int value;	// 1| 值
	}
	
	// ScriptTbl End
}
