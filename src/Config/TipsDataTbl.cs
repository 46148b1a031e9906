using System.Collections.Generic;
using UnityEngine;

namespace Config {
	public class TipsDataTbl : ScriptableObject {
		public List<TipsData> data;
	}
	
	[System.Serializable]
	public class TipsData {
		public int tipsId;	// 0| Tips编号
		public string content;	// 1| Tips内容
		public List<int> tipsType;	// 2| Tips类型(类型没有相交情况)
		public int chatType;	// 3| Tips是否转发聊天（0:不转发 1:转发）
		public List<UiUrl> tipsFunc;	// 4| Tips事件（0:没有事件 1:有事件）
	}
	
	// ScriptTbl End
}
