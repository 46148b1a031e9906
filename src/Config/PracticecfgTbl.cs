/*
 * A Unity asset whose rows declare no fields, so its rows carry no values.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Config {
	public class PracticecfgTbl : ScriptableObject {
		public List<Practicecfg> data;
	}
	
	[System.Serializable]
	public class Practicecfg {
	}
	
	// ScriptTbl End
}
