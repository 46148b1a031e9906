/*
 * Small serializable pairs that name a UI screen and a button or function within it. The classes
 * share field shapes but are distinct types, so one cannot stand in for another in serialized
 * data.
 */
using UnityEngine;

namespace Config {
	[System.Serializable]
	public class UiFun {
		public string uiName;	// 0| 界面名
		public string funName;	// 1| 按钮ID
	}
	
	[System.Serializable]
	public class UiFunS {
		public string uiName;	// 0| 界面名
		public string funName;	// 1| 按钮ID
	}
	
	[System.Serializable]
	public class UiFunSs {
		public string uiName;	// 0| 界面名
		public string funName;	// 1| 按钮ID
	}
	
	[System.Serializable]
	public class UiLocation {
		public string panel;	// 0| 面板名
		public string func;	// 1| 功能函数名
	}
	
	[System.Serializable]
	public class UiPanel {
		public string panel;	// 0| 面板名
		public string func;	// 1| 功能函数名
	}
	
	[System.Serializable]
	public class UiUrl {
		public string url;	// 0| 界面名
		public string funcId;	// 1| 按钮ID
	}
	
	// ScriptTbl End
}
