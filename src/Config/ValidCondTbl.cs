using UnityEngine;

namespace Config {
	[System.Serializable]
	public class UseCond {
		public string playerAttr;	// 0| 玩家属性
		public int value;	// 1| 值
	}
	
	/// <summary>
	/// A condition compares key with value using an int operation code. The key is a string and the
	/// value an int.
	/// </summary>
	[System.Serializable]
	public class ValidCond {
		public string key;	// 0| 条件
		public int operation;	// 1| 运算
		public int value;	// 2| 值
	}
	
	[System.Serializable]
	public class ValidTime {
		public int type;	// 0| 类型
		public int value;	// 1| 值
	}
	
	[System.Serializable]
	public class ValueReward {
		public string valueType;	// 0| 值类型
		public int number;	// 1| 数量
	}
	
	[System.Serializable]
	public class ValueTypeNum {
		public string type;	// 0| 类型
		public int num;	// 1| 数量
	}
	
	// ScriptTbl End
}
