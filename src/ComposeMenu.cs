/*
 * Runs a three-level crafting menu: recipes, then sub-recipes of the chosen recipe, then the
 * compose configs of the chosen sub-recipe. Each show method activates one of the three storages,
 * records the level in currentmenu, stores the chosen recipe or sub-recipe, and calls Build.
 * Filling happens later, in the OnBuildFinish callbacks wired in Awake, which read the stored
 * choice. The back button moves one level up, and UpdateMenu rebuilds whichever level is current.
 */
using UnityEngine;
using ZALMERIOEngine.Managers;

/// <summary>
/// 菜单栏
/// </summary>
public class ComposeMenu : MonoBehaviour {
	
	public UIButton btnLastMenu;					// 回退菜单按钮
	public GameObject markReturn;					// 返回菜单标志
	public UILabel txtLastMenu;						// 返回菜单按钮文字
	
	public ComposeFMStorage fmStorage;				// 合成第一层菜单
	public ComposeSMStorage smStorage;				// 合成第二层菜单
	public ComposeRecipeStorage recipeStorage;		// 合成第三层菜单
	
	// 合成菜单枚举
	private enum CurrentMenu {
		None, First, Second, Third, _LastNotUse,
	}
	
	/// <summary>
	/// Kept so that the back button and UpdateMenu can rebuild level two, and OnBuildSMFinish can
	/// fill it.
	/// </summary>
	private Recipe temprecipe;						// 菜单图层第二层菜单使用
	private SubRecipe tempsubrecipe;				// 合成界面使用
	/// <summary>
	/// Starts at None, so UpdateMenu does nothing until some level has been shown.
	/// </summary>
	private CurrentMenu currentmenu;				// 当前菜单
	
	void Awake() {
		// Filling is deferred to these callbacks, which each storage invokes once its Build
		// completes.
		fmStorage.OnBuildFinish = OnBuildFMFinish;
		smStorage.OnBuildFinish = OnBuildSMFinish;
		recipeStorage.OnBuildFinish = OnBuildRSFinish;
	}
	
	void Start () {
		Pool.GetComponent<UIEventListener>(btnLastMenu).onClick = OnClickbtnLastMenu;
	}
	
	/// <summary>
	/// 更新当前菜单
	/// </summary>
	public void UpdateMenu()
	{
		switch(currentmenu)
		{
		case CurrentMenu.First:
			InitFirstMenu();
			break;
		case CurrentMenu.Second:
			ShowSecondMenu(temprecipe);
			break;
		case CurrentMenu.Third:
			ShowComposeRecipe(tempsubrecipe);
			break;
		}
	}
	
	#region 菜单按钮监测回调
	private void OnClickbtnLastMenu(GameObject go) {
		// At the first level, or before any level is shown, the back button does nothing.
		switch(currentmenu)
		{
		case CurrentMenu.Second:
			InitFirstMenu();
			break;
		case CurrentMenu.Third:
			ShowSecondMenu(temprecipe);
			break;
		}
	}
	#endregion
	
	#region Customize Functions 自定义功能
	/// <summary>
	/// 显示菜单第一层
	/// </summary>
	public void InitFirstMenu() {
		markReturn.SetActive(false);
		txtLastMenu.text = OTManager.instance.GetOT("CRAFT_COMPOSE_MENU_DEFAULT");
		currentmenu = CurrentMenu.First;
		fmStorage.gameObject.SetActive(true);
		smStorage.gameObject.SetActive(false);
		recipeStorage.gameObject.SetActive(false);
		// Builds one slot per recipe in CraftManager.
		fmStorage.Build(ManagerTemplate<CraftManager>.instance.Recipelist.Count);
	}
	
	/// <summary>
	/// 显示菜单第二层
	/// </summary>
	public void ShowSecondMenu(Recipe r) {
		markReturn.SetActive(true);
		currentmenu = CurrentMenu.Second;
		temprecipe = r;
		txtLastMenu.text = temprecipe.typedes;
		fmStorage.gameObject.SetActive(false);
		smStorage.gameObject.SetActive(true);
		recipeStorage.gameObject.SetActive(false);
		// Builds MaxSubRecipe slots. Fill then activates only the sub-recipes that pass the level
		// check.
		smStorage.Build(ManagerTemplate<CraftManager>.instance.MaxSubRecipe);
	}
	
	/// <summary>
	/// 显示合成界面，菜单第三层
	/// </summary>
	public void ShowComposeRecipe(SubRecipe sr) {
		markReturn.SetActive(true);
		currentmenu = CurrentMenu.Third;
		tempsubrecipe = sr;
		txtLastMenu.text = tempsubrecipe.subtypedes;
		fmStorage.gameObject.SetActive(false);
		smStorage.gameObject.SetActive(false);
		recipeStorage.gameObject.SetActive(true);
		recipeStorage.Build(ManagerTemplate<CraftManager>.instance.MaxFinalRecipe);
	}
	#endregion
	
	/// <summary>
	/// 菜单一层构建完成
	/// </summary>
	private void OnBuildFMFinish(GameObject go) {
		fmStorage.Fill(ManagerTemplate<CraftManager>.instance.Recipelist);
		// Scrolls the list back to its start after each refill.
		fmStorage.scrollview.ResetPosition();
	}
	
	/// <summary>
	/// 菜单二层构建完成
	/// </summary>
	private void OnBuildSMFinish (GameObject go) {
		// No sub-recipe list exists until a recipe has been chosen, so the fill is skipped while
		// temprecipe is null.
		if(temprecipe != null) {
			smStorage.Fill(temprecipe.subrecipelist);
			smStorage.scrollview.ResetPosition();
		}
	}
	
	/// <summary>
	/// 合成界面构建完成
	/// </summary>
	private void OnBuildRSFinish (GameObject go) {
		if(tempsubrecipe != null) {
			recipeStorage.Fill(tempsubrecipe.composecfglist);
			recipeStorage.scrollview.ResetPosition();
		}
	}
}
