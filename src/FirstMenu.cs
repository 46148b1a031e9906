/*
 * One first-level menu entry. UpdateMenu stores a recipe, labels the entry with it and sets the
 * button hint from CraftManager.CheckFRHint. A click sends CRAFT_CHOOSE_COMPOSE_MENU_FIRST with
 * the stored recipe.
 */
using UnityEngine;
using PureMVC.Patterns;

/// <summary>
/// 合成一级菜单
/// </summary>
public class FirstMenu : MonoBehaviour {
	
	public UIButton btnFirstMenu;					// 菜单按钮
	public UILabel txtMenuName;
	
	private Recipe _recipe;
	public Recipe recipe {
		get {
			return _recipe;
		}
	}
	
	void Start () {
		Pool.GetComponent<UIEventListener>(btnFirstMenu).onClick = OnClickbtnFirstMenu;
	}
	
	private void OnClickbtnFirstMenu(GameObject go) {
		if(_recipe != null) {
			Facade.Instance.SendNotification("CRAFT_CHOOSE_COMPOSE_MENU_FIRST", _recipe);
		}
	}
	
	// 更新菜单外观
	public void UpdateMenu(Recipe r) {
		// The label is rewritten only when the recipe changes, and a null recipe leaves the old
		// text in place.
		if(_recipe != r) {
			_recipe = r;
			
			if(_recipe != null) {
				txtMenuName.text = _recipe.typedes;
			}
		}
		
		// The hint is rechecked on every call, even for the same recipe, so a refill can update
		// it.
		if(_recipe != null) {
			// 提示外观
			if(ManagerTemplate<CraftManager>.instance.CheckFRHint(_recipe)) {
				btnFirstMenu.hint.status = ButtonHint.Status.NormalHit;
			}
			else {
				btnFirstMenu.hint.status = ButtonHint.Status.Normal;
			}
		}
	}

}
