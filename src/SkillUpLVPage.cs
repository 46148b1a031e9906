/*
 * Runs the skill level-up page. It shows owned level-up materials in unit slots, tracks the stack
 * quantities and whole equipment items planned for spending, and projects the resulting level
 * through FinalEXPValue. Unit quantity changes go through UpdateCostItem and UpdateExpBar;
 * equipment goes through AddCostEquip, UnloadCostEquip and ExpectedEXPbar. Both paths redraw the
 * slot's experience bar and SkillPanel's next-level text and set the button state. The level-up
 * button turns the plan into per-stack amounts plus whole equipment and sends one request.
 * UpdatePageInfo must run first, since it sets the skill, upgrade config and slot the other
 * methods use.
 */
using System;
using System.Collections.Generic;
using Config;
using ZALMERIOEngine.Managers;
using NetProtocol;
using PureMVC.Patterns;
using UnityEngine;

/// <summary>
/// 技能-技能升级界面
/// </summary>
public class SkillUpLVPage : MonoBehaviour
{
    /// <summary>
    /// Result of FinalEXPValue: the config of the reached level, that level plus the fraction
    /// toward the next, the experience left over, and the amount the next level needs.
    /// </summary>
    public class FinalEXP
    {
        public Skillcfg finalSkillcfg;
        public float result;
        public int leftEXP;
        public int needEXP;
    }

    /// <summary>
    /// 技能升级条件-所拥有道具栏位
    /// </summary>
    public List<SkillUpLVUnit> uplvUnitList = new List<SkillUpLVUnit>();

    /// <summary>
    /// 技能下界面-技能界面控制器
    /// </summary>
    public SkillPanel skillpanel;

    /// <summary>
    /// 技能升级界面-技能升级
    /// </summary>
    public UIButton btnUpLV;

    /// <summary>
    /// 技能升级界面-自动升级
    /// </summary>
    public UIButton btnAutoUpLV;

    /// <summary>
    /// Set by UpdatePageInfo only when both of its arguments are non-null; the two bar methods skip
    /// drawing the bar while either is null.
    /// </summary>
    private GameSkill mSkill;
    private Skillupcfg mUpCfg;

    /// <summary>
    /// 被消耗的物品的队列
    /// </summary>
    private List<InvGameItem> costitemlist = new List<InvGameItem>();

    /// <summary>
    /// 技能材料存储界面
    /// </summary>
    public UIItemStorage storage;

    /// <summary>
    /// 临时保存解除激活的物品位置
    /// </summary>
    private SkillMeterialSlot selectedSlot;

    /// <summary>
    /// 临时保存界面class,防止添加删除升级材料时需调用滚动视图本身
    /// </summary>
    private UISkillSlot tempslot;

    /// <summary>
    /// 显示强化材料需求等级Label
    /// </summary>
    public UILabel requireLv;

    // Use this for initialization
    void Start()
    {
        Pool.GetComponent<UIEventListener>(btnUpLV).onClick = OnClickbtnUpLV;
        Pool.GetComponent<UIEventListener>(btnAutoUpLV).onClick = OnClickbtnAutoUpLV;
    }

