/*
 * Lists the find-back modules the player has opened and offers one-key and perfect batch recovery.
 * Start builds one ResourceFindItem per config row whose module passes isOpenUI, then refreshes.
 * UpdateData refreshes every row, hides rows with nothing to recover, and enables both batch
 * buttons and hides the tip only if any row can recover. The batch buttons open the confirm panel
 * in coinAll or goldAll mode.
 */
using UnityEngine;
using Config;
using System.Collections.Generic;
using NetProtocol;
using ZALMERIOEngine.Managers;

public class ResourceFindView : UIViewBase , IViewDataUpdate
{
    public UIButton btnOneKey;
    public UIButton btnPerfect;

    public UIGrid gridItems;
    public UILabel txtInfo;

    public GameObject templateItem;
    public GameObject objNoFindTips;

    public UIScrollView scrollView;

    private List<ResourceFindItem> items = new List<ResourceFindItem>();
    
    public bool UpdateData(params object[] args)
    {
        // 仅更新所有的view的状态
        bool canFindAny = false;
        foreach (var item in items)
        {
            if (item != null)
            {
                item.UpateView();
                // Rows with nothing to recover are hidden, and canFindAny records whether any row
                // remains.
                item.gameObject.SetActive(item.CanFindBack());
                canFindAny |= item.CanFindBack();
            }
        }

        btnOneKey.isEnabled = canFindAny;
        btnPerfect.isEnabled = canFindAny;
        objNoFindTips.SetActive(!canFindAny);

        List<CfgFindBack> cfgData = ManagerTemplate<NewActivityManager>.instance.nFindBackTbl.data;

        // The description always comes from the first config row.
        txtInfo.text = cfgData[0].desc;

        gridItems.Reposition();
        scrollView.ResetPosition();

        return true;
    }



	void Start () 
    {
        Pool.GetComponent<UIEventListener>(btnOneKey).onClick = OnClickedCoinFind;
        Pool.GetComponent<UIEventListener>(btnPerfect).onClick = OnClickedGoldFind;


        InitGridItems();
    }

    void OnEnable()
    {
        // Unity runs OnEnable before Start, so the first call sees an empty list. That is why
        // InitGridItems calls UpdateData again after building.
        UpdateData();
    }

    private void InitGridItems()
    {
        List<CfgFindBack> cfgData = ManagerTemplate<NewActivityManager>.instance.nFindBackTbl.data;
        foreach (var cfg in cfgData)
        {
            // Only modules that isOpenUI accepts get a row.
            if (ManagerTemplate<PlayerManager>.instance.isOpenUI(cfg.module))
            {
                GameObject go = NGUITools.AddChild(templateItem.transform.parent.gameObject, templateItem);
                go.GetComponent<ResourceFindItem>().SetLocalData(cfg);
                // Each row is named after its module number.
                go.name = cfg.module.ToString();
                items.Add(go.GetComponent<ResourceFindItem>());
            }
        }

        gridItems.Reposition();
        templateItem.SetActive(false);
        UpdateData();
    }

    /// <summary>
    /// 快速找回所有资源
    /// </summary>
    /// <param name="go"></param>
    private void OnClickedCoinFind(GameObject go)
    {
        GameObject obj = ManagerTemplate<UIManager>.instance.ShowUIPanel(ResConfig.FIND_BACK_COMFIRM_PANEL, false, string.Empty, 0, null, 100);
        // The first config row supplies the btn3R text shown in the panel. The cost covers all
        // modules.
        obj.GetComponent<FindBackComfirmPanel>().SetData(FindBackComfirmPanel.ViewType.coinAll, ManagerTemplate<NewActivityManager>.instance.nFindBackTbl.data[0]);
    }

    /// <summary>
    /// 完美找回所有资源
    /// </summary>
    /// <param name="go"></param>
    private void OnClickedGoldFind(GameObject go)
    {
        GameObject obj = ManagerTemplate<UIManager>.instance.ShowUIPanel(ResConfig.FIND_BACK_COMFIRM_PANEL, false, string.Empty, 0, null, 100);
        obj.GetComponent<FindBackComfirmPanel>().SetData(FindBackComfirmPanel.ViewType.goldAll, ManagerTemplate<NewActivityManager>.instance.nFindBackTbl.data[0]);
    }
}
