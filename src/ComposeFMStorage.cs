/*
 * Holds the FirstMenu slots that the CommonStorage base builds, one per top-level recipe. GetSlot
 * collects each built slot's FirstMenu. Fill hides every slot, then shows and fills the first
 * recipelist.Count slots in order.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 合成一级菜单仓库
/// </summary>
public class ComposeFMStorage : CommonStorage {
	
	private List<FirstMenu> _menulist = new List<FirstMenu>();
	public List<FirstMenu> menuList {
		get {
			return _menulist;
		}
	}
	
	protected override void GetSlot(GameObject go) {
		FirstMenu menu = go.GetComponent<FirstMenu>();
		_menulist.Add(menu);
	}
	
	protected override void ClearStorage()
	{
		_menulist = new List<FirstMenu>();
	}
	
	public void Fill(List<Recipe> recipelist)
	{
		HideAllSlot();
		for(int i = 0; i < recipelist.Count; i ++)
		{
			// Assumes Build created at least as many slots as there are recipes.
			_menulist[i].gameObject.SetActive(true);
			_menulist[i].UpdateMenu(recipelist[i]);
		}
	}
}
