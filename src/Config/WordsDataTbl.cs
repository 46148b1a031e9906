/*
 * ScriptableObject that holds a plain list of word strings.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Config {
	public class WordsDataTbl : ScriptableObject {
		public List<string> data;
	}
	
	// ScriptTbl End
}
