/*
 * Drives the skill page: it wires its buttons, asks the PureMVC facade to refresh the page, and
 * shows the selected skill's combat power and description with one matching sub-view.
 * UpdateSkillUpPage records the skill. It then uses the operation named in the skill's next
 * upgrade config to send a notification for the level-up page, the stage-up page or the activation
 * hint. activePageInfo fills that activation hint with material slots, owned counts and the
 * activate button state. The activate button sends an activation request for the skill last passed
 * to UpdateSkillUpPage, and the route buttons open other panels only when the player's
 * function-open check passes.
 */
using System;
using System.Collections.Generic;
using Config;
using ZALMERIOEngine.Managers;
using NetProtocol;
using PureMVC.Patterns;
using UnityEngine;

/// <summary>
/// 技能页面-控制器
/// </summary>
public class SkillPanel : Panel
{
    /// <summary>
    /// 技能页面-返回按钮
    /// </summary>
    public UIButton btnClose;
    
    /// <summary>
    /// 技能页面-仓库界面
    /// </summary>
    public UIPanel storagePanel;
   
    /// <summary>
    /// 技能页面-技能仓库
    /// </summary>
    public UISkillStorage skillStorage;
    
    /// <summary>
    /// 技能页面-技能装配区
    /// </summary>
    public UISkillEquip skillEquip;
    
    /// <summary>
    /// 技能页面-装配动画
    /// </summary>
    public UIPlayTween equipPlayTween;
    
    /// <summary>
    /// 技能页面下-技能升级界面
    /// </summary>
    public SkillUpLVPage upLvPage;
    
    /// <summary>
    /// 技能页面下-技能升阶界面
    /// </summary>
    public SkillUpStagePage upStagePage;

    /// <summary>
    /// 技能页面下-技能信息提示
    /// </summary>
    public GameObject maxLVHint;

    /// <summary>
    /// 技能页面-技能信息说明文本
    /// </summary>
    public UILabel txtSkillEffect;

    /// <summary>
    /// 技能页面-技能信息说明文本-下一级
    /// </summary>
    public MixLabel mixLabel;
    
    /// <summary>
    /// 技能页面-技能信息界面-当前影响技能
    /// </summary>
    public GameSkill selectedSkill;
    
    /// <summary>
    /// 技能页面-升级界面-可升技能装配提示
    /// </summary>
    public GameObject UpSkillHint;
    
    /// <summary>
    /// 技能页面-技能获取途径-跳转主副本
    /// </summary>
    public UIButton btnMainDun;
    
    /// <summary>
    /// 技能页面-技能获取途径-跳转主副本2
    /// </summary>
    public UIButton btnMainDun2;
    
    /// <summary>
    /// 技能页面-技能获取途径-跳转挑战任务
    /// </summary>
    public UIButton btnDailyMission;
    
    /// <summary>
    /// 技能页面-技能获取途径-跳转主副本图标
    /// </summary>
    public UISprite nMainDunICO;
    
    /// <summary>
    /// 技能页面-技能获取途径-跳转主副本图标2
    /// </summary>
    public UISprite nMainDunICO2;
    
    /// <summary>
    /// 技能页面-技能获取途径-跳转挑战图标
    /// </summary>
    public UISprite nDailyMission;
    
    /// <summary>
    /// 技能页面-技能激活-需求详情(符石)
    /// </summary>
    public UILabel txtRequireLV;

    /// <summary>
    /// 技能页面-技能激活-需求详情(银币)
    /// </summary>
    public UILabel costTxtRequireLv;
    
    /// <summary>
    /// 技能页面-技能激活按钮
    /// </summary>
    public UIButton btnActive;

    /// <summary>
    /// 技能列表 - 需求动画
    /// </summary>
    public List<TweenScale> equipTweenList = new List<TweenScale>();

    /* 技能页面-升级界面-升级材料-材料栏位 */
    public List<CommonItemSlot> meterialSlotList = new List<CommonItemSlot>();
    
