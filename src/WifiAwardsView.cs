/*
 * Shows the daily wifi reward: on enable it builds three reusable slots once, fills them from the
 * activity manager's wifi data and sets the claim button from its status. A claim only goes out
 * when the SDK reports a wifi connection; the later result arrives through UpdateData, which
 * refreshes the button, hint and red point.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using NetProtocol;
using Config;
using ZALMERIOEngine.Managers;
using PureMVC.Patterns;

public class WifiAwardsView : UIViewBase, IViewDataUpdate
{
	public UILabel txtGetActivityHint;
	public GameObject RewardList;
	public GameObject RewardTemplate;
	public UIButton btnGetReward;

	public UIGrid grid;

	public GameObject tipsPlace;

	/// <summary>
	/// Set after the first build so later enables reuse the same slots.
	/// </summary>
	private bool isbuild = false;
	//最大奖励数量
	private int maxrewardnum = 3;

	private List<CommonItemSlot> rewardslotlist = new List<CommonItemSlot>();

	// Use this for initialization
	void Start () {
		Pool.GetComponent<UIEventListener>(btnGetReward).onClick = OnClickbtnGetReward;
	}

	void OnEnable()
	{
		BuildRewardList ();
		CheckOnlineRewardStatus ();
	}

	public void UpdatePanel()
	{
		NetProtocol.WifiRewardGetResp resp = ManagerTemplate<ActivityManager>.instance.getWifiRewardResult;
		// A missing result or result 0 disables claiming and clears the red point; any other
		// result enables it and sets the red point.
		if (resp == null || resp.result == 0) {
			btnGetReward.isEnabled=false;
			txtGetActivityHint.text = "明天再来";
			ManagerTemplate<RedPointManager>.instance.updateRedPoint("WIFI_REWARD", 0);
		} else     
		{
			btnGetReward.isEnabled=true;
			txtGetActivityHint.text = "领    取";
			ManagerTemplate<RedPointManager>.instance.updateRedPoint("WIFI_REWARD", 1);

		}
	}
	
	private void _GetReward()
	{
		

		if (ManagerTemplate<SDKManager>.instance.SDKWifi.IsWifi) {
			//请求领取wifi每日奖励
			Facade.Instance.SendNotification (ActivityCommand.NAME, null, "ACTIVITY_GET_WIFI_REWARD");
		} else {
			// Without wifi a tip is shown instead and nothing is sent.
			TipsManager.ShowTip(358);
		}
	}

	public void CheckOnlineRewardStatus()
	{
		List<InvGameItem> GiftList = new List<InvGameItem>();

		if (ManagerTemplate<ActivityManager>.instance.WifiActivityData != null && ManagerTemplate<ActivityManager>.instance.WifiActivityData.reward != null && ManagerTemplate<ActivityManager>.instance.WifiActivityData.reward.Length>0) {
			List<Gnb>reward = new List<Gnb>(ManagerTemplate<ActivityManager>.instance.WifiActivityData.reward);
			
			foreach(Gnb gift in reward)
			{
				GiftList.Add(new InvGameItem(gift.g,0,(short)gift.n));
			}

			FillRewardList(GiftList);

			// Status 0 is the only case that allows claiming here.
			if (ManagerTemplate<ActivityManager>.instance.WifiActivityData.status == 0) {
				btnGetReward.isEnabled = true;
				txtGetActivityHint.text = "领    取";
			} else {
				btnGetReward.isEnabled = false;
				txtGetActivityHint.text = "明天再来";
			}
		} else {
			// With no reward data an empty list clears every slot, and the button and hint keep
			// their previous state.
			FillRewardList(GiftList);
		}

	}

	private void OnClickbtnGetReward(GameObject go)
	{
		_GetReward ();
	}


	private void BuildRewardList()
	{
		if(!isbuild)
		{
			for(int i = 0; i < maxrewardnum; i++)
			{
				GameObject go = NGUITools.AddChild(grid.gameObject ,RewardTemplate);
				CommonItemSlot slot = go.GetComponent<CommonItemSlot>();
				slot.txtItemName.gameObject.SetActive(true);
				slot.border.gameObject.SetActive(true);
				rewardslotlist.Add(slot);
			}
			grid.Reposition();
			isbuild = true;
		}
	}

	public void FillRewardList(List<InvGameItem> itemlist)
	{
		// At most three rewards show; extra items are dropped and slots past the list are cleared
		// with empty values.
		for(int i = 0;i < rewardslotlist.Count;i++ )
		{
			if (i < itemlist.Count)
			{
				rewardslotlist[i].UpdateSlotWithLocalNameLabel(itemlist[i].itemcfg.id,itemlist[i].total,tipsPlace,true);
			}
			else
			{
				rewardslotlist[i].UpdateSlotWithLocalNameLabel(0, 0, null, false);
			}
		}
	}

	public bool UpdateData(params object[] args)
	{
		
		UpdatePanel ();
		return true;
	}
}
