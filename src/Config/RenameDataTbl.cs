/*
 * A Unity asset of rename costs: an item to use, or gold to pay instead.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Config {
	public class RenameDataTbl : ScriptableObject {
		public List<CfgRename> data;
	}
	
	[System.Serializable]
	public class CfgRename {
		public TypeNum goods;	// 0| 改名消耗物品
		public int gold;	// 1| 无物品时消耗元宝
	}
	
	// ScriptTbl End
}
