/*
 * A ScriptableObject of LuckyBaseConfig rows, one per type, each with a description and a list of
 * goods ids to preview.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Config {
	public class LuckyBaseConfigTbl : ScriptableObject {
		public List<LuckyBaseConfig> data;
	}
	
	[System.Serializable]
	public class LuckyBaseConfig {
		public int id;	// 0| 寻宝类型
		public int isShow;	// 1| 是否显示查看物品（1：显示）
		public string desType;	// 2| 类型描述
		public List<int> showItems;	// 3| 查看物品（物品ID）
	}
	
	// ScriptTbl End
}
