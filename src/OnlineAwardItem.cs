/*
 * Shows one online-time reward row: its title, its reward slots, and a claim button whose state is
 * polled every second. setInfo assigns the config row and builds the item slots. UpdateTime asks
 * ActivityManager whether the row is claimable or already claimed; otherwise the row is waiting,
 * and only the next row due shows a countdown. Claiming records the id in ActivityManager and
 * sends the request as a PureMVC notification. The reward popup and the parent's get-all button
 * both end up on the same claim path.
 */
using UnityEngine;
using Config;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using NetProtocol;

public class OnlineAwardItem : MonoBehaviour
{
    public UITexture BG;

    public UIButton btnTakeItem;
    public UILabel txtTakeButtonTitle;

    public UIButton btnShowAwards;

    public UILabel txtTitle;
    public UILabel txtRestTime;

    public GameObject itemParent;

    private LoginRewardData currentLoginRewardData;

    /// <summary>
    /// Null until setInfo is called. Until then UpdateTime hides the button and GetRewards does
    /// nothing.
    /// </summary>
    private OnlineAwardCfg curOnlineCfg;

    /// <summary>
    /// Item slots reused by reward index across setInfo calls.
    /// </summary>
    private List<CommonItemSlot> cisList = new List<CommonItemSlot>();

    void Start()
    {
        Pool.GetComponent<UIEventListener>(btnTakeItem).onClick = OnClickBtnTakeItem;
        Pool.GetComponent<UIEventListener>(btnShowAwards).onClick = OnClickBtnShowAwards;
    }

    void OnClickBtnShowAwards(GameObject obj)
    {
        GameObject go = ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/DailyActivity/DailyAwards/ShowAwardsPanel", false, string.Empty, 0, null, 100);
        ShowAwardsPanel showAwardsPanel = go.GetComponent<ShowAwardsPanel>();
        // The popup receives the reward list and whether it can be claimed now. Its get button
        // calls back into OnClickBtnTakeItem.
        showAwardsPanel.BuildOnlineRewards(curOnlineCfg.reward,CanGetRewards());
        showAwardsPanel.getAwardsAction = OnGetAwardsClicked;
    }

    void OnGetAwardsClicked()
    {
        OnClickBtnTakeItem(null);
    }

    public int getCurCfgId()
    {
        if (curOnlineCfg != null)
        {
            return curOnlineCfg.id;
        }
        return 0;
    }

    void OnEnable()
    {
        // Polls immediately and then once a second while the row is enabled.
        InvokeRepeating("UpdateTime", 0.0f, 1.0f);
    }

    /// <summary>
    /// 每秒进行一次轮询的调用过程，用来更新领取按钮状态
    /// </summary>
    void UpdateTime()
    {

        // With no config or no online activity data, the button is hidden and the countdown is
        // cleared.
        if (curOnlineCfg == null || ManagerTemplate<ActivityManager>.instance.OnlineActivityData == null)
        {
            btnTakeItem.gameObject.SetActive(false);
            txtRestTime.text = string.Empty;
            return;
        }

        // Claimable takes priority over claimed, and both take priority over waiting.
        if (CanGetRewards())
        {
            if (!btnTakeItem.gameObject.activeInHierarchy)
            {
                btnTakeItem.gameObject.SetActive(true);
            }
            btnTakeItem.isEnabled = true;
            txtTakeButtonTitle.text = "领    取";
            txtRestTime.text = string.Empty;
        }
        else if (ManagerTemplate<ActivityManager>.instance.IsGotOnlineRewardByID(curOnlineCfg.id))
        {
            // 奖品已领取完毕
            if (!btnTakeItem.gameObject.activeInHierarchy)
            {
                btnTakeItem.gameObject.SetActive(true);
            }
            btnTakeItem.isEnabled = false;
            txtTakeButtonTitle.text = "已领取";
            txtRestTime.text = string.Empty;
        }
        else
        {
            // Finds the first config row whose required time is still ahead of the local online
            // time; if no row is ahead, curIndex stays 0. For example, times 600, 1800 and 3600
            // with 900 online picks index 1.
            List<OnlineAwardCfg> curOnlineCfgList = ManagerTemplate<NewActivityManager>.instance.OnlineAwardsList;
            int curIndex = 0;
            for (int i = 0; i < curOnlineCfgList.Count; i++)
            {
                if (curOnlineCfgList[i].time > ManagerTemplate<ActivityManager>.instance.getCurLocalOnlineTime())
                {
                    curIndex = i;
                    break;
                }
            }



            //   剩余 XXXX
            if (curOnlineCfgList[curIndex].id == curOnlineCfg.id)
            {
                txtRestTime.gameObject.SetActive(true);
            }
            else
            {
                txtRestTime.gameObject.SetActive(false);
            }
         
            // A waiting row shows a disabled button and the remaining time, for example 1800 - 900
            // = 900 passed to TimeFormat_Short.
            if (curOnlineCfg.time > ManagerTemplate<ActivityManager>.instance.getCurLocalOnlineTime())
            {
                btnTakeItem.gameObject.SetActive(true);
                btnTakeItem.isEnabled = false;
                txtTakeButtonTitle.text = "领    取";
                txtRestTime.text = "剩余" + ManagerTemplate<TimeManager>.instance.TimeFormat_Short(curOnlineCfg.time - ManagerTemplate<ActivityManager>.instance.getCurLocalOnlineTime());
            }
        }
    }

