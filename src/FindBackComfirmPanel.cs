/*
 * Shows what recovering missed rewards will cost, for one find-back module or for all modules,
 * paid in coin or in gold, and sends the request when confirmed. Callers show the panel and then
 * call SetData. SetData stores the mode and config row, fills the cost label and icon, and
 * rebuilds the reward grid through ReBuildGrid, CreateResourceItem and GetItemView. Those three
 * share a pool of cloned items and a needCount cursor that ClearGrid rewinds. OnClickOK checks the
 * player's balance against curSpent, sends one or several find-back messages (13307) and closes
 * the panel.
 */
using System;
using System.Collections.Generic;
using NetProtocol;
using UnityEngine;
using Config;
using ZALMERIOEngine.Managers;

/// <summary>
/// 资源找回的确定面板
/// </summary>
public class FindBackComfirmPanel : MonoBehaviour {

    public UILabel txtInfo;
    public UISprite iconSP;
    public UILabel txtCount;
    public UIGrid gridList;
    public UIButton btnOK;
    public UIButton btnCancel;

    public GameObject itemTemplate;

    /// <summary>
    /// Mode and config row from the latest SetData. OnClickOK reads both of them.
    /// </summary>
    private ViewType curType;
    private CfgFindBack curCfgData;

    /// <summary>
    /// Item objects cloned from itemTemplate. They are reused in index order across rebuilds and
    /// are not destroyed here.
    /// </summary>
    private List<GameObject> items = new List<GameObject>();

    // 当前开销的总量
    private int curSpent = 0;

    // 当前的需要显示的item的数量
    private int needCount = 0;

    /// <summary>
    /// Picks the currency (coin or gold) and the scope (one module, or all modules except module
    /// 5). Coin modes send request type 1 and gold modes send type 2.
    /// </summary>
    public enum ViewType
    {
        coin,
        gold,
        coinAll,
        goldAll
    }

    void Start()
    {
        Pool.GetComponent<UIEventListener>(btnOK).onClick = OnClickOK;
        Pool.GetComponent<UIEventListener>(btnCancel).onClick = OnClickCancel;
    }


    private void OnClickOK(GameObject go)
    {
        // Coin modes count only bind_coin against the cost. Gold modes accept gold and bind_gold
        // together, so 30 gold plus 20 bind gold covers a cost of 50.
        if (curType == ViewType.coin || curType == ViewType.coinAll)
        {
            if (PlayerManager.me.bind_coin < curSpent)
            {
                TipsManager.ShowTip(260);
                return;
            }
        }
        else
        {
            if (PlayerManager.me.gold + PlayerManager.me.bind_gold < curSpent)
            {
                TipsManager.ShowTip(232);// 真气不够提示
                // When gold is short, the recharge panel opens with a close parameter that names
                // the daily activity panel prefab, and no request is sent.
                CloseParam closedata = new CloseParam();
                closedata.name = "UI/Prefab/DailyActivity/DailyActivityPanel";
                closedata.funEx = "3";
                JumpChargePanel.Show(closedata);
                return;
            }
        }

        
        if (curType == ViewType.coin || curType == ViewType.gold)
        {
            PlayerRewardFindBackReq req = new PlayerRewardFindBackReq();
            // The request id is the module number narrowed to a byte.
            req.id = (byte)curCfgData.module;
            if (curType == ViewType.coin)
            {
                req.type = 1;
            }
            else if(curType == ViewType.gold)
            {
                req.type = 2;
            }
            ProtocolManager.instance.SendMessage(13307, req);
        }
        else
        {
            // 做全部找回
            List<CfgFindBack> cfgData = ManagerTemplate<NewActivityManager>.instance.nFindBackTbl.data;
            // This loop walks the config table rather than the server entries. Every row except
            // module 5 gets a request even when its times is zero, while the totals in GetCoinAll
            // and GetGoldAll skip such entries.
            foreach (var item in cfgData)
            {
                if (item.module == 5)
                {
                    continue;
                }
                PlayerRewardFindBackReq req = new PlayerRewardFindBackReq();
                req.id = (byte)item.module;
                if (curType == ViewType.coinAll)
                {
                    req.type = 1;
                }
                else if (curType == ViewType.goldAll)
                {
                    req.type = 2;
                }
                ProtocolManager.instance.SendMessage(13307, req);
            }
        }

        // OK is hidden before the panel closes, so a second tap cannot send again. SetData turns
        // it back on the next time the panel is filled.
        btnOK.gameObject.SetActive(false);
        OnClickCancel(null);
    }
    private void OnClickCancel(GameObject go)
    {
        ManagerTemplate<UIManager>.instance.CloseUIPanel(ResConfig.FIND_BACK_COMFIRM_PANEL);
    }

