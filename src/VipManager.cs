/// <summary>
/// VIP levels and month cards as the screens show them.
/// </summary>
public class VipManager : ManagerTemplate<VipManager>
{
	/// <summary>
	/// Shows a player's VIP level in the digit sprites of vipList ("vip_&lt;digit&gt;", the rest and all
	/// of them at level 0 hidden), laid out by grid, and the month card's sprite ("card_&lt;card&gt;",
	/// hidden without a card).
	/// </summary>
	public void GetPlayerVipAndCardInfo(int vip, byte card, UIGrid grid, UISprite[] vipList, UISprite cardSprite)
	{
		string digits = vip > 0 ? vip.ToString() : string.Empty;
		for (int i = 0; i < vipList.Length; i++)
		{
			vipList[i].gameObject.SetActive(i < digits.Length);
			if (i < digits.Length)
				vipList[i].spriteName = "vip_" + digits[i];
		}
		grid.Reposition();
		cardSprite.gameObject.SetActive(card > 0);
		cardSprite.spriteName = "card_" + card;
	}
}
