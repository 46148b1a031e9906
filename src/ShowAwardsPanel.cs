using System.Collections.Generic;
using Config;
using ZALMERIOEngine.Managers;
using UnityEngine;
using System;

/// <summary>
/// Popup that lists online or daily-login rewards; it fills its grid once per showing and only
/// closes after a claim click.
/// </summary>
public class ShowAwardsPanel : Panel
{
    public UIButton btnGetAward;
    public UIButton btnClose;
    public UIGrid gridItems;
    public GameObject tipPlace;
    public BGTemplate bg;
    public UILabel txtHint;
    public Action getAwardsAction;

    private bool isBuild = false;

    void Start()
    {
        Pool.GetComponent<UIEventListener>(btnGetAward).onClick = OnClickGetAwards;
        Pool.GetComponent<UIEventListener>(btnClose).onClick = OnClickCloseAwards;
    }

    /// <summary>
    /// UIManager keeps the closed panel and shows it again, so the next build starts from an empty grid.
    /// </summary>
    protected override void _Dispose()
    {
        isBuild = false;
        foreach (Transform slot in gridItems.transform)
            Destroy(slot.gameObject);
    }

    private void OnClickCloseAwards(GameObject obj)
    {
        ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/DailyActivity/DailyAwards/ShowAwardsPanel");
    }

    private void OnClickGetAwards(GameObject obj)
    {
        // The popup closes even when no claim action was set.
        if (getAwardsAction != null)
        {
            getAwardsAction();
        }

        OnClickCloseAwards(null);
    }

    public void BuildOnlineRewards(List<Config.OnlineReward> rewards, bool canGetAward)
    {
        // Slots are appended to the grid, so a second build would duplicate them; only the first
        // call per showing takes effect.
        if (isBuild)
        {
            return;
        }

        isBuild = true;
        bg.SetTitle("在线奖励");

        for (int i = 0; i < rewards.Count; i++)
        {
			CommonItemSlot item=(CommonItemSlot)ManagerTemplate<UIManager>.instance.CreateUIView(UIManager.ObjectType.OT_ITEM,gridItems.gameObject,string.Empty);
			item.UpdateSlotWithLocalNameLabel(rewards[i].goodsid,rewards[i].number,tipPlace,true);
        }

        gridItems.Reposition();
        btnGetAward.isEnabled = canGetAward;
    }

    public void BuildLoginRewards(List<RewardGoods> rewardGoods, bool canGetAward)
    {
        if (isBuild)
        {
            return;
        }
        isBuild = true;
        bg.SetTitle("每日登录奖励");
        txtHint.text = "亲，记得每日来领大礼包哦！";

        for (int i = 0; i < rewardGoods.Count; i++)
        {
			Goodscfg itemCfg = ManagerTemplate<ItemManager>.instance.GetGoodsCfg(rewardGoods[i].goodsId);
			if( itemCfg == null )
				continue;
			// && binds tighter than ||, so items with career 0 show for everyone regardless of
			// sex; otherwise career must match and sex must match or be 0.
			if(itemCfg.career == PlayerManager.me.career  && (itemCfg.sex == PlayerManager.me.sex || itemCfg.sex == 0) || itemCfg.career == 0)
			{
				CommonItemSlot item = (CommonItemSlot)ManagerTemplate<UIManager>.instance.CreateUIView(UIManager.ObjectType.OT_ITEM, gridItems.gameObject, string.Empty);
				item.UpdateSlotWithLocalNameLabel(rewardGoods[i].goodsId, rewardGoods[i].number, tipPlace, true);
			}

        }

        gridItems.Reposition();
        btnGetAward.isEnabled = canGetAward;
    }
}
