using System.Collections.Generic;
using UnityEngine;

namespace Config {
	public class WingcfgTbl : ScriptableObject {
		public List<Wingcfg> data;
	}
	
	[System.Serializable]
	public class Wingcfg {
		public int id;	// 0| ID
		public string name;	// 1| 名称
		public int wingLevel;	// 2| 翅膀等级
		public string panelResourceId;	// 3| 界面商资源素材
		public string sceneResourceId;	// 4| 场景翅膀资源素材
		public string paintResourceId;	// 5| 翅膀绘制参数
		public int fights;	// 6| 战斗力
		public List<Property> extraAttrs;	// 7| 额外属性
		public int upTime;	// 8| 进阶时间
		public int upLevel;	// 9| 进阶上限
		public List<GoodsList> upCond;	//10|  升阶条件
		public List<CurrencyType> upCurrency;	//11|  升阶消耗
		public int upMinNum;	//12|  最少幸运升阶
		public int upMaxNum;	//13|  最多幸运升阶
		public int successChance;	//14|  成功率升阶
		public int process;	//15|  进度
		public int broadcastId;	//16|  广播ID
		public int lastId;	//17|  进阶ID
		public int nextId;	//18|  后续ID
		public int validTime;	//19|  过时限制
		public int backTime;	//20|  回收期
		public List<GoldList> activeIngot;	//21|  元宝激活
		public int upMeterialShopId;	//22|  进阶材料商店ID
	}
	
	// ScriptTbl End
}
