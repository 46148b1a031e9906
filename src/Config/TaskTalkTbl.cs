/*
 * Task dialogue lines stored in a ScriptableObject, keyed by talk id with an ordering index.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Config {
	public class TaskTalkTbl : ScriptableObject {
		public List<TaskTalkData> data;
	}
	
	[System.Serializable]
	public class TaskTalkData {
		public int talkId;	// 0| ID
		public int index;	// 1| 编号（标记对话顺序）
		public string content;	// 2| 内容
	}
	
	// ScriptTbl End
}