    /* 技能页面-升级界面-升级材料-所需物品数量 */
    public List<UILabel> meterialNumList = new List<UILabel>();

    /* 技能页面-升级界面-升级材料-所需物品名称 */
    public List<UILabel> meterialNameList = new List<UILabel>();
    
    /*技能升级页面-最终技能信息*/
    private GameSkill mySkill;

    /// <summary>
    /// Set by CalculateNeedTips from the first and second activation costs in activePageInfo: true
    /// when that material is short. Only the two jump handlers below read them.
    /// </summary>
    private bool NeedJumpSubDun = false;
    private bool NeedJumpMainDun = false;


    void Start()
    {
        // The activate button is wired here in Start; the close and route buttons are wired in
        // _FirstInit.
        Pool.GetComponent<UIEventListener>(btnActive).onClick = OnBtnActive;
       
    }

    void OnBtnActive(GameObject go)
    {
        // mySkill stays null until UpdateSkillUpPage runs, so a click before any skill is shown
        // sends nothing.
        if (mySkill != null)
        {
            ActiveSkillReq activeSkillReq = new ActiveSkillReq();
            activeSkillReq.skill_id = mySkill.mskillinfo.skill_id;
            // The request goes to SkillCommand with the "SKILL_ACTIVE" type; the panel itself
            // changes nothing on click.
            Facade.Instance.SendNotification(SkillCommand.NAME, activeSkillReq, "SKILL_ACTIVE");
        }  
    }

    void OnClickbtnJumpMainDun(GameObject go)
    {
        // Opens the dungeon panel only when the second activation material was short at the last
        // activePageInfo call.
        if (NeedJumpMainDun)
        {
            ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Dungeons/DungeonsPanel",true,"100#100",0);
        }
    }

    void OnClickbtnJumpSubDun(GameObject go)
    {
        if (NeedJumpSubDun)
        {
            ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Dungeons/DungeonsPanel",true,"1#11",0);
        }
        
    }

    /// <summary>
    /// Hooks the close and acquisition-route buttons and sets the icon sprite of each of the three
    /// routes.
    /// </summary>
    protected override void _FirstInit()
    {
        Pool.GetComponent<UIEventListener>(btnClose).onClick = OnClickClose;
        Pool.GetComponent<UIEventListener>(btnMainDun).onClick = OnClickbtnMainDun;
        Pool.GetComponent<UIEventListener>(btnMainDun2).onClick = OnClickbtnMainDun2;
        Pool.GetComponent<UIEventListener>(btnDailyMission).onClick = OnClickbtnDailyMission;
        AniResManager.instance.SetFunctionIcon(nMainDunICO, "ZJM_TB_T36");
        AniResManager.instance.SetFunctionIcon(nMainDunICO2, "ZJM_TB_T55");
        AniResManager.instance.SetFunctionIcon(nDailyMission, "ZJM_TB_T28");
    }

    public override void _RefreshPanel()
    {    
        // The panel draws nothing itself here; refreshing is left to whatever receives these two
        // notifications, sent in this order.
        Facade.Instance.SendNotification("SKILL_REFRESH_PANEL");
        Facade.Instance.SendNotification("SKILL_PREPARE_UPLV_STORAGE");
    }

    void OnClickClose(GameObject go)
    {
        ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/SkillNew/SkillPanel_new");
    }

    void OnClickbtnMainDun(GameObject go)
    {
        // Each route button first asks PlayerManager whether its function type is open, and passes
        // that same type on to ShowUIPanel. A closed function shows tip 311 instead.
        if (ManagerTemplate<PlayerManager>.instance.isOpenUI((int)FuncOpenType.LINE))
        {
            ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Dungeons/DungeonsPanel",true,"100#100",(int)FuncOpenType.LINE);
        }
        else
        {
            TipsManager.ShowTip(311);
        }
    }

