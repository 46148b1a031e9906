/*
 * A ScriptableObject listing CfgGemstoneCellMosaic rows; the row class declares no fields.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Config {
	public class CfgGemstoneCellMosaicTbl : ScriptableObject {
		public List<CfgGemstoneCellMosaic> data;
	}
	
	[System.Serializable]
	public class CfgGemstoneCellMosaic {
	}
	
	// ScriptTbl End
}
