/*
 * Shows a cumulative recharge or consumption activity selected by type. The activity has an amount
 * label, a date range, a row per reward and a progress bar with one marker per threshold.
 * UpdateView reads the per-type info from the manager and pairs each configured reward with the
 * server status of the same id. updateItems then lays out the rows, sorting claimed rewards last,
 * syncs the threshold markers and interpolates the bar. A static reference lets UpdateMySelf
 * refresh the last shown view from elsewhere.
 */
using UnityEngine;
using PureMVC.Patterns;
using System.Collections.Generic;
using System;
using NetProtocol;

class NewAccumulativeActivityView : NewActivityChild
{    
    public UILabel moneyLab;
    public UILabel activityDateLab;
    public UIButton rechargeBtn;
    public UIProgressBar bar;
    public UILabel activityDescLab;

    private NetProtocol.CumulativeRechargeConsumeInfo resp;

    public UIGrid itemList;
    public GameObject itemPrefab;

    public GameObject holePrefab;
    public UIGrid holeList;

    Dictionary<int, NewActivityRechargeHole> holeDic = new Dictionary<int, NewActivityRechargeHole>();
    List<NewAccumulativeActItem> itemDic = new List<NewAccumulativeActItem>();

    /// <summary>
    /// The view that last ran UpdateView; UpdateMySelf refreshes it with its remembered type.
    /// </summary>
    static NewAccumulativeActivityView mCurShowPlane;

    int mCurType;

    void Start()
    {
        UIEventListener.Get(rechargeBtn.gameObject).onClick = delegate(GameObject e)
        {
            Facade.Instance.SendNotification("recharge_show_panel", null);
        };
    }

    public static void UpdateMySelf()
    {
        // Nothing is refreshed unless that view is still active in the hierarchy.
        if (mCurShowPlane != null && mCurShowPlane.gameObject != null && mCurShowPlane.gameObject.activeInHierarchy) 
        {
            mCurShowPlane.UpdateView(mCurShowPlane.mCurType);
        }
    }

    public void UpdateView(int type)
    {
        mCurShowPlane = this;
        mCurType = type;
        resp = getData(type);
        // With no info for this type the view returns early and keeps whatever it showed before.
        if (resp == null)
        {
            return;
        }
        if (resp.type == ActivityConstant.ACCUMULATIVEACT_RECHARGE)
        {
            activityDescLab.text = "活动期间累计充值：";
            moneyLab.text = "[00ff00]" + resp.amount + "[ffd200]元[-]";
        }
        else
        {
            activityDescLab.text = "活动期间累计消费：";
            moneyLab.text = "[00ff00]" + resp.amount + "[ffd200]元宝[-]";
        }
        activityDateLab.text = "活动时间：" + ManagerTemplate<TimeManager>.instance.GetDateMD(resp.start_time) + "~" + ManagerTemplate<TimeManager>.instance.GetDateMD(resp.end_time);
        var operateConfig = ManagerTemplate<NewActivityManager>.instance.operateActivityConfigTbl.data.Find(e => e.id == resp.activity_id);

        // Rewards follow config order. A status is copied from the server entry with the same id,
        // so ids the server omits keep the default status.
        NewActivityReward[] rewards = new NewActivityReward[operateConfig.rewards.Count];

        int i = 0;

        operateConfig.rewards.ForEach(delegate(int e)
        {
            NewActivityReward reward = new NewActivityReward();
            reward.id = e;
            if (resp.rewards != null && resp.rewards.Length > 0)
            {
                for (int j = 0; j < resp.rewards.Length; ++j)
                {
                    if (reward.id == resp.rewards[j].id)
                    {
                        reward.status = resp.rewards[j].status;
                        break;
                    }
                }
            }
            else
            {
                reward.status = 0;
            }
            rewards[i++] = reward;
        });
        updateItems(rewards);
    }
    protected override void OnUpdatePanel()
    {
        
    }

