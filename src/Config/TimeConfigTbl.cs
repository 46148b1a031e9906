using UnityEngine;

namespace Config {
	/// <summary>
	/// TimeDetail and TimeConfig hold the same two int times, but the end field is named endTime in
	/// one and closeTime in the other.
	/// </summary>
	[System.Serializable]
	public class TimeDetail {
		public int openTime;	// 0| 开始时间
		public int endTime;	// 1| 结束时间
	}
	
	[System.Serializable]
	public class TimeInfo {
		public string timeType;	// 0| 时间类型
		public string value;	// 1| 值
	}
	
	[System.Serializable]
	public class TimeConfig {
		public int openTime;	// 0| 开始时间
		public int closeTime;	// 1| 结束时间
	}
	
	[System.Serializable]
	public class TimesType {
		public string desc;	// 0| 值类型
		public int times;	// 1| 值
	}
	
	// ScriptTbl End
}