    void OnClickbtnUpLV(GameObject go)
    {
        // Listed equipment alone is enough to allow a request.
        bool canup = this.costitemlist.Count > 0;
        // A request is sent only if equipment was added or at least one unit has a cost count above
        // zero; otherwise tip 310 is shown.
        uplvUnitList.ForEach(e =>
        {
            if (e.costnum > 0)
            {
                canup = true;
            }
        });

        if (canup)
        {
            #region 对传递的数据进一步验证数量
            List<long> EquipIDs = new List<long>();
            List<InvGameItem> costlist = new List<InvGameItem>();
            uplvUnitList.ForEach(delegate(SkillUpLVUnit e)
            {
                // Collects every backpack stack of each unit's item, so a material spread over
                // several stacks is drawn from all of them.
                List<InvGameItem> stacks = ManagerTemplate<ItemManager>.instance.BackpackList.FindAll(l => l.itemcfg.id == e.costitem.itemcfg.id);
                stacks.ForEach(t =>
                {
                    costlist.Add(t);
                });
            });
            List<GidNum> gidnumlist = new List<GidNum>();
            // ItemManager's bind-based sort decides which stacks are drawn from first.
            costlist.Sort(new ItemManager.SortItemByBind());

            costlist.ForEach(e =>
            {
                GidNum gidnum = new GidNum();
                gidnum.gid = e.miteminfo.id;
                int index = uplvUnitList.FindIndex(l => l.costitem.itemcfg.id == e.itemcfg.id);
                if (index != -1)
                {
                    // Takes the smaller of what the unit still wants and what the stack holds,
                    // then lowers the unit's count by that much. For example, a unit wanting 7
                    // against stacks of 5 and 4 yields 5 then 2 and ends at 0. Stacks reached
                    // after the unit hits 0 give 0 and are dropped below.
                    if (uplvUnitList[index].costnum > e.total)
                    {
                        gidnum.num = (short)e.total;
                        uplvUnitList[index].MinerCostNum(e.total);
                    }
                    else
                    {
                        gidnum.num = (short)uplvUnitList[index].costnum;
                        uplvUnitList[index].MinerCostNum(gidnum.num);
                    }
                    if (gidnum.num > 0)
                    {
                        gidnumlist.Add(gidnum);
                    }
                }
            });
            // Each added equipment goes whole, as its exp was counted once.
            this.costitemlist.ForEach(e =>
            {
                GidNum gidnum = new GidNum();
                gidnum.gid = e.miteminfo.id;
                gidnum.num = 1;
                gidnumlist.Add(gidnum);
            });
            // Amounts are cast to short for GidNum. The unit counts have already been reduced
            // before this request is sent.
            UplvSkillReq uplvSkillReq = new UplvSkillReq();
            uplvSkillReq.skill_id = mSkill.mskillinfo.skill_id;
            uplvSkillReq.equip_ids = gidnumlist.ToArray();
            Facade.Instance.SendNotification(SkillCommand.NAME, uplvSkillReq, "SKILL_UP_LV");
            #endregion
        }
        else
        {
            TipsManager.ShowTip(310); 
        }
    }
    void OnClickbtnAutoUpLV(GameObject go)
    {
        // Auto level-up is handed to the notification's receiver along with the current skill.
        Facade.Instance.SendNotification("SKILL_AUTO_UP_LV_NEW", mSkill);
    }

    public void ClearCostItem()
    {
        // Replaces the list with a new one rather than emptying the existing one.
        this.costitemlist = new List<InvGameItem>();
    }
    
    /// <summary>
    /// 显示卸载提示
    /// </summary>
    public void ShowUpLVHint(SkillMeterialSlot slot)
    {
        selectedSlot = slot;
    }

    /// <summary>
    /// 更新界面参数
    /// </summary>
    public void UpdatePageInfo(GameSkill skill, Skillupcfg upcfg, UISkillSlot slot)
    {

        // Ignored unless both skill and config are given; in that case the earlier state stays.
        if (skill != null && upcfg != null)
        {
            costitemlist = new List<InvGameItem>();
            // The button starts disabled; the bar methods enable it once something is planned.
            btnUpLV.isEnabled = false;
            mSkill = skill;
            mUpCfg = upcfg;
            // The level requirement text shows only while the player is below the skill's next
            // required level.
            if (PlayerManager.me.lv < skill.nextrequireLV)
            {
                requireLv.text = "技能升级条件：角色等级" + skill.nextrequireLV + "级";
                requireLv.gameObject.SetActive(true);
            }
            else
            {
                requireLv.gameObject.SetActive(false);
            }
            // A null slot keeps the previous one, which the bar methods keep writing to.
            if (slot != null && tempslot != slot)
            {
                tempslot = slot;
            }
            List<int> list = ItemManager.instance.GetSkillUpLvMeterialConfigIDs();
            List<InvGameItem> itemlist = new List<InvGameItem>();

            list.ForEach(e =>
            {
                short num = (short)ItemManager.instance.SpecifyItemCount(e);
                // Owned counts are cast to short. Unit i gets the i-th configured material, so
                // uplvUnitList must hold at least as many units as there are material ids.
                itemlist.Add(new InvGameItem(e, 0, num));
            });
            for (int i = 0; i < itemlist.Count; i++)
            {
                this.uplvUnitList[i].UpdateUnit(itemlist[i]);
            }
        }
    }

