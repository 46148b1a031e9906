using System.Collections.Generic;
using UnityEngine;

namespace Config {
	public class TeamBossDataTbl : ScriptableObject {
		public List<TeamBossCfg> data;
	}
	
	[System.Serializable]
	public class TeamBossCfg {
		public int id;	// 0| 组队副本id
		public string desc;	// 1| 描述
		public string icon;	// 2| 图标
		public string name;	// 3| 副本名称
		public int sceneId;	// 4| 副本ID
		public int power;	// 5| 战力要求
		public int times;	// 6| 可挑战次数
		public int time;	// 7| 副本限时
		public int minPlayer;	// 8| 最少开启人数
		public int minLevel;	// 9| 玩家最低等级要求
		public int waveInterval;	// 10|  波次间隔
		public int autoRelive;	// 11|  自动复活时间
		public List<int> goodsShow;	// 12|  物品展示
	}
	
	// ScriptTbl End
}
