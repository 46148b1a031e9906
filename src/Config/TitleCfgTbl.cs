using System.Collections.Generic;
using UnityEngine;

namespace Config {
	public class TitlecfgTbl : ScriptableObject {
		public List<Titlecfg> data;
	}
	
	[System.Serializable]
	public class Titlecfg {
		public int id;	// 0| ID
		public string name;	// 1| 称谓名称
		public string color;	// 2| 称谓颜色标记（0：白，1：绿，2：蓝，3：紫，4：橙，5：红）
		public int isText;	// 3| 称谓类型(0文本，1资源)
		public int type;	// 4| 称谓类别
		
		public int aquireType;	// 5| 获取类型（0 ：天生 1：任务 2：副本 3：活动 4：其他）
		public int level;	// 6| 称谓转职COE称谓品阶 【称谓分级】
		public int career;	// 7| 称谓归属职业：0:无职业1:战士,2:法师,3:战弓
		public TitleCondition condition;	// 8| 达成条件 字符串预留(使用字符串按，分开，再搭配XML解析解开)
		
		public string desc;	// 9| 描述
		public string titleSceneId;	// 10| 场景资源ID
		
		public string titleEffectId;	// 11| 场景特效ID
		
		public string titlePanelId;	// 12| 界面商品资源ID(type：1 资源)
		public EquipAttr attrs;	// 13| 称谓属性加成（MAXHP 1）
		
		public List<TitleShowData> attrsShow;	// 14| 称谓加成显示
	}
	
	[System.Serializable]
	public class TitleCondition {
		public int cond;	// 0| 条件
		public int num;	// 1| 等级
	}
	
	/// <summary>
	/// Additive and percentage properties are kept as separate lists. Titlecfg.attrs uses
	/// EquipAttr, not this class.
	/// </summary>
	[System.Serializable]
	public class TitleEquipAttr{
		public List<TitlePropertyList> addProperty;
		public List<TitlePropertyList> percentageProperty;
	}
	[System.Serializable]
	public class TitlePropertyList{
		public string propertyName;
		public int propertyValue;
	}
	
	[System.Serializable]
	public class TitleShowData {
		public int typeCareer;	// 0| 类型，职业
		public string dec;	// 1| 描述信息
		public int typeMin;	// 2| 最小值
		public int typeMax;	// 3| 最大值
	}
	
	// ScriptTbl End
}