    /// <summary>
    /// 领取奖励
    /// </summary>
    /// <param name="go"></param>
    public void OnClickBtnTakeItem(GameObject go)
    {
        // Disables the button and records the id as claimed in ActivityManager before the request
        // goes out through the DailyActivityCommand notification of type TAKE_ONLINE_ITEM.
        btnTakeItem.isEnabled = false;
        ManagerTemplate<ActivityManager>.instance.SetGetOnlineRewardByID(curOnlineCfg.id);
        OnlineRewardGetReq onlineRewardReq = new OnlineRewardGetReq();
        onlineRewardReq.id = (byte)curOnlineCfg.id;
        Facade.Instance.SendNotification(DailyActivityCommand.NAME, onlineRewardReq, "TAKE_ONLINE_ITEM");
    }

    // 设置Item

    public void setInfo(OnlineAwardCfg onlineAwardCfg)
    {
        curOnlineCfg = onlineAwardCfg;

        // Slots beyond the current count are created 120 units apart on x, starting from
        // itemParent's local position. Existing slots are reused and refreshed.
        for (int i = 0; i < curOnlineCfg.reward.Count; i++)
        {

            CommonItemSlot cis = null;
            if (i >= cisList.Count)
            {
                Vector3 newPos = itemParent.transform.localPosition;
                newPos.x = newPos.x + i * 120;
                cis = ManagerTemplate<UIManager>.instance.crateItemSlot(itemParent, UIManager.ObjectType.OT_ITEM);
                cis.gameObject.transform.localPosition = newPos;
                cis.gameObject.transform.parent = itemParent.transform;
                cis.gameObject.transform.localScale = itemParent.transform.localScale;
                cisList.Add(cis);
            }
            else
            {
                cis = cisList[i];
            }


            cis.UpdateSlotWithNum(curOnlineCfg.reward[i].goodsid, Vector3.zero, curOnlineCfg.reward[i].number, cis.txtItemName, true);
            cis.border.gameObject.SetActive(true);
            cis.txtItemName.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// 更新礼包的领取状态
    /// </summary>
    public void updateState()
    {
        // time is divided by 60 using integer division, so 1800 shows as 在线30分钟.
        txtTitle.text = "在线" + curOnlineCfg.time/60 + "分钟";
    }


    public void GetRewards()
    {
        // Called by the get-all button. It claims only rows that are claimable now.
        if (curOnlineCfg == null || ManagerTemplate<ActivityManager>.instance.OnlineActivityData == null)
        {
            return;
        }
        if (CanGetRewards())
        {
            OnClickBtnTakeItem(null);
        }
    }

    private bool CanGetRewards()
    {
        return ManagerTemplate<ActivityManager>.instance.CanGetOnlineRewardByID(curOnlineCfg.id);
    }

}
