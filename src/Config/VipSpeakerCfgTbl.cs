/*
 * Per-VIP-level speaker display settings: font size, prefix colour, a list of content colours and
 * playback speed.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Config {
	public class VipSpeakercfgTbl : ScriptableObject {
		public List<VipSpeakercfg> data;
	}
	
	[System.Serializable]
	public class VipSpeakercfg {
		public int viplv;	// 0| VIP等级
		public int fontSize;	// 1| 字体
		public string headerColor;	// 2| 前缀颜色
		public List<string> contentColor;	// 3| 内容颜色
		public int speed;	// 4| 播放速度
	}
	
	// ScriptTbl End
}