    void OnClickbtnMainDun2(GameObject go)
    {
        if (ManagerTemplate<PlayerManager>.instance.isOpenUI((int)FuncOpenType.EXP_RUSH))
        {
            ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Dungeons/DungeonsPanel",true,"100#12",(int)FuncOpenType.EXP_RUSH);
        }
        else
        {
            TipsManager.ShowTip(311);
        }
    }

    void OnClickbtnDailyMission(GameObject go)
    {
        if (ManagerTemplate<PlayerManager>.instance.isOpenUI((int)FuncOpenType.VITALITY))
        {
            // Unlike the dungeon routes, this one passes an empty parameter string.
            ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Reward/NewVitalityRewardPanel",true,string.Empty,(int)FuncOpenType.VITALITY);
         }
        else
        {
            TipsManager.ShowTip(311);
        }
    }

    public void UpdateSkillUpPage(GameSkill skill)
    {
        // ResetPanel hides every sub-view first, so only the one chosen below ends up visible.
        ResetPanel();       
        mySkill = skill;       
        txtSkillEffect.gameObject.SetActive(true);
        // Each [00ff00] … [-] pair tints the current combat power and the next-level gain green.
        // The description follows on a new line.
        txtSkillEffect.text = "(技能战力[00ff00]" + skill.skillcfg.combat + "   [-]下一级提升战力[00ff00]" + skill.skillnextaddpower + "[-])" + "\n";
        txtSkillEffect.text += skill.skilldesc;
        // With no next upgrade config the skill cannot go further, so only the max-level hint
        // shows.
        if (skill.nextskillupcfg == null)//不存在下一等级
        {
            this.maxLVHint.SetActive(true);
        }
        else
        {
            // A next config with level above 1 and stage above 3 is also treated as the top. For
            // example, level 2 at stage 4 shows the hint and stops. Level 1, or stage 3 and below,
            // goes on to the operation switch.
            if (skill.nextskillupcfg.level > 1 && skill.nextskillupcfg.stage > 3)
            {
                maxLVHint.SetActive(true);
                return;
            }
            const string uplevel = "uplevel";
            const string upstage = "upstage";
            const string activate = "activate";
            // The operation string picks which sub-view's notification is sent. A null or
            // unrecognised value sends none and leaves every sub-view hidden.
            string operation = skill.nextskillupcfg.opeartion.opear;
            if (operation != null)
            {
                switch (operation)
                {
                    case uplevel:
                        {
                            Facade.Instance.SendNotification("SKILL_REF_UP_LV_PAGE_INFO", skill);
                        }
                        break;
                    case upstage:
                        {
                            Facade.Instance.SendNotification("SKILL_SHOW_UP_SATEGE_PAGE_INFO", skill);
                        }
                        break;
                    case activate:
                        {
                            Facade.Instance.SendNotification("SKILL_SHOW_UPSKILL_HINT", skill);
                        }
                        break;
                }
            }  
        }
        
       
    }
    /// <summary>
    /// Hides the next-level label, both hints and both sub-pages; callers then show the one they
    /// need.
    /// </summary>
    private void ResetPanel()
    {
        mixLabel.gameObject.SetActive(false);  
        maxLVHint.SetActive(false);
        UpSkillHint.SetActive(false);
        upLvPage.gameObject.SetActive(false);
        upStagePage.gameObject.SetActive(false);
    }
  
