using UnityEngine;

/// <summary>
/// Currencies a screen shows the player's balance of, named as the PlayerAllInfo fields that hold
/// them.
/// </summary>
public enum PersistentCurrency
{
	gold,
	bind_gold,
	honor,
}

/// <summary>
/// What a CurrencyOption shows: an amount of a currency (a PlayerAllInfo field name), and whether
/// the player has that much. isInvalid is true when the amount is affordable, as the screens use it.
/// </summary>
public class CurrencyParam
{
	public string currency;
	public int num;
	public bool isInvalid;
	/// <summary>
	/// The label that shows the amount in place of the option's own.
	/// </summary>
	public UILabel valueLabel;
	/// <summary>
	/// Greys the currency's icon when the amount is not affordable.
	/// </summary>
	public bool useMaskColor = true;

	/// <summary>
	/// isInvalid starts as whether the player holds num of the currency.
	/// </summary>
	public static CurrencyParam Create(string currency, int num)
	{
		CurrencyParam param = new CurrencyParam();
		param.currency = currency;
		param.num = num;
		param.isInvalid = PlayerManager.me != null && ManagerTemplate<PlayerManager>.instance.GetProperty<int>(currency) >= num;
		return param;
	}
}

/// <summary>
/// An amount of a currency: its icon, and the amount, red when it is not affordable.
/// </summary>
public class CurrencyOption : UIViewBase
{
	public UISprite icon;
	public UILabel txtValue;

	public void Init(CurrencyParam param)
	{
		ManagerTemplate<AniResManager>.instance.SetItemIcon(icon, ManagerTemplate<ItemManager>.instance.CalMoneySpName(param.currency));
		icon.color = !param.isInvalid && param.useMaskColor ? Color.gray : Color.white;
		UILabel label = param.valueLabel != null ? param.valueLabel : txtValue;
		label.text = (param.isInvalid ? string.Empty : "[ff0000]") + SimpleCalculator.FormatNum_Tenthousand(param.num);
	}
}
