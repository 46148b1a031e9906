using System.Collections.Generic;
using UnityEngine;

namespace Config {
	public class WingcfgnewTbl : ScriptableObject {
		public List<Wingcfgnew> data;
	}
	
	[System.Serializable]
	public class Wingcfgnew {
		public int id;	// 0|  翅膀ID
		public string name;	// 1| 名称
		public int career;	// 2| 职业ID
		public string panelResourceId;	// 3| 翅膀界面展示资源ID
		public string sceneResourceId;	// 4| 翅膀场景资源ID
		public string paintResourceId;	// 5| 翅膀绘制参数 艺术中心提供
		public int isFirstChargeGift;	// 6| 判断是否是首冲大礼
		public int vipLvRequire;	// 7| VIP等级要求
		public int isVipWing;	// 8| 是否激活vip翅膀；【0： 未激活；1：已激活】
		public int activeLv;	// 9| 激活等级
		public int activeBindGold;	// 10| 绑钻激活消耗
		public int activeGold;	// 11| 元宝激活消耗
		public List<GoodsList> uplvCond;	// 12| 进阶条件【物品材料】
		public List<WingUp> uplvBindGold;	// 13| 绑钻消耗
		public List<WingUp> uplvGold;	// 14| 元宝消耗
		public List<Property> wingAttrs;	// 15| 翅膀属性 翅膀ID
		public int starCount;	// 16| 升星上限
		public int starLv;	// 17| 升星所需进阶等级
		/// <summary>
		/// The three ratio fields are per mille, e.g. 50 adds 5% to the wing attributes.
		/// </summary>
		public int activeAttrsRatio;	// 18| 激活增加属性(千分比)
		public int upStarAttrsRatio;	// 19| 升星增加属性(千分比)
		public int upLvAttrsRatio;	// 20|  进阶增加属性(千分比)
		public string panelImgId;	// 21|  翅膀面板图标
		public int interval;	// 22|  进阶间隔
		public Increment materialIncre;	// 23|  材料递增模式[材料]递增模式[修正系数,幂值]
		public Increment bindGoldIncre;	// 24|  绑钻递增模式
		public Increment goldIncre;	// 25|  元宝递增模式
		public List<WingUp> upCountLimit;	// 26|  进阶次数限制
	}
	
	// ScriptTbl End
}