    /// <summary>
    /// Single modes take their cost from that module's server entry. All modes take the summed
    /// total. If the server has no entry for cfgData.module, the method returns early, so labels,
    /// cost and grid keep their earlier values even though OK is already visible again.
    /// </summary>
    public void SetData(ViewType type, CfgFindBack cfgData)
    {
        curType = type;
        curCfgData = cfgData;

        btnOK.gameObject.SetActive(true);

        IdReward cfg = ManagerTemplate<NewActivityManager>.instance.GetFindBackInfoById(cfgData.module);

        if (cfg == null)
        {
            return;
        }

        if (type == ViewType.coin)
        {
            txtInfo.text = cfgData.btn1R;
            txtCount.text = cfg.coin.ToString();
            curSpent = cfg.coin;
            // Coin modes take their icon from one fixed goods id's panel resource, and gold modes
            // from another.
            iconSP.spriteName = ManagerTemplate<ItemManager>.instance.GetGoodsCfg(299991L).panelResId;

            // Single modes show each reward multiplied by the module's first coin or gold rate
            // entry.
            ReBuildGrid(cfgData.module, cfgData.coinRate[0].rate);
        }
        else if (type == ViewType.gold)
        {
            txtInfo.text = cfgData.btn2R;
            txtCount.text = cfg.gold.ToString();
            curSpent = cfg.gold;
            iconSP.spriteName = ManagerTemplate<ItemManager>.instance.GetGoodsCfg(299992L).panelResId;

            ReBuildGrid(cfgData.module, cfgData.goldRate[0].rate);
        }
        else if (type == ViewType.coinAll)
        {
            txtInfo.text = cfgData.btn3R;
            // The total is built as a string and parsed back to an int to give curSpent.
            curSpent = int.Parse(GetCoinAll());
            txtCount.text = curSpent.ToString();
            iconSP.spriteName = ManagerTemplate<ItemManager>.instance.GetGoodsCfg(299991L).panelResId;

            // Module -1 selects the combined grid. The second argument is then a cost type (1 for
            // coin, 2 for gold) that is passed on to GetModuleRate, not a rate.
            ReBuildGrid(-1, 1);
        }
        else if (type == ViewType.goldAll)
        {
            txtInfo.text = cfgData.btn4R;
            curSpent = int.Parse(GetGoldAll());
            txtCount.text = curSpent.ToString();
            iconSP.spriteName = ManagerTemplate<ItemManager>.instance.GetGoodsCfg(299992L).panelResId;

            ReBuildGrid(-1, 2);
        }
    }


    /// <summary>
    /// 获取全部元宝找回所需要的元宝数量
    /// </summary>
    /// <returns></returns>
    private string GetGoldAll()
    {
        // Sums gold over the server entries, skipping module 5 and any entry whose times is 0 or
        // less. Entries with gold 20 and 30 plus one zero-times entry give "50".
        int total = 0;
        IdReward[] allInfo = ManagerTemplate<NewActivityManager>.instance.findBackInfoResp.id_reward;
        foreach (var cfg in allInfo)
        {
            if (cfg.id == 5  || cfg.times <= 0)
            {
                continue;
            }
            
            total += cfg.gold;
            CfgFindBack data = ManagerTemplate<NewActivityManager>.instance.nFindBackTbl.data.Find((CfgFindBack e) => { return (e.module == cfg.id); });
        }

        return total.ToString();
    }

    private string GetCoinAll()
    {
        // Same filter as GetGoldAll, but summing coin, so entries with coin 100 and 40 give "140".
        int total = 0;
        IdReward[] allInfo = ManagerTemplate<NewActivityManager>.instance.findBackInfoResp.id_reward;
        foreach (var cfg in allInfo)
        {
            if (cfg.id == 5 || cfg.times <= 0)
            {
                continue;
            }
            total += cfg.coin;
            CfgFindBack data = ManagerTemplate<NewActivityManager>.instance.nFindBackTbl.data.Find((CfgFindBack e) => { return (e.module == cfg.id); });

            UnityEngine.Debug.LogError(data.name + "   coin: "+ cfg.coin);

        }

        return total.ToString();
    }


