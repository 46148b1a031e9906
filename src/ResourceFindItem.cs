/*
 * Shows one find-back module: its name, yesterday's remaining count, a reward preview and two
 * buttons that open the confirm panel in coin or gold mode. SetLocalData must run first to store
 * the config row. UpateView then reads that module's server entry through SetRemoteData.
 * CanFindBack reports whether the last refresh found times above zero, and the parent list uses it
 * to hide the row.
 */
using UnityEngine;
using Config;
using System.Collections.Generic;
using NetProtocol;

/// <summary>
/// 每个Item组合在一起处理
/// </summary>
public class ResourceFindItem : MonoBehaviour
{

    public UILabel txtTitle;
    public UILabel txtTimes;

    public UIButton btnCoinFind;
    public UIButton btnGoldFind;

    public UIGrid gridResources;

    public GameObject itemTemplate;

    private CfgFindBack cfgData;
    /// <summary>
    /// Server entry from the last refresh. It is null when the module has none.
    /// </summary>
    private IdReward curRewardData;
    private List<GameObject> rewardItems = new List<GameObject>();

    void Start()
    {
        Pool.GetComponent<UIEventListener>(btnCoinFind).onClick = OnClickedCoinFind;
        Pool.GetComponent<UIEventListener>(btnGoldFind).onClick = OnClickedGoldFind;
    }

    /// <summary>
    /// 快速找回
    /// </summary>
    /// <param name="go"></param>
    private void OnClickedCoinFind(GameObject go)
    {
        GameObject obj =  ManagerTemplate<UIManager>.instance.ShowUIPanel(ResConfig.FIND_BACK_COMFIRM_PANEL,false,string.Empty,0,null,100);
        // The panel is shown first so SetData can fill it.
        obj.GetComponent<FindBackComfirmPanel>().SetData(FindBackComfirmPanel.ViewType.coin, cfgData);

    }

    /// <summary>
    /// 完美找回
    /// </summary>
    /// <param name="go"></param>
    private void OnClickedGoldFind(GameObject go)
    {
        GameObject obj = ManagerTemplate<UIManager>.instance.ShowUIPanel(ResConfig.FIND_BACK_COMFIRM_PANEL, false, string.Empty, 0, null, 100);
        obj.GetComponent<FindBackComfirmPanel>().SetData(FindBackComfirmPanel.ViewType.gold, cfgData);
    }

    /// <summary>
    /// 清理状态
    /// </summary>
    private void CleanView()
    {
        // Resets the labels, disables the buttons and hides every preview item, so a shorter list
        // does not leave stale items visible.
        txtTimes.text = "昨日未完成次数：0";
        btnCoinFind.isEnabled = false;
        btnGoldFind.isEnabled = false;

        foreach (var item in rewardItems)
        {
            item.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 设置动态单链接的数据
    /// </summary>
    private void SetRemoteData()
    {
        CleanView();
        IdReward remoteData = ManagerTemplate<NewActivityManager>.instance.GetFindBackInfoById(cfgData.module);
        curRewardData = remoteData;
        if (remoteData != null)
        {
            txtTimes.text = "昨日未完成次数："+remoteData.times;
            // Both buttons are enabled only when times is nonzero.
            btnCoinFind.isEnabled = !(remoteData.times == 0);
            btnGoldFind.isEnabled = !(remoteData.times == 0);
            


            int i = 0;
            // 奖池
            foreach (var item in remoteData.curs)
            {
                GameObject go = null;
                // Preview items are cloned only when the pool is shorter than the running index i;
                // otherwise the existing item at i is reused.
                if (rewardItems.Count <= i)
                {
                    go = NGUITools.AddChild(itemTemplate.transform.parent.gameObject, itemTemplate);
                    
                    rewardItems.Add(go);
                }

                // Currencies and goods alike are previewed at the first gold rate entry. With 10
                // gold and rate 2 the preview shows 20.
                rewardItems[i].GetComponent<ResourceItem>().SetCurrencyData(item, cfgData.goldRate[0].rate);
                rewardItems[i].SetActive(true);
                i++;
            }

            // 道具
            foreach (var item in remoteData.goods)
            {
                GameObject go = null;
                if (rewardItems.Count <= i)
                {
                    go = NGUITools.AddChild(itemTemplate.transform.parent.gameObject, itemTemplate);

                    rewardItems.Add(go);
                }

                

                rewardItems[i].GetComponent<ResourceItem>().SetGoodsData(item, cfgData.goldRate[0].rate);
                rewardItems[i].SetActive(true);
                i++;
            }
        }

        gridResources.Reposition();
        itemTemplate.SetActive(false);
    }


    /// <summary>
    /// 如果可以找回返回真
    /// </summary>
    /// <returns></returns>
    public bool CanFindBack()
    {
        // False before the first refresh and whenever the server entry is missing or has times 0
        // or less.
        return (curRewardData != null && curRewardData.times > 0);
    }

    /// <summary>
    /// 设置静态固定的数据
    /// </summary>
    /// <param name="cfg"></param>
    public void SetLocalData(CfgFindBack cfg)
    {
        cfgData = cfg;
        txtTitle.text  = cfg.name;
        btnCoinFind.SetButtonLabel(cfg.btn1,true);
        btnGoldFind.SetButtonLabel(cfg.btn2, true);
 
    }

    /// <summary>
    /// 更新状态
    /// </summary>
    public void UpateView()
    {
        SetRemoteData();
    }

}