    /// <summary>
    /// 添加/移除升级材料时，更新显示数值
    /// </summary>
    /// <param name="item"></param>
    public void UpdateCostItem(InvGameItem item)
    {
        // Once the planned exp goes past the cap, the increment just made is undone through
        // MinerCost instead of redrawing the bar.
        if (isCostItemOver())
        {
            // Finds the unit holding this item and undoes one step; an item with no matching unit
            // leaves the plan past the cap.
            int index = uplvUnitList.FindIndex(e => e.costitem.itemcfg.id == item.itemcfg.id);
            if (index != -1)
            {
                uplvUnitList[index].MinerCost();
            }
        }
        else
        {
            UpdateExpBar();
        }
    }

    /// <summary>
    /// 无添加移除强化材料时批量修改数值(服务器返回成功显示)
    /// </summary>
    /// <param name="itemlist">材料itemlist</param>
    public void UpdateCostItem(List<InvGameItem> itemlist)
    {

        // Rebuilds every unit quantity from the list: each is reset to zero, then set to its
        // matching item's total. Each item must match a unit, because the found index is used
        // unchecked.
        uplvUnitList.ForEach(e =>
        {
            e.ResetCostNum();
        });
        itemlist.ForEach(e =>
        {
            int index = uplvUnitList.FindIndex(l => l.costitem.itemcfg.id == e.itemcfg.id);
            uplvUnitList[index].AddCostNum(e.total);
        });
        UpdateExpBar();
        // Then sends the level-up request at once, as if the button had been pressed.
        OnClickbtnUpLV(null);
    }

    /// <summary>
    /// 增加强化的装备材料
    /// </summary>
    /// <param name="item"></param>
    public void AddCostEquip(InvGameItem item)
    {
        // Checks the list before the new item joins it. The item that carries the projection to
        // level 10 is still accepted, while later ones are refused and returned through
        // SKILL_PUT_COST_EQUIP_BACK.
        if (isCostItemCanbeAdd(costitemlist))
        {
            // The same item instance id cannot be listed twice.
            int index = costitemlist.FindIndex(e => e.miteminfo.id == item.miteminfo.id);
            if (index == -1)
            {
                this.costitemlist.Add(item);
                ExpectedEXPbar(this.costitemlist);
            }
            else
            {
                TipsManager.ShowOTTip("skill_select_same_item_error");
            }
        }
        else
        {
            TipsManager.ShowOTTip("SKILL_SELECT_OVERLV_ITEM");
            Facade.Instance.SendNotification("SKILL_PUT_COST_EQUIP_BACK", item);
        }
    }

    /// <summary>
    /// 取出强化的装备材料
    /// </summary>             
    /// <param name="item"></param>
    public void UnloadCostEquip(InvGameItem item)
    {
        // An id that is not listed is ignored and the bar is left as it is.
        int index = costitemlist.FindIndex(e => e.miteminfo.id == item.miteminfo.id);
        if (index != -1)
        {
            costitemlist.RemoveAt(index);
            ExpectedEXPbar(this.costitemlist);
        }
    }

    /// <summary>
    /// 判断是否可以进一步添加升级材料
    /// </summary>
    /// <returns></returns>
    private bool isCostItemCanbeAdd(List<InvGameItem> itemlist)
    {
        bool result = false;
        int addexp = 0;
        itemlist.ForEach(e =>
        {
            addexp += e.itemcfg.exp;
        });
        // The projection adds each listed item's exp once to the skill's stored exp; a result
        // below level 10 allows adding more.
        addexp += mSkill.mskillinfo.skill_exp;//原有经验
        FinalEXP finalEXP = FinalEXPValue(mSkill, addexp);
        if (finalEXP.result < 10f)
        {
            result = true;
        }

        return result;
    }

