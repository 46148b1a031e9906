/*
 * A ScriptableObject of FunctionOpenCfg rows, one per function, keyed by its id.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Config {
	public class FunctionOpenCfgTbl : ScriptableObject {
		public List<FunctionOpenCfg> data;
	}
	
	[System.Serializable]
	public class FunctionOpenCfg {
		public int id;	// 0| 功能ID（PlayerManager.OwnPanelType）
	}
	
	// ScriptTbl End
}
