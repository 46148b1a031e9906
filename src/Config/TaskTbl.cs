using System.Collections.Generic;
using UnityEngine;

namespace Config {
	public class TaskcfgTbl : ScriptableObject {
		public List<Taskcfg> data;
	}
	
	/// <summary>
	/// One task row. accessWay and deliveryWay are strings naming how the task is taken and handed
	/// in. openFunction is read only for type 7 tasks.
	/// </summary>
	[System.Serializable]
	public class Taskcfg {
		public int id;	// 0|  id
		public int type;	// 1| 任务类型
		public string name;	// 2| 任务名
		public int isSuppTransfer;	// 3| 是否支持传送
		public string desc;	// 4| 任务描述
		public List<TaskCond> accessCond;	// 5| 接取条件
		public List<TaskTarget> target;	// 6| 任务目标
		public List<TaskReward> reward;	// 7| 任务奖励
		public string accessWay;	// 8| 接取方式 talk:对话
		public TaskAccessTarget accessTarget;	// 9| 对话目标
		public string deliveryWay;	// 10| 交付方式 talk:对话 kill:杀怪
		public TaskDeliveryTarget deliveryTarget;	// 11| 交付途径
		public UiFunS openFunction;	// 12| 连接界面方式，只对类型为7的任务生效
		public string taskIcon;	// 13| 任务显示图标
	}
	
	[System.Serializable]
	public class TaskTarget {
		public int type;	// 0| 任务类型
		public int id;	// 1| 任务id
		public int dest;	// 2| 目标值
		/// <summary>
		/// The column note marks this field as no longer used.
		/// </summary>
		public string client;	// 3| 客户端参数 [已废弃]
	}
	
	// ScriptTbl End
}
