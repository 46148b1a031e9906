/*
 * Fills one rank row. Ranks 1, 2 and 3 each get their own color tag and all other ranks share one,
 * applied to rank, name and amount, while VipManager fills the VIP grid and card sprite.
 */
using UnityEngine;

public class WeeklyRankItem : MonoBehaviour
{
	public UILabel nRankLabletxt;
	public UILabel nPlayerNametxt;
	public UILabel nPlayerRechargetxt;
	public UIGrid nVipGrid;
	public UISprite[] nVipList;
	public UISprite nCard;
	
	public void SetInfo(NetProtocol.WeekRankPlayerPower _resp)
	{
		string ColorStr="[e7c395]";
		if(_resp.rank==1)
		{
			ColorStr="[fff839]";
		}
		else if(_resp.rank==2)
		{
			ColorStr="[f95cff]";
		}
		else if(_resp.rank==3)
		{
			ColorStr="[3fd0ff]";
		}
		ManagerTemplate<VipManager>.instance.GetPlayerVipAndCardInfo(_resp.vip, (byte) _resp.card, nVipGrid, nVipList, nCard);
		nRankLabletxt.text=ColorStr+_resp.rank.ToString()+"[-]";
		nPlayerNametxt.text=ColorStr+_resp.name.ToString()+"[-]";
		nPlayerRechargetxt.text=ColorStr+_resp.num.ToString()+"[-]";
	}
}
