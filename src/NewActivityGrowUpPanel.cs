/*
 * Lists grow-gift rows keyed by gift type. It reuses existing rows and creates missing ones from
 * the pool, then counts rows in state 2. If that count covers every state, including an empty
 * state array where 0 ≥ 0, the placeholder text is shown.
 */
using UnityEngine;
using PureMVC.Patterns;
using NetProtocol;
using System.Collections.Generic;

class NewActivityGrowUpPanel : NewActivityChild
{
    public PoolViewItem poolItems;
    public UILabel noneText;
    public Dictionary<int, NewActivityGrowUpItem> growGiftDic = new Dictionary<int, NewActivityGrowUpItem>();

    void Awake()
    {
        poolItems.Init();
    }

    protected override void OnUpdatePanel()
    {
        GrowGiftState[] giftStates = ManagerTemplate<NewActivityManager>.instance.growGiftInfoResp.state;
        int count = 0;
        for (int i = 0; i < giftStates.Length; i++)
        {
            GrowGiftState giftState = giftStates[i];
            NewActivityGrowUpItem item = null;
            // Rows are keyed by type, so each type keeps one row across refreshes.
            if (growGiftDic.ContainsKey(giftState.type))
            {
                item = growGiftDic[giftState.type];
            }
            if(item == null)
            {
                item = poolItems.Add<NewActivityGrowUpItem>();
                growGiftDic[giftState.type] = item;
            }
            item.updateState(giftState);
            if (item.isHasReward())
            {
                count++;
            }
        }
        if(count >= giftStates.Length)
        {
            noneText.gameObject.SetActive(true);
        }
        else
        {
            noneText.gameObject.SetActive(false);
        }
        poolItems.Reposition(false);
    }
}
