/*
 * Shows one reward row of a time-limited activity. SetInfo stores the config and server state,
 * then fills reward slots for goods matching the player's career and sex. It sets the claim button
 * from the status, and shows either a progress bar or a plain description depending on the
 * activity's isProcessBar flag. Clicking claim sends a reward request only while the status is 1.
 */
using UnityEngine;
using NetProtocol;
using Config;
using System.Collections.Generic;

public class GodArmorRankItem : MonoBehaviour
{
    public UILabel desc;
    public UILabel proDesc;
    public UIButton getRewardBtn;
    public GameObject icopos;
    public UISlider nSlider;
    public UILabel nProcesstxt;
    public UISprite nisOverSp;

    
    private Config.TimeActivityRewardData _cfginfo;
    /// <summary>
    /// Status 0 and 2 keep the claim button disabled; status 2 also relabels it.
    /// </summary>
    private NetProtocol.TimeActivityReward _respinfo;
    private int _act_id;
    private List<CommonItemSlot> nRewardsGood = new List<CommonItemSlot>();
    void Start()
    {
        UIEventListener.Get(getRewardBtn.gameObject).onClick = GetRewardBtn;
    }
    void GetRewardBtn(GameObject go)
    { 
        if(_cfginfo!=null)
        {
            // The button is disabled at once so repeat clicks send nothing until SetInfo refreshes
            // the row.
            if(_respinfo.status == 1)
            {
                getRewardBtn.isEnabled = false;
                ManagerTemplate<NewActivityManager>.instance.GetGuildBossActRewardReq(_act_id, _cfginfo.id);
            }
        }
    }

    public void SetInfo(TimeActivityRewardData cfg, NetProtocol.TimeActivityReward resp, int process_all, int act_id)
    {
        _cfginfo = cfg;
        _act_id = act_id;
        _respinfo = resp;

        // j counts only the goods actually shown, so matching rewards are packed into consecutive
        // slots.
        int j = 0;
        for (int i = 0; i < cfg.rewardGoods.Count; i++)
        {
            Goodscfg goods = ManagerTemplate<ItemManager>.instance.GetGoodsCfg(cfg.rewardGoods[i].goodsId);
            if (goods != null)
            {
                if (goods.career == PlayerManager.me.career || goods.career == 0)
                {
                    if (goods.sex == PlayerManager.me.sex || goods.sex == 0)
                    {
                        CommonItemSlot itemOpt = null;
                        // Slots are created on demand and kept for later calls; existing ones are
                        // reused by position.
                        if (nRewardsGood.Count <= j)
                        {
                            Vector3 pos = icopos.transform.localPosition;
                            // Each shown slot is offset 120 along x, e.g. the third shown reward
                            // sits at +240.
                            pos.x += j * 120;
                            itemOpt = ManagerTemplate<UIManager>.instance.crateItemSlot(icopos, UIManager.ObjectType.OT_ITEM);
                            itemOpt.gameObject.transform.localPosition = pos;
                            itemOpt.gameObject.transform.parent = icopos.transform;
                            itemOpt.gameObject.transform.localScale = icopos.transform.localScale;
                            nRewardsGood.Add(itemOpt);
                        }
                        else
                        {
                            itemOpt = nRewardsGood[j];
                        }
                        nRewardsGood[j].UpdateSlotWithNum(cfg.rewardGoods[i].goodsId, Vector3.zero, cfg.rewardGoods[i].number, nRewardsGood[j].txtItemName);
                        nRewardsGood[j].border.gameObject.SetActive(true);
                        nRewardsGood[j].gameObject.SetActive(true);
                        j++;
                    }
                }
            }
        }
        string colorStr = string.Empty;
        // Progress text is green for every status except 0.
        if (_respinfo.status == 0 || _respinfo.status == 2)
        {
            getRewardBtn.isEnabled = false;
        }
        else
        {
            getRewardBtn.isEnabled = true;
            colorStr = "[00ff00]";
        }
        if (_respinfo.status == 2)
        {
            getRewardBtn.SetButtonLabel("已领取");
            colorStr = "[00ff00]";
            getRewardBtn.gameObject.SetActive(true);
        }
        else
        {
            nisOverSp.gameObject.SetActive(false);
            getRewardBtn.gameObject.SetActive(true);
        }

        if(checkShowProcess(act_id))
        {
            desc.gameObject.SetActive(false);
            proDesc.gameObject.SetActive(true);
            proDesc.text = cfg.desc;
            int progress = process_all;
            // The target is the first condition's value parsed as an integer; int.Parse throws if
            // it is not numeric.
            int need = int.Parse(cfg.conditions[0].value);
            // Progress is clamped to the target, e.g. 150 against 100 gives a full slider and
            // (100/100).
            if (progress > need)
                progress = need;
            nSlider.value = (float)progress / (float)need;
            // [-] closes the color tag; with status 0 the text has no opening tag.
            nProcesstxt.text = colorStr+"( " + progress.ToString() + "/" + need.ToString() + " )[-]";      
        }
        else
        {
            desc.gameObject.SetActive(true);
            proDesc.gameObject.SetActive(false);
            desc.text = cfg.desc;
            nSlider.gameObject.SetActive(false);
            nProcesstxt.gameObject.SetActive(false);
        }
        
    }

    bool checkShowProcess(int actId)
    {
        CfgActivityActivityData cfg = ManagerTemplate<NewActivityManager>.instance.GetTimeActConfigByID(actId);
        // Only a flag of exactly 1 selects the progress bar layout.
        if (cfg.isProcessBar == 1)
            return true;
        return false;
    }
}
