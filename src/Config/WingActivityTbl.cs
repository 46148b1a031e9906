using System.Collections.Generic;
using UnityEngine;

namespace Config {
	public class WingActivityCfgTbl : ScriptableObject {
		public List<WingActivityCfg> data;
	}
	
	[System.Serializable]
	public class WingActivityCfg {
		public int id;	// 0| 主键
		public int version;	// 1| 版本
		public int type;	// 2| 活动类型
		public int openDays;	// 3| 开服天数
		public string target;	// 4| 活动目标
		public int conds;	// 5| 条件值
		public OpenTime startTime;	// 6| 开始时间(格式：yyyy#mm#dd#HH#MM#SS,写-1)会被忽略)
		public int endTime;	// 7| 结束时间(格式：yyyy#mm#dd#HH#MM#SS,写-1)会被忽略)
		public int closeTime;	// 8| 后台关闭时间(格式：yyyy#mm#dd#HH#MM#SS,写-1)会被忽略)
		public List<TypeNumIsbind> reward;	// 9| 奖励
		public int tips;	// 10| 跑马灯效果
		public int tipsTimes;	// 11| 跑马灯次数
		public int tipsInterval;	// 12| 跑马灯间隔
		public string name;	// 13| 活动名称
		public string activityDesc;	// 14| 活动描述
		public string targetDesc;	// 15| 达标描述
		public string timeDesc;	// 16| 活动时间描述
	}
	
	// ScriptTbl End
}
