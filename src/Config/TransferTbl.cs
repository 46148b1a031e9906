/*
 * Teleport point records in a ScriptableObject. Each record has a trigger range in its scene and a
 * list of destination ranges.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Config {
	public class TransferTbl : ScriptableObject {
		public List<TransferTemplate> data;
	}
	
	[System.Serializable]
	public class TransferTemplate {
		public int transferId;	// 0| 传送点ID
		public Range currentRange;	// 1| 传送意图范围
		public int sceneId;	// 2| 当前地图ID
		public string sceneName;	// 3| 当前地图名字
		public List<Range> destination;	// 4| 目的地集合
	}
	
	// ScriptTbl End
}
