/*
 * Holds the RecipeMenu slots built by the CommonStorage base and fills one per compose config of
 * the chosen sub-recipe. Fill hides every slot, shows and updates the first recipelist.Count slots
 * in order, and then switches togCancel on.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 合成列表仓库
/// </summary>
public class ComposeRecipeStorage : CommonStorage {
	
	public UIToggle togCancel;						// 合成目标选择按钮
	
	private List<RecipeMenu> _recipelist = new List<RecipeMenu>();
	public List<RecipeMenu> recipelist {
		get {
			return _recipelist;
		}
	}
	
	protected override void GetSlot(GameObject go) {
		RecipeMenu recipe = go.GetComponent<RecipeMenu>();
		_recipelist.Add(recipe);
	}
	
	protected override void ClearStorage()
	{
		_recipelist = new List<RecipeMenu>();
	}
	
	/// <summary>
	/// 构建仓库
	/// </summary>
	public void Fill(List<Config.Composecfg> recipelist)
	{
		HideAllSlot();
		for(int i = 0; i < recipelist.Count; i ++)
		{
			// Assumes Build made at least recipelist.Count slots; ComposeMenu builds
			// MaxFinalRecipe of them.
			_recipelist[i].gameObject.SetActive(true);
			_recipelist[i].UpdateMenu(recipelist[i]);
		}
		// Set after every fill, so togCancel is on whenever a new list is shown.
		togCancel.value = true;
	}
}
