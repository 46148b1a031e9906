using System.Collections.Generic;
using UnityEngine;

namespace Config {
	/// <summary>
	/// The daily liveness tasks, in the order the vitality panel lists them.
	/// </summary>
	public class LivenessTbl : ScriptableObject {
		public List<LivenessData> data;
	}
	
	[System.Serializable]
	public class LivenessData {
		public int id;	// 0| 任务ID（服务器任务进度的id）
		public string name;	// 1| 任务名称
		public int point;	// 2| 完成可得活跃度
	}
	
	/// <summary>
	/// A liveness reward box's row; the vitality panel shows the boxes from the server's state alone
	/// and passes none.
	/// </summary>
	[System.Serializable]
	public class LivenessRewardData {
	}
	
	// ScriptTbl End
}
