using UnityEngine;

namespace Config {
	[System.Serializable]
	public class TypeNum {
		public int type;	// 0| 类型
		public int num;	// 1| 数量
	}
	
	[System.Serializable]
	public class TypeNumIsbind {
		public int type;	// 0| 类型
		public int num;	// 1| 数量
		public int isBind;	// 2| 是否绑定
	}
	
	/// <summary>
	/// Same shape as TypeNumIsbind plus a rate. The three classes differ only in their trailing
	/// fields.
	/// </summary>
	[System.Serializable]
	public class TypeNumIsbindRate {
		public int type;	// 0| 类型
		public int num;	// 1| 数量
		public int isBind;	// 2| 是否绑定
		public int rate;	// 3| 概率
	}
	
	// ScriptTbl End
}
