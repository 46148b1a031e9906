/*
 * A Unity asset of combat-power rows, each holding only a property name.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Config {
	public class PowercfgTbl : ScriptableObject {
		public List<Powercfg> data;
	}
	
	[System.Serializable]
	public class Powercfg {
		public string propertyname;	// 0| 属性名称
	}
	
	// ScriptTbl End
}
