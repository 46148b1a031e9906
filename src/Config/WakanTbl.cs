/*
 * Per-level upgrade records in a ScriptableObject, holding conditions, costs and the attributes at
 * that level.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Config
{
	public class WakanTbl : ScriptableObject
	{
		public List<WakanTemplate> data;
	}
	[System.Serializable]
	public class WakanTemplate
	{
		public int level;	// 0| 当前神之元素等级
		public List<UpConds> conds;	// 1| 升级条件
		public List<UpCosts> costs;	// 2| 升级消耗
		public Attrs attrs;	// 3| 属性
	}
	
}
