/*
 * A Unity asset of text entries, each found by its string key.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Config {
	public class OTDataTbl : ScriptableObject {
		public List<OTData> data;
	}
	
	[System.Serializable]
	public class OTData {
		public string key;	// 0| 文本键
		public string content;	// 1| 文本内容
	}
	
	// ScriptTbl End
}
