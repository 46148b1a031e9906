/*
 * Holds SecondMenu slots and fills them with the sub-recipes the player's level allows.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 合成二级菜单仓库
/// </summary>
public class ComposeSMStorage : CommonStorage {
	
	private List<SecondMenu> _menulist = new List<SecondMenu>();
	public List<SecondMenu> menuList {
		get {
			return _menulist;
		}
	}
	
	protected override void GetSlot(GameObject go) {
		SecondMenu sr = go.GetComponent<SecondMenu>();
		_menulist.Add(sr);
	}
	
	protected override void ClearStorage()
	{
		_menulist = new List<SecondMenu>();
	}
	
	public void Fill(List<SubRecipe> subrecipelist)
	{
		HideAllSlot();
		int curidx = 0;
		for(int i = 0; i < subrecipelist.Count; i ++)
		{
			// 子菜单需要满足玩家的等级条件
			if(subrecipelist[i].composecfglist.Exists(e=>{return e.lv <= PlayerManager.me.lv;}))
			{
				// curidx advances only for sub-recipes that pass, so they pack into consecutive
				// slots. If entries 0 and 2 pass and entry 1 fails, they land in slots 0 and 1. An
				// entry passes when any of its configs has lv at or below the player's level.
				_menulist[curidx].gameObject.SetActive(true);
				_menulist[curidx].UpdateMenu(subrecipelist[i]);
				curidx ++;
			}
		}
	}
}
