/*
 * A Unity asset listing the meridians; each row holds only its id.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Config {
	public class MeridianscfgTbl : ScriptableObject {
		public List<Meridianscfg> data;
	}
	
	[System.Serializable]
	public class Meridianscfg {
		public int cfgId;	// 0| 经脉ID（按顺序递增）
	}
	
	// ScriptTbl End
}
