using System.Collections.Generic;
using UnityEngine;

namespace Config {
	/// <summary>
	/// Shared column types of the tables; each holds the fields the game reads.
	/// </summary>
	[System.Serializable]
	public class CfgActivityActivityData {
		public int id;	// 活动id
		public int isProcessBar;	// 进度条显示（1：显示）
	}
	
	[System.Serializable]
	public class TaskCond {
	}
	
	[System.Serializable]
	public class TaskReward {
	}
	
	[System.Serializable]
	public class TaskAccessTarget {
	}
	
	[System.Serializable]
	public class TaskDeliveryTarget {
	}
	
	[System.Serializable]
	public class Range {
	}
	
	[System.Serializable]
	public class OpenTime {
	}
	
	[System.Serializable]
	public class EquipAttr {
	}
	
	[System.Serializable]
	public class Reward {
	}
	
	[System.Serializable]
	public class CurrencyNum {
		public string currency;	// 0| 货币类型
		public int num;	// 1| 数量
	}
	
	[System.Serializable]
	public class Attrs {
	}
	
	[System.Serializable]
	public class Increment {
	}
	
	// ScriptTbl End
}
