/*
 * Lists the online-time rewards, hides the ones already claimed and offers a get-all button.
 * BuildRewardList creates or reuses one OnlineAwardItem per config row and shows a "none" label
 * when every row is hidden. Each second UpdateTime writes the local online time and re-enables
 * get-all from ActivityManager. UpdateData and OnEnable rebuild the list and refresh each row's
 * title.
 */
using UnityEngine;
using Config;
using System.Collections.Generic;

public class OnlineAwardsView : UIViewBase , IViewDataUpdate
{
    public UILabel txtLeftTime;

    public UIGrid gridOnlineItems;

    public GameObject OneOnlineTemplate;

    public UIButton btnGetAll;

    public UILabel noneText;

    private List<OnlineAwardItem> rewardslotlist = new List<OnlineAwardItem>();

    /// <summary>
    /// Rebuilds the rows and refreshes their titles. Always returns true.
    /// </summary>
    public bool UpdateData(params object[] args)
    {
        BuildRewardList();

        updateState();

        return true;
    }


    // Use this for initialization
    void Start()
    {
        Pool.GetComponent<UIEventListener>(btnGetAll).onClick = OnClickedGetAll;
        BuildRewardList();
        btnGetAll.isEnabled = ManagerTemplate<ActivityManager>.instance.CanGetOnlineReward;
        updateState();
    }

    private void OnClickedGetAll(GameObject obj)
    {
        // Asks every row to claim. Rows that cannot claim skip themselves.
        foreach (OnlineAwardItem item in rewardslotlist)
        {
            item.GetRewards();
        }
        
    }

    void OnEnable()
    {
        BuildRewardList();
        updateState();
        InvokeRepeating("UpdateTime", 0.0f, 1.0f);
    }

    void UpdateTime()
    {
        if (ManagerTemplate<ActivityManager>.instance.OnlineActivityData != null)
        {
            // Overwrites the value updateState wrote, using the local online time.
            txtLeftTime.text =TimeManager.FormatTime(ManagerTemplate<ActivityManager>.instance.getCurLocalOnlineTime(),false);
        }

        btnGetAll.isEnabled = ManagerTemplate<ActivityManager>.instance.CanGetOnlineReward;
    }

    /// <summary>
    /// 重建礼包列表的列表
    /// </summary>
    private void BuildRewardList()
    {
        List<OnlineAwardCfg> onlineList = ManagerTemplate<NewActivityManager>.instance.OnlineAwardsList;

        // 如果已经领取完所有奖品了，
        int showNum = 0;

        for (int i = 0; i < onlineList.Count; i++)
        {
            OnlineAwardItem item = null;
            // setInfo runs only when a row is first created. Later rebuilds reuse rows by index
            // without calling it again.
            if (i >= rewardslotlist.Count)
            {
                GameObject go = NGUITools.AddChild(gridOnlineItems.gameObject, OneOnlineTemplate);
                item = go.GetComponent<OnlineAwardItem>();
                item.setInfo(onlineList[i]);
                rewardslotlist.Add(item);
            }
            else
            {
                item = rewardslotlist[i];
            }

            // Claimed rows are hidden and not counted, so showNum counts the rewards still to be
            // claimed.
            if (ManagerTemplate<ActivityManager>.instance.IsGotOnlineRewardByID(onlineList[i].id))
            {
                // 已经领取啦，则无需显示
                item.gameObject.SetActive(false);
            }
            else
            {
                item.gameObject.SetActive(true);
                showNum++;
            }
           
        }

        if (showNum == 0)
        {
            noneText.gameObject.SetActive(true);
        }
        else
        {
            noneText.gameObject.SetActive(false);
        }
        

        OneOnlineTemplate.SetActive(false);
        gridOnlineItems.Reposition();
    }

    public void updateState()
    {
        if (ManagerTemplate<ActivityManager>.instance.OnlineActivityData != null)
        {
            // Shows OnlineActivityData.times until the next UpdateTime tick replaces it.
            txtLeftTime.text = ManagerTemplate<TimeManager>.instance.TimeFormat_Short(ManagerTemplate<ActivityManager>.instance.OnlineActivityData.times);
            foreach (OnlineAwardItem it in rewardslotlist)
            {
                it.updateState();
            }
        }
    }
}
