/*
 * Serializable integer x and y coordinate pair for config data.
 */
using ZALMERIOEngine;
using ZALMERIOEngine.Loader;
using ZALMERIOEngine.Managers;
using UnityEngine;
namespace Config {
	[System.Serializable]
	public class XY {
		public int x;	// 0| x坐标
		public int y;	// 1| y坐标
	}
}
