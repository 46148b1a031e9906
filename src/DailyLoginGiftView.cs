/*
 * Lists one row per login day in a scroll view. BuildDailyLoginGiftComponentList hides the old
 * rows and queues the server's day entries; Update then creates or reuses one OneDayLoginGift row
 * per frame, fills it from the config row of the same day number and applies the day's state. Rows
 * are reused by position across rebuilds.
 */
using System.Collections.Generic;
using UnityEngine;
using NetProtocol;
using PureMVC.Patterns;
using ZALMERIOEngine.Managers;

public class DailyLoginGiftView : Panel
{
    public UIScrollView dragscrollview;
    public UIPanel DailyLoginGiftPanel;
    public UIButton btnClose;

    private List<PlayerLoginRewardDataInfo> initList;
    private PlayerLoginRewardDataResp stateData;
    /// <summary>
    /// Next free row position; it advances only for rows actually shown.
    /// </summary>
    private int index;
    /// <summary>
    /// Day number of the entry being placed, counted from 1 because Update raises it before
    /// CreateItem.
    /// </summary>
    private int day;

    //组件模板;
    public GameObject OneDayLoginObj;
    public Config.LoginRewardConfigTbl loginRewardTbl;

    private List<CommonItemSlot> mListSlot = new List<CommonItemSlot>();

    public List<OneDayLoginGift> oneDayLoginGiftList = new	List<OneDayLoginGift>();	//当前拥有的组件;
    public Dictionary<int, OneDayLoginGift>	myDictionary = new Dictionary<int, OneDayLoginGift>();


    protected override void _FirstInit()
    {
        Pool.GetComponent<UIEventListener>(btnClose).onClick = OnClickBtnClose;
        loginRewardTbl = ManagerTemplate<DailyLoginGiftManager>.instance.getLoginRewardTbl;
    }

    protected override void _Init()
    {
        UpdatePanel();
        dragscrollview.ResetPosition();
    }

    public void UpdatePanel()
    {
        PlayerLoginRewardDataResp response = ManagerTemplate<DailyLoginGiftManager>.instance.responeData;
        BuildDailyLoginGiftComponentList(response);
    }

    private void OnClickBtnClose(GameObject go)
    {
        Facade.Instance.SendNotification(DailyLoginGiftNotes.CLOSE_PANEL);
    }

    private void Update()
    {
        // Spreads row creation over frames, one queued entry per frame.
        if (initList != null && initList.Count > 0)
        {
            day++;
            CreateItem(initList[0]);
            initList.RemoveAt(0);
        }
    }

    private void CreateItem(PlayerLoginRewardDataInfo playerLoginRewardDataInfo)
    {
        // Entries with status 2 get no row; day has already advanced, so the next shown entry
        // still gets its own day's config while taking this row position.
        if (playerLoginRewardDataInfo.status == 2)
        {
            return;
        }

        Vector3 tmpPosition = Vector3.zero;
        // Rows go 170 units apart downward from the template: index 2 sits 340 below it.
        tmpPosition.y = index * 170;
        GameObject tmpObj = null;
        OneDayLoginGift tmpOneDayLoginGift = null;
        if (oneDayLoginGiftList.Count <= index)
        {
            tmpObj = Instantiate(OneDayLoginObj.gameObject);
            tmpOneDayLoginGift = tmpObj.GetComponent<OneDayLoginGift>();
            oneDayLoginGiftList.Add(tmpOneDayLoginGift);
        }
        else
        {
            tmpObj = oneDayLoginGiftList[index].gameObject;
            tmpOneDayLoginGift = oneDayLoginGiftList[index];
        }

        tmpObj.SetActive(true);
        // Copies the template's parent, position and scale so new and reused rows line up alike.
        tmpObj.transform.parent = OneDayLoginObj.gameObject.transform.parent;
        tmpObj.transform.localPosition = OneDayLoginObj.gameObject.transform.localPosition - tmpPosition;
        tmpObj.transform.localScale = OneDayLoginObj.transform.localScale;
        tmpOneDayLoginGift.setOneDayLoginPanelDeta(GetCfgData(day));
        if(day <= stateData.login_reward_data.Length) tmpOneDayLoginGift.SetState(playerLoginRewardDataInfo);
        ++index;
    }

    private Config.LoginRewardData GetCfgData(int day)
    {
        if(loginRewardTbl == null || loginRewardTbl.data == null)
        {
            return null;
        }
        return loginRewardTbl.data.Find(e => e.id == day);
    }

    public void BuildDailyLoginGiftComponentList(PlayerLoginRewardDataResp resp)
    {
        // Resetting both counters lets the next run of Update reuse rows from the top and restart
        // day numbering at 1.
        index = 0;
        day = 0;
        stateData = resp;
        for (int i = 0; i < oneDayLoginGiftList.Count; i++)
        {
            oneDayLoginGiftList[i].gameObject.SetActive(false);
        }


        if (loginRewardTbl != null && resp != null)
        {
            initList = new List<PlayerLoginRewardDataInfo>(resp.login_reward_data);
        }
    }
}
