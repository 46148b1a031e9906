using Config;
using UnityEngine;

/// <summary>
/// The item tips (UIManager.CreateTips): a goods' icon, coloured name and description. Its
/// close button, or opening other tips, removes it.
/// </summary>
public class NewNormalTips : UIViewBase
{
	public const string PATH = "UI/Prefab/Tips/NewNormalTips";

	public UISprite icon;
	public UILabel txtName;
	public UILabel txtIntro;
	public UIButton btnClose;

	void Awake()
	{
		Pool.GetComponent<UIEventListener>(btnClose).onClick = OnClickbtnClose;
	}

	/// <summary>
	/// Shows the goods; an unknown goods is logged and closes the tips.
	/// </summary>
	public void ShowTips(long goodsId)
	{
		Goodscfg cfg = ManagerTemplate<ItemManager>.instance.GetGoodsCfg(goodsId);
		if (cfg == null)
		{
			JZLog.LogError("NewNormalTips: unknown goods " + goodsId);
			Destroy(gameObject);
			return;
		}
		ManagerTemplate<AniResManager>.instance.SetItemIcon(icon, cfg.icon);
		txtName.text = "[" + ManagerTemplate<ItemManager>.instance.GetColorCode(cfg) + "]" + cfg.goodsName + "[-]";
		txtIntro.text = cfg.intro;
		gameObject.SetActive(true);
	}

	private void OnClickbtnClose(GameObject go)
	{
		Destroy(gameObject);
	}
}