    /// <summary>
    /// Builds the activation hint. Each cost in the current upgrade config's upCosts fills the
    /// slot, name label and count label at the same index, so the three UI lists must be at least
    /// as long as upCosts.
    /// </summary>
    public void activePageInfo(GameSkill skill)
    {
        ResetPanel();       
        this.UpSkillHint.SetActive(true);
        List<UpCostsType> upCostList = skill.skillupcfg.opeartion.upCosts;
        // Every label is cleared and every slot hidden first, so slots past the cost count stay
        // empty.
        foreach (UILabel labNum in this.meterialNumList)
        {
            labNum.text = string.Empty;
        }
        for (int i = 0; i < this.meterialNameList.Count; ++i)
        {
            this.meterialNameList[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < this.meterialSlotList.Count; ++i)
        {
            this.meterialSlotList[i].gameObject.SetActive(false);
        }
        for (var i = 0; i < upCostList.Count; ++i)
        {
            var cost = upCostList[i];
            // Cost keys hold item ids as text; Int64.Parse throws on a key that is not a number.
            var itemId = Int64.Parse(cost.key);
            var tempItem = new InvGameItem(itemId, 0, 0);             
            this.meterialNameList[i].text = tempItem.itemcfg.goodsName;//物品名字
            this.meterialNameList[i].gameObject.SetActive(true);

            this.meterialSlotList[i].UpdateSlot(itemId, null);
            this.meterialSlotList[i].gameObject.SetActive(true);

            int itemCount = ItemManager.instance.SpecifyItemCount(itemId);
            // The count string is built from the owned and required numbers. It is green when the
            // owned count reaches the requirement and red otherwise, and the same test sets the
            // jump flag for indices 0 and 1.
            string countStr = OTManager.instance.GetOT("COMMON_COST_ITEM_NUM", itemCount.ToString(), cost.value.ToString());
            if (itemCount >= cost.value)
            {
                this.meterialNumList[i].text = "[00ff00]" + countStr;
                CalculateNeedTips(i,false);
            }
            else
            {
                this.meterialNumList[i].text = "[ff0000]" + countStr;
                CalculateNeedTips(i,true);
            }
        }
        // With no material costs, activation depends on level alone: only the level text shows and
        // the activate button is hidden.
        if (upCostList.Count == 0)
        {
            this.txtRequireLV.text = "激活条件：等级达到" + skill.requireLV + "级自动激活";
            this.txtRequireLV.gameObject.SetActive(true);
            this.costTxtRequireLv.gameObject.SetActive(false);
            this.btnActive.gameObject.SetActive(false);
        }
        else
        {
            this.costTxtRequireLv.text = "激活条件：等级达到" + skill.requireLV + "级自动激活";
            this.txtRequireLV.gameObject.SetActive(false);
            // When there are costs, the level text shows only while the player is below the
            // required level.
            if (PlayerManager.me.lv >= skill.requireLV)
            {
                this.costTxtRequireLv.gameObject.SetActive(false);
            }
            else
            {
                this.costTxtRequireLv.gameObject.SetActive(true);
            }

            this.btnActive.gameObject.SetActive(true);
            // The button is shown but enabled only when the level is met and every cost is
            // covered. For example, owning 3 of a required 5 leaves it greyed.
            if (PlayerManager.me.lv >= skill.requireLV && IsUpstageItemEnough(upCostList))
            {
                this.btnActive.isEnabled = true;
            }
            else
            {
                this.btnActive.isEnabled = false;
            }
        }
    }

    /// <summary>
    /// 检查激活选项是否足够
    /// </summary>
    /// <param name="upCostList"></param>
    /// <returns></returns>
    private bool IsUpstageItemEnough(List<UpCostsType> upCostList)
    {
        // Starts true and flips on any short cost, so an empty list counts as enough. Every cost
        // is checked rather than stopping at the first shortfall.
        bool result = true;
        foreach (UpCostsType cost in upCostList)
        {
            var itemId = Int64.Parse(cost.key);
            int itemCount = ItemManager.instance.SpecifyItemCount(itemId);
            if (itemCount < cost.value)
            {
                result = false;
            }
        }
        return result;
    }
    private void CalculateNeedTips(int i,bool value)
    {
        // Only indices 0 and 1 map to jump flags; larger indices change nothing.
        if (i == 0)
        {
            NeedJumpSubDun = value;
        }
        else if (i == 1)
        {
            NeedJumpMainDun = value;
        }
    }
}
