using System.Collections.Generic;
using UnityEngine;

namespace Config {
	/// <summary>
	/// The compose recipes, grouped on screen by their category and sub-category texts.
	/// </summary>
	public class ComposecfgTbl : ScriptableObject {
		public List<Composecfg> data;
	}
	
	[System.Serializable]
	public class Composecfg {
		public int id;	// 0| 配方ID
		public string typedes;	// 1| 一级菜单
		public string subtypedes;	// 2| 二级菜单
		public int lv;	// 3| 玩家等级要求
		public int preview;	// 4| 合成物品ID
		public List<ComposeGoods> composeGoods;	// 5| 合成方式（每种一组材料）
	}
	
	[System.Serializable]
	public class ComposeGoods {
		public List<ComposeMeterial> goodsList;	// 0| 材料
	}
	
	[System.Serializable]
	public class ComposeMeterial {
		public int id;	// 0| 物品ID
		public int num;	// 1| 数量
	}
	
	/// <summary>
	/// Where a compose or evolution material is got, as StrengDescType says it for strengthening.
	/// </summary>
	[System.Serializable]
	public class DescType {
		public int id;	// 0| 功能ID（0：总是开启）
		public string str1;	// 1| 界面路径
		public string str2;	// 2| 界面位置
		public string str3;	// 3| 来源描述
		public string operdesc;	// 4| 操作指导
		public string icon;	// 5| 图标
	}
	
	// ScriptTbl End
}