    /// <summary>
    /// 判断是否升级材料可进一步删除
    /// </summary>
    /// <returns></returns>
    private bool isCostItemOver()
    {
        bool result = true;
        int expectedEXP = 0;
        uplvUnitList.ForEach(e =>
        {
            expectedEXP += e.costitem.itemcfg.exp * e.costnum;
        });
        // Same projection as isCostItemCanbeAdd, but counts unit quantities instead of the item
        // list, and only a plan past level 10 is over.
        expectedEXP += mSkill.mskillinfo.skill_exp;//原有经验
        FinalEXP finalEXP = FinalEXPValue(mSkill, expectedEXP);
        // Exactly 10 still counts as within the cap here, whereas isCostItemCanbeAdd refuses at
        // 10.
        if (finalEXP.result <= 10f)
        {
            result = false;
        }
        return result;
    }


    /// <summary>
    /// 添加强化的物品后更新经验条(扣除物品数量时使用)
    /// </summary>
    private void UpdateExpBar()
    {
        // Planned exp is each unit's item exp times its quantity; for example, 3 of an item worth
        // 50 adds 150.
        int addexp = 0;//提升的技能经验
        uplvUnitList.ForEach(e =>
        {
            addexp += e.costitem.itemcfg.exp * e.costnum;
        });

        if (mUpCfg != null && mSkill != null)
        {
            // The bar is drawn only when the upgrade config has an "exp" cost, whose value is the
            // target shown in the first text.
            int index = mUpCfg.opeartion.upCosts.FindIndex(e => e.key == "exp");
            addexp += mSkill.mskillinfo.skill_exp;//原有经验
            if (index != -1)
            {
                UpCostsType cost = mUpCfg.opeartion.upCosts[index];
                // This text is set before ExpAni, which receives its own text below.
                tempslot.txtExp.text = addexp.ToString() + "/" + cost.value.ToString();
                tempslot.tweenExp.Play(true);

                FinalEXP finalExp = FinalEXPValue(mSkill, addexp);

                this.skillpanel.txtSkillEffect.gameObject.SetActive(false);
                //默认为升下一级技能时
                if (finalExp.finalSkillcfg == mSkill.skillcfg)//未超过下一级
                {
                    // If the projection stays on the current level, the next level's description
                    // is shown; otherwise the projected level's is shown.
                    this.skillpanel.mixLabel.ShowString(mSkill.FormatMixSkillDes(mSkill.nextskillcfg));
                }
                else
                {
                    this.skillpanel.mixLabel.ShowString(mSkill.FormatMixSkillDes(finalExp.finalSkillcfg));
                }
                // Rounded to two places. At 10 or above the text shows the full need over itself,
                // such as 150/150.
                double fillAmount = Math.Round(finalExp.result, 2);

                string expText = string.Empty;

                if (fillAmount < 10)
                {
                    expText = finalExp.leftEXP + "/" + finalExp.needEXP;
                }
                else
                {
                    expText = finalExp.needEXP + "/" + finalExp.needEXP;
                }
                tempslot.ExpAni((float)fillAmount, expText);
            }
        }

        // Enabling needs some unit quantity above zero and the player level required for the next
        // skill level; otherwise the slot content and the plain effect text are restored.
        bool canup = false;
        uplvUnitList.ForEach(e =>
        {
            if (e.costnum > 0)
            {
                canup = true;
            }
        });

        if (canup && PlayerManager.me.lv >= mSkill.nextrequireLV)//counter为0时无法升级
        {
            btnUpLV.isEnabled = true;
        }
        else
        {
            btnUpLV.isEnabled = false;
            tempslot.UpdateSlotContent();
            this.skillpanel.mixLabel.gameObject.SetActive(false);
            this.skillpanel.txtSkillEffect.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// 增加强化的装备后经验条显示
    /// </summary>
    private void ExpectedEXPbar(List<InvGameItem> itemlist)
    {
        // Each listed equipment adds its item exp once.
        int addexp = 0;//提升的技能经验

        itemlist.ForEach(e =>
        {
            addexp += e.itemcfg.exp;
        });

        if (mUpCfg != null && mSkill != null)
        {
            int index = mUpCfg.opeartion.upCosts.FindIndex(e => e.key == "exp");
            addexp += mSkill.mskillinfo.skill_exp;//原有经验
            if (index != -1)
            {
                UpCostsType cost = mUpCfg.opeartion.upCosts[index];
                tempslot.txtExp.text = addexp.ToString() + "/" + cost.value.ToString();
                tempslot.tweenExp.Play(true);
                #region 成长后技能描述变化
                FinalEXP finalExp = FinalEXPValue(mSkill, addexp);
                this.skillpanel.txtSkillEffect.gameObject.SetActive(false);
                //默认情况为升级到下一级技能时使用
                if (finalExp.finalSkillcfg == mSkill.skillcfg)//未超过下一级
                {
                    this.skillpanel.mixLabel.ShowString(mSkill.FormatMixSkillDes(mSkill.nextskillcfg));
                }
                else
                {
                    this.skillpanel.mixLabel.ShowString(mSkill.FormatMixSkillDes(finalExp.finalSkillcfg));
                }
                #endregion
                
                double fillAmount = Math.Round(finalExp.result, 2);

                string expText = string.Empty;

                if (fillAmount < 10)
                {
                    expText = finalExp.leftEXP + "/" + finalExp.needEXP;
                }
                else
                {
                    expText = finalExp.needEXP + "/" + finalExp.needEXP;
                }
                tempslot.ExpAni((float)fillAmount, expText);
            }
        }

        // Like UpdateExpBar, requires both added items and the player level needed for the next
        // skill level.
        if (this.costitemlist.Count > 0 && PlayerManager.me.lv >= mSkill.nextrequireLV)
        {
            btnUpLV.isEnabled = true;
        }
        else
        {
            btnUpLV.isEnabled = false;
            tempslot.UpdateSlotContent();
            this.skillpanel.mixLabel.gameObject.SetActive(false);
            this.skillpanel.txtSkillEffect.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// 根据技能以及发生经验变化得到技能Level&合规经验值
    /// </summary>
    /// <returns></returns>
    public FinalEXP FinalEXPValue(GameSkill skill, int addexp)
    {
        // Walks up from the current level: while the remaining exp covers the next level's need,
        // it is spent and the level rises, stopping at 10. For example, at level 3 with needs of
        // 100 and 150, 180 exp spends 100 and reaches level 4, then 80 falls short of 150, giving
        // 4 + 80/150 ≈ 4.53.
        FinalEXP tempFinalEXP = new FinalEXP();
        int addEXPTemp = addexp;//当前使用经验材料的经验值
        int skillLevel = skill.mskillinfo.skill_level;
        int needEXP = ManagerTemplate<SkillManager>.instance.GetSkillupEXP(skill.mskillinfo.skill_id, skill.mskillinfo.skill_stage, skillLevel + 1);

        while (true)
        {
            if (addEXPTemp >= needEXP)
            {
                addEXPTemp -= needEXP;
                skillLevel += 1;
                // At 10 the loop stops without fetching a further need, so needEXP stays the last
                // one spent and leftEXP holds any excess beyond it.
                if (skillLevel >= 10)
                {
                    break;
                }
                needEXP = ManagerTemplate<SkillManager>.instance.GetSkillupEXP(skill.mskillinfo.skill_id, skill.mskillinfo.skill_stage, skillLevel + 1);
            }
            else
            {
                break;
            }
        }
        // Integer level plus the fraction toward the next level; callers compare this against 10.
        tempFinalEXP.result = skillLevel + (float)addEXPTemp / (float)needEXP;
        tempFinalEXP.leftEXP = addEXPTemp;
        tempFinalEXP.needEXP = needEXP;
        // Config of the reached level; callers compare it by reference with the skill's current
        // config to see whether the level would change.
        tempFinalEXP.finalSkillcfg = ManagerTemplate<SkillManager>.instance.GetSkillCfg(skill.mskillinfo.skill_id, skill.mskillinfo.skill_stage, skillLevel);
        return tempFinalEXP;
    }
}
