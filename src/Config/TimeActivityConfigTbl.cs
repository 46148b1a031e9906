/*
 * ScriptableObject holding the list of timed activity config records.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Config {
	public class TimeActivityConfigTbl : ScriptableObject {
		public List<CfgActivityActivityData> data;
	}
	
	// ScriptTbl End
}
