/*
 * Shows a closing popup of login rewards not yet collected: each opening takes the first unclaimed
 * day and the next unclaimed gift day from the server data, keeps the goods matching the player's
 * career and sex, and fills a fixed row of six reused slots. One button closes the popup, the
 * other calls the SDK exit.
 */
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using ZALMERIOEngine.Managers;
using Config;
using NetProtocol;


public class CloseGamePanel:Panel
{
	public UILabel txtSpecialDay;
	public GameObject rewardTemplate;
	public UIGrid grid;
	public UIButton btnContinue;
	public UIButton btnLoginOut;
	
	private LoginRewardConfigTbl loginRewardTbl;
	private bool isbuild = false;
	private List<LoginRewardData> loginRewardDataList = new List<LoginRewardData>();
	private List<CommonItemSlot> rewardslotlist = new List<CommonItemSlot>();
	private int maxrewardnum = 6;//最大奖励数量
	
	protected override void _FirstInit()
	{
		Pool.GetComponent<UIEventListener> (btnContinue).onClick = _OnClickContinue;
		Pool.GetComponent<UIEventListener> (btnLoginOut).onClick = _OnClickLoginOut;

		loginRewardTbl = ManagerTemplate< DailyLoginGiftManager>.instance.getLoginRewardTbl;


	}

	protected override void _Init()
	{
		PlayerLoginRewardDataResp response = ManagerTemplate< DailyLoginGiftManager>.instance.responeData;
		// The order matters: the data list must be built, and the slots created, before
		// BuildRewardList fills them.
		BuildLoginRewardDataList(response);
		BuildRewardObjectList();
		BuildRewardList();

	
	}
	
	 private void _OnClickContinue(GameObject go)
	{
		ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/DailyLoginGift/CloseGamePanel");
	}

	private void _OnClickLoginOut(GameObject go)
	{
		ManagerTemplate<SDKManager>.instance.Exit();
		
	}

	public void BuildLoginRewardDataList(PlayerLoginRewardDataResp response)
	{
		if(loginRewardTbl != null && response!=null)
		{

			loginRewardDataList.Clear();
			PlayerLoginRewardDataInfo[] dayInfos = response.login_reward_data;
			if(dayInfos!=null)
			{
				// Table rows and server day entries are paired by position, so entry i must
				// describe row i.
				for(int i=0;i<loginRewardTbl.data.Count;i++)
				{
					
					// Only the first unclaimed day is taken here; unless it is day 30 the loop
					// moves on, so that day is not also tested as the gift day. Example: day 3
					// unclaimed first and day 7 unclaimed with spree 1 gives the list [day 3, day
					// 7] and the label 7.
					if(dayInfos[i].status == 0&&loginRewardDataList.Count ==0)
					{
						//当天礼包未领取
						loginRewardDataList.Add( loginRewardTbl.data[i] );
						if(dayInfos[i].day!=30){
							continue;
						}
					}
					
					// The first later unclaimed spree day ends the search and sets the label; with
					// none, only the first unclaimed day is listed.
					if(dayInfos[i].status==0&&dayInfos[i].spree==1)
					{
							txtSpecialDay.text=dayInfos[i].day.ToString(); 
							loginRewardDataList.Add( loginRewardTbl.data[i] );
							break;
					
					}
				}
				
			}

			
		}
	
	}


	private void BuildRewardObjectList()
	{
		if(!isbuild)
		{
			for(int i = 0; i < maxrewardnum; i++)
			{
				GameObject go = NGUITools.AddChild(grid.gameObject ,rewardTemplate);
				CommonItemSlot slot = go.GetComponent<CommonItemSlot>();
				rewardslotlist.Add(slot);
			}
			grid.Reposition();
			isbuild = true;
		}
	}



	public void BuildRewardList()
	{

		List<InvGameItem> GiftList = new List<InvGameItem>();

		if(loginRewardDataList != null)
		{

			foreach(LoginRewardData loginReward in loginRewardDataList)
			{
				foreach(RewardGoods goods in loginReward.rewardGoods)
				{
					Goodscfg itemCfg = ManagerTemplate<ItemManager>.instance.GetGoodsCfg(goods.goodsId);
					if( itemCfg == null )
						continue;
					// A career or sex of 0 in the goods config matches any player.
					if((itemCfg.career == PlayerManager.me.career || itemCfg.career == 0) && (itemCfg.sex == PlayerManager.me.sex || itemCfg.sex == 0))
					{
						GiftList.Add(new InvGameItem(goods.goodsId,0,(short)goods.number));
					}

				}
			}
			_fillRewardListData(GiftList);
		}
		
		
	}
	
	private void _fillRewardListData(List<InvGameItem> itemlist)
	{
		if(itemlist !=null && rewardslotlist != null)
		{
			JZLog.Log("######rewardslotlist.Count"+rewardslotlist.Count,string.Empty);
			// At most six items are shown; the rest are dropped, and slots past the items are emptied.
			for(int i=0;i<rewardslotlist.Count;i++ )
			rewardslotlist[i].UpdateCommonItemSlot(i<itemlist.Count ? itemlist[i] : null,true);
		}
		
	}
}