    private void updateItems(NewActivityReward[] rewards)
    {
        // Stays 0 until the bar position is fixed at the first unmet threshold.
        float curPercent = 0;
        float backX = 840;
        // Markers are shifted so the last one lands at 840, i.e. 100%. E.g. cellWidth 200 and 4
        // rewards give holeOffX 240 and markers at 240, 440, 640 and 840.
        float forwardX = holeList.cellWidth * (rewards.Length - 1);

        float holeOffX = backX - forwardX;


        float prevConditionValue = 0;
        holeList.transform.localPosition = new Vector3(holeOffX - 420, 10);
        List<NewActivityReward> sortRewards = new List<NewActivityReward>(rewards);

        // Claimed rewards (status 2) get 1000 added to their sort key, so they follow all others;
        // each group is ordered by id.
        sortRewards.Sort((NewActivityReward sp1, NewActivityReward sp2) =>
        {
            int ofs1 = sp1.id;
            if (sp1.status == 2)
                ofs1 += 1000;
            int ofs2 = sp2.id;
            if (sp2.status == 2)
                ofs2 += 1000;
            return ofs1 - ofs2;
        });

        for (int i = 0; i < sortRewards.Count; ++i)
        {
            NewActivityReward reward = sortRewards[i];
            OperateActivityRewardData rewardData = ManagerTemplate<NewActivityManager>.instance.operateActivityrewardTbl.data.Find(e => e.id == reward.id);

            NewAccumulativeActItem item;
            if (itemDic.Count <= i)
            {
                GameObject go = NGUITools.AddChild(itemList.gameObject, itemPrefab);
                item = go.GetComponent<NewAccumulativeActItem>();
                itemDic.Add(item);
            }
            else
            {
                item = itemDic[i];
            }

            item.gameObject.SetActive(true);
            item.activityType = resp.type;
            item.activity_id = resp.activity_id;
            item.updateInfo(reward, rewardData);
        }
        // Pooled rows beyond the current reward count are hidden, not destroyed.
        for (int i = sortRewards.Count; i < itemDic.Count; ++i)
            itemDic[i].gameObject.SetActive(false);

        // Holes of rewards this activity does not list are removed.
        foreach (int id in new List<int>(holeDic.Keys))
        {
            if (Array.FindIndex(rewards, e => e.id == id) < 0)
            {
                Destroy(holeDic[id].gameObject);
                holeDic.Remove(id);
            }
        }

        // Markers use the unsorted config order so they stay ordered by threshold on the bar.
        for (int i = 0; i < rewards.Length; ++i)
        {
            NewActivityReward reward = rewards[i];
            OperateActivityRewardData rewardData = ManagerTemplate<NewActivityManager>.instance.operateActivityrewardTbl.data.Find(e => e.id == reward.id);

            NewActivityRechargeHole hole = null;
            if (!holeDic.ContainsKey(reward.id))
            {
                GameObject go = NGUITools.AddChild(holeList.gameObject, holePrefab);
                hole = go.GetComponent<NewActivityRechargeHole>();
                holeDic[reward.id] = hole;
            }
            else
            {
                hole = holeDic[reward.id];
            }

            // Only the first condition value of each reward is used as its threshold.
            int conditionValue = rewardData.conditions[0].value;
            bool isSatisfaction = resp.amount >= conditionValue;
            float prevPercent = 0;

            // Interpolates inside the first unmet segment. With markers as above, thresholds 100
            // and 200 and amount 150: prev is 240/840 ≈ 0.286, next is 440/840 ≈ 0.524, fraction
            // 0.5, giving ≈ 0.405.
            if (!isSatisfaction && curPercent == 0 && resp.amount > 0)
            {
                float holeX = 0;
                if (i != 0)
                {
                    holeX = ((i - 1) * holeList.cellWidth + holeOffX);
                    prevPercent = holeX / backX;
                }
                else
                {
                    prevPercent = 0;
                }

                holeX = i * holeList.cellWidth + holeOffX;
                curPercent = holeX / backX;

                // prevConditionValue is a float, so this is float division, not integer division.
                float fraction = (resp.amount - prevConditionValue) / (conditionValue - prevConditionValue);
                float proportion = curPercent - prevPercent;
                prevPercent = prevPercent + fraction * proportion;
                curPercent = prevPercent;
            }
            prevConditionValue = conditionValue;
            hole.Init(conditionValue, isSatisfaction);
        }
        // When every threshold is met curPercent is still 0, so a positive amount fills the bar;
        // an amount of 0 leaves it empty.
        if (resp.amount > 0 && curPercent == 0)
            curPercent = 1;
        bar.value = curPercent;
    }

    private void updateBar()
    {

    }

    public NetProtocol.CumulativeRechargeConsumeInfo getData(int type = 0)
    {
        // Returns null when the manager holds no info for this type.
        if(ManagerTemplate<NewActivityManager>.instance.nCumulativeRechargeConsumeInfoResp.ContainsKey(type))
        {
            return ManagerTemplate<NewActivityManager>.instance.nCumulativeRechargeConsumeInfoResp[type];
        }
        
        return null;
    }
}
