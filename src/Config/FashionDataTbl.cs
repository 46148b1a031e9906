/*
 * A ScriptableObject of FashionData rows, naming each fashion with separate panel resource ids for
 * male and female characters.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Config {
	public class FashionDataTbl : ScriptableObject {
		public List<FashionData> data;
	}
	
	[System.Serializable]
	public class FashionData {
		public int id;	// 0| 时装ID
		public string name;	// 1| 名称
		public string manPanelResId;	// 2| 男角色界面资源ID
		public string womanPanelResId;	// 3| 女角色界面资源ID
	}
	
	// ScriptTbl End
}