    /// <summary>
    /// 重建grid
    /// </summary>
    /// <param name="module"></param>
    /// <param name="rate"></param>
    private void ReBuildGrid(int module, int rate)
    {
        // ClearGrid hides every shown item and rewinds needCount, so the rebuild reuses pooled
        // items starting at index 0.
        ClearGrid();
        if (module >= 0)
        {
            IdReward cfg = ManagerTemplate<NewActivityManager>.instance.GetFindBackInfoById(module);


            // Copies the entry's arrays into lists. CreateResourceItem then multiplies every
            // amount by rate.
            CreateResourceItem(new List<CurTypeNum>(cfg.curs), new List<TypeNumIsBind>(cfg.goods), rate);
        }
        else // 全部的情况
        {
            IdReward[] allInfo = ManagerTemplate<NewActivityManager>.instance.findBackInfoResp.id_reward;
            // Combined amounts are keyed by resource type, so the same currency or good from
            // several modules shows as a single item.
            Dictionary<int, CurTypeNum> allCurs = new Dictionary<int, CurTypeNum>();
            Dictionary<int, TypeNumIsBind> allGoods= new Dictionary<int, TypeNumIsBind>();
            foreach (var cfg in allInfo)
            {
                if (cfg.id == 5)
                {
                    continue;
                }

                if (cfg.times <= 0)
                {
                    continue;
                }
                foreach (var item in cfg.curs)
                {
                    if (allCurs.ContainsKey(item.type))
                    {
                        // Each module's amount is scaled by that module's own rate before it is
                        // added. For example, 10 at rate 2 plus 5 at rate 3 gives 35. The
                        // dictionary holds new objects, so the server data itself is not changed.
                        allCurs[item.type].num += (item.num * GetModuleRate(cfg.id, rate));
                    }
                    else
                    {
                        CurTypeNum data = new CurTypeNum();
                        data.num = item.num * GetModuleRate(cfg.id, rate);
                        data.type = item.type;
                        allCurs.Add(item.type, data);
                    }
                }

                foreach (var item in cfg.goods)
                {
                    if (allGoods.ContainsKey(item.type))
                    {
                        // Goods counts are short, so both the rate factor and the product are cast
                        // to short.
                        allGoods[item.type].num += (short)(item.num * (short)GetModuleRate(cfg.id, rate));
                    }
                    else
                    {
                        TypeNumIsBind data = new TypeNumIsBind();
                        data.num = (short)(item.num * (short)GetModuleRate(cfg.id, rate));
                        data.type = item.type;
                        // The bind flag comes from the first module that lists this good type.
                        data.is_bind = item.is_bind;
                        allGoods.Add(item.type, data);
                    }
                }
            }

            

            // Rates were already applied per module, so the display rate here is 1.
            CreateResourceItem(new List<CurTypeNum>(allCurs.Values), new List<TypeNumIsBind>(allGoods.Values), 1);
        }

        gridList.Reposition();
        // The template is hidden after cloning so it does not appear as an extra item.
        itemTemplate.SetActive(false);
    }

    /// <summary>
    /// module is a module id. costType 2 reads goldRate and any other value reads coinRate, always
    /// from the first entry.
    /// </summary>
    private int GetModuleRate(int module, int costType)
    {
        // Takes the first table row whose module matches.
        CfgFindBack cfgData = ManagerTemplate<NewActivityManager>.instance.nFindBackTbl.data.Find((CfgFindBack e) =>
        {
            return (e.module == module);
        });

        if (costType == 2)
        {
            return cfgData.goldRate[0].rate;
        }
        else
        {
            return cfgData.coinRate[0].rate;
        }

        
    }


    /// <summary>
    /// Currency items come first, then goods. Each one goes into the next pooled slot because
    /// needCount is incremented before GetItemView.
    /// </summary>
    private void CreateResourceItem(List<CurTypeNum> curs, List<TypeNumIsBind> goods, int rate)
    {
        GameObject go = null;
        foreach (var item in curs)
        {
            needCount++;
            go = GetItemView();
            go.GetComponent<ResourceItem>().SetCurrencyData(item, rate);
        }

        foreach (var item in goods)
        {
            needCount++;
            go = GetItemView();
            go.GetComponent<ResourceItem>().SetGoodsData(item, rate);
        }
    }



    /// <summary>
    /// 获取界面，如果已经创建过，则重用。不要再new，針對移動平台性能優化
    /// </summary>
    /// <returns></returns>
    private GameObject GetItemView()
    {
        GameObject go = null;
        // needCount is the slot index. After ClearGrid sets it to -1, the first increment gives 0.
        // With an empty pool a clone is added; with 3 pooled objects, the first three are reused
        // in order.
        if (items.Count <= needCount)
        {
            // Clones are placed under the template's own parent, next to the template.
            go = NGUITools.AddChild(itemTemplate.transform.parent.gameObject, itemTemplate);

            items.Add(go);
        }
        else
        {
            go = items[needCount];
        }
        go.gameObject.SetActive(true);
        return go;
    }


    /// <summary>
    /// 清理items
    /// </summary>
    private void ClearGrid()
    {
        // GetComponentsInChildren without includeInactive returns only active items, and those are
        // the only ones that need hiding.
        ResourceItem[] templates = gridList.GetComponentsInChildren<ResourceItem>();

        for (int i = templates.Length - 1; i >= 0; i--)
        {
            if (templates[i] != null)
            {
                templates[i].gameObject.SetActive(false);
            }
        }

        // The cursor is -1 rather than 0 because CreateResourceItem increments it before each
        // GetItemView call.
        needCount = -1;
    }

}
