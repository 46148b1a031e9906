using UnityEngine;

/// <summary>
/// The confirm dialog: a text, an optional cost in goods of the bag, and an OK and a cancel
/// button. A button with no handler set closes the dialog.
/// </summary>
public class TiShiView : UIViewBase
{
	public UILabel txtDec;
	public UISprite spCost;
	public UILabel txtCost;
	public UIButton btnOK;
	public UIButton btnCancel;

	private UIEventListener.VoidDelegate onOK;
	private UIEventListener.VoidDelegate onCancel;

	void Awake()
	{
		Pool.GetComponent<UIEventListener>(btnOK).onClick = OnClickbtnOK;
		Pool.GetComponent<UIEventListener>(btnCancel).onClick = OnClickbtnCancel;
	}

	public void setEvent(UIEventListener.VoidDelegate ok, UIEventListener.VoidDelegate cancel)
	{
		onOK = ok;
		onCancel = cancel;
	}

	/// <summary>
	/// The buttons' names; okHint and cancelHint 1 light the buttons' red dots; showCancel 0 hides
	/// the cancel button; a non-empty sprite replaces a button's sprite.
	/// </summary>
	public void setBtName(string okName, string cancelName, int okHint, int cancelHint, int showCancel, string okSprite, string cancelSprite)
	{
		SetButton(btnOK, okName, okHint, okSprite);
		SetButton(btnCancel, cancelName, cancelHint, cancelSprite);
		btnCancel.gameObject.SetActive(showCancel == 1);
	}

	/// <summary>
	/// The text, and when cost is above 0 what it costs in goods costGoodsId: its icon, and the
	/// bag's count against the cost, green when the bag holds enough, else red.
	/// </summary>
	public void setDec(string dec, int cost, int costGoodsId)
	{
		txtDec.text = dec;
		bool hasCost = cost > 0;
		spCost.gameObject.SetActive(hasCost);
		txtCost.gameObject.SetActive(hasCost);
		if (!hasCost)
			return;
		Config.Goodscfg cfg = ManagerTemplate<ItemManager>.instance.GetGoodsCfg(costGoodsId);
		ManagerTemplate<AniResManager>.instance.SetItemIcon(spCost, cfg == null ? string.Empty : cfg.icon);
		int have = ManagerTemplate<ItemManager>.instance.SpecifyItemCount(costGoodsId);
		txtCost.text = (have >= cost ? "[00ff00]" : "[ff0000]") + have + "/" + cost;
	}

	private void SetButton(UIButton button, string text, int hint, string sprite)
	{
		button.SetButtonLabel(text);
		if (button.hint != null)
			button.hint.status = hint == 1 ? ButtonHint.Status.NormalHit : ButtonHint.Status.Normal;
		if (!string.IsNullOrEmpty(sprite))
			button.normalSprite = sprite;
	}

	private void OnClickbtnOK(GameObject go)
	{
		if (onOK != null)
			onOK(go);
		else
			gameObject.SetActive(false);
	}

	private void OnClickbtnCancel(GameObject go)
	{
		if (onCancel != null)
			onCancel(go);
		else
			gameObject.SetActive(false);
	}
}
