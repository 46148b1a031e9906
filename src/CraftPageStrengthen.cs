/*
 * Drives the equipment strengthening page. The player picks an item from an inventory storage
 * grid, and the preview shows the item's strengthen level, the coin cost and success chance of the
 * next level, an optional safety cost, the stone requirement and, when no attempts remain, the
 * cost of buying another attempt. UpdatePreview loads configs and writes the results into fields
 * such as basecost, buychancecost, isEnoughSafty, isMeterialFulfill, isHasBlendStone and
 * mSaftyItem. The click handlers later read those fields to decide whether to show a tip, open a
 * confirmation or charge panel, or send a request through the PureMVC facade under
 * CraftCommand.NAME. Storage contents are requested by notification, and UpdateChooseSlot keeps
 * the slot checkmarks and hints in step with the selection.
 */
using ZALMERIOEngine.Managers;
using NetProtocol;
using PureMVC.Patterns;
using System;
using System.Collections.Generic;
using UnityEngine;

public class CraftPageStrengthen : UIViewBase
{
    public InvStorage invStorage;

    public UIButton btnBackpack;

    public UIButton btnRole;

    public UIButton btnHelp;

    public UIButton btnStrengthen;

    public UIButton btnBuyChance;

    public UIButton btnChooseSafety;

    public UIToggle togSafety;

    public CommonItemSlot PreviewItemSlot;

    public CommonItemSlot PreviewMeterialSlot;

    public UILabel txtPreviewItemName;

    public StrengthenLvView strLvView;

    public GameObject StrengthenHint1;

    public UILabel txtStrengthenHint;

    public GameObject StrengthenHint2;

    public UILabel txtBaseCost;

    public UILabel txtSuccessPrecentage;

    public UILabel txtSafetyCost;

    public UILabel txtSafetyHint;

    public UILabel txtBuyChanceCost;

    public UISprite spBuyChanceMoney;

    public UISprite spBuyChanceMeterial;

    public UISprite spSafetyMoney;

    public UISprite spSafetyMeterial;

    public GameObject StrengthenDetail;

    public UIToggle togRoleEquip;

    public MeterialTips mtips;

    public GameObject strengthenSuccessEffect;

    public GameObject strengthenSafety;

    public GameObject UIEffectPanel;

    public ClonePrefab nCloneCheck;

    /// <summary>
    /// Strengthen config for the level the item would reach next (current strengthen + 1). Its
    /// chance, costs, stones and safety and buy-chance entries feed every price on the page. It is
    /// assigned only in UpdateStrengthenCostAndPrecent, so it stays null until an item below its
    /// level ceiling has been previewed.
    /// </summary>
    private Config.Strengthen mStrengthenInfo;

    private InvGameItem mStrengthenItem;

    /// <summary>
    /// Sent as the request type when strengthening. It is 1 only when the safety cost is paid from
    /// owned material, and 0 in every other branch.
    /// </summary>
    private int mSaftyItem;

    /// <summary>
    /// Coin cost of the next strengthen for the previewed item. The strengthen click compares
    /// bind_coin against this stored value rather than recomputing it.
    /// </summary>
    private int basecost;

    /// <summary>
    /// Safety cost last computed: a material count in the material branch, otherwise a money price.
    /// It is not reassigned in the branch where material is short and no money alternative exists.
    /// </summary>
    private int safetycost;

    /// <summary>
    /// Cost of buying one more attempt. It holds the material count when enough material is owned
    /// and the money price otherwise, and it is recomputed only while the item has no attempts
    /// left.
    /// </summary>
    private int buychancecost;

    /// <summary>
    /// Stone entry taken from mStrengthenInfo.stone[0]. It names the material in the shortage tip
    /// and feeds the material tips panel.
    /// </summary>
    private Config.GoodsList meterial;

    private Config.StrengthenRatio ratio;

    /// <summary>
    /// Multiplier looked up by item level and colour, applied on top of ratio in every cost formula
    /// except the stone requirement.
    /// </summary>
    private Config.DataStrengthenLvRatio lvRatio;

    /// <summary>
    /// Level-limit config for the previewed item's level. It is null when no item is previewed or
    /// no limit exists for that level.
    /// </summary>
    private Config.StrenLvLimit stl;

    /// <summary>
    /// True when the currently chosen safety cost can be paid. It starts true, so the safety toggle
    /// works before any cost has been computed.
    /// </summary>
    private bool isEnoughSafty = true;

    /// <summary>
    /// Level ceiling used by the preview. It starts at 10 and is replaced by stl.lv when a limit
    /// config is found. When no limit is found, it keeps the value from the previously previewed
    /// item.
    /// </summary>
    private int max_strength_lv = 10;

    /// <summary>
    /// False when owned stones are below the requirement. The strengthen click then shows a
    /// shortage tip instead of sending a request.
    /// </summary>
    private bool isMeterialFulfill = true;

    /// <summary>
    /// True when bound stones would be consumed, which makes the strengthen click ask for
    /// confirmation first. It is only recomputed when lvRatio.goods is non-empty, and keeps its
    /// previous value otherwise.
    /// </summary>
    private bool isHasBlendStone = true;

    public UILabel hint;

    /// <summary>
    /// Highest level reachable with the attempts left: current level plus remaining attempts. For
    /// example, strengthen 3 with remain_strengthen 4 gives 7. With no item it falls back to
    /// max_strength_lv.
    /// </summary>
    private int maxStrLV
    {
        get
        {
            int result = this.max_strength_lv;
            if (this.mStrengthenItem != null)
            {
                result = this.mStrengthenItem.miteminfo.remain_strengthen + this.mStrengthenItem.miteminfo.strengthen;
            }
            return result;
        }
    }

    private void Awake()
    {
        // Wires the storage build callback and every button and slot click to its handler once,
        // when the component wakes.
        this.invStorage.OnBuildFinish = new UIEventListener.VoidDelegate(this.OnInvStorageBuildFinish);
        Pool.GetComponent<UIEventListener>(this.btnBackpack).onClick = new UIEventListener.VoidDelegate(this.OnClickbtnBackpack);
        Pool.GetComponent<UIEventListener>(this.btnRole).onClick = new UIEventListener.VoidDelegate(this.OnClickbtnRole);
        Pool.GetComponent<UIEventListener>(this.btnHelp).onClick = new UIEventListener.VoidDelegate(this.OnClickbtnHelp);
        Pool.GetComponent<CommonItemSlot>(this.PreviewItemSlot).OnClickCommonItemSlot = new UIEventListener.VoidDelegate(this.OnClickPreviewItemSlot);
        Pool.GetComponent<CommonItemSlot>(this.PreviewMeterialSlot).OnClickCommonItemSlot = new UIEventListener.VoidDelegate(this.OnClickPreviewMeterialSlot);
        Pool.GetComponent<UIEventListener>(this.btnChooseSafety).onClick = new UIEventListener.VoidDelegate(this.OnClickbtnChooseSafety);
        Pool.GetComponent<UIEventListener>(this.btnStrengthen).onClick = new UIEventListener.VoidDelegate(this.OnClickbtnStrengthen);
        Pool.GetComponent<UIEventListener>(this.btnBuyChance).onClick = new UIEventListener.VoidDelegate(this.OnClickbtnBuyChance);
    }

    private void OnDisable()
    {
        // Clears the selection, so reopening the page starts empty and the next UpdatePreview with
        // an item redraws.
        this.ResetPreview();
    }

    /// <summary>
    /// Confirmation dialog for strengthening with bound stones. Confirm sends the request and
    /// closes the dialog; cancel only closes it.
    /// </summary>
    private void ShowTiShi()
    {
        TiShiView tiShiView = (TiShiView)this.nCloneCheck.instance;
        tiShiView.setEvent(new UIEventListener.VoidDelegate(this.ComfirmDeCom), new UIEventListener.VoidDelegate(this.CloseDecom));
        tiShiView.setBtName("确 定", "取 消", 0, 0, 1, string.Empty, string.Empty);
        tiShiView.setDec("你所用于强化的材料中含有[ff0000]绑定[-]的材料\n绑定材料会使强化的装备变成绑定状态\n是否确定强化？", 0, 0);
        this.nCloneCheck.SetActive(true);
    }

    private void ComfirmDeCom(GameObject obj)
    {
        this.StartStengthen();
        this.nCloneCheck.SetActive(false);
    }

    private void StartStengthen()
    {
        // Builds the same request as the direct path in OnClickbtnStrengthen. Nothing is sent if
        // the item or its info is gone.
        if (this.mStrengthenItem != null && this.mStrengthenItem.miteminfo != null)
        {
            GoodsStrengthenEquipReq goodsStrengthenEquipReq = new GoodsStrengthenEquipReq();
            goodsStrengthenEquipReq.id = this.mStrengthenItem.miteminfo.id;
            goodsStrengthenEquipReq.status = 0;
            // Status 1 is sent only when safety is toggled on and the item is above level 0. At
            // level 0 the request goes without safety even if the toggle is on.
            if (this.togSafety.value && this.mStrengthenItem.miteminfo.strengthen != 0)
            {
                goodsStrengthenEquipReq.status = 1;
            }
            goodsStrengthenEquipReq.type = this.mSaftyItem;
            PureMVC.Patterns.Facade.Instance.SendNotification(CraftCommand.NAME, goodsStrengthenEquipReq, "CRAFT_START_STRENGTHEN");
        }
    }

    private void CloseDecom(GameObject obj)
    {
        this.nCloneCheck.SetActive(false);
    }

    private void OnClickbtnStrengthen(GameObject go)
    {
        // Checks run in this order: stones, coins, level limit, remaining attempts, safety stock,
        // then bound stones. Only the first failing check shows a tip or dialog; the request is
        // sent directly only when all of them pass.
        if (this.isMeterialFulfill)
        {
            // A balance equal to the cost is enough. The cost label uses the same rule when it
            // colours the cost red.
            if (PlayerManager.me.bind_coin < this.basecost)
            {
                string oT = OTManager.instance.GetOT("bind_coin_origin");
                TipsManager.ShowTip(216, new string[]
                {
                    oT
                });
            }
            else if (this.mStrengthenItem != null)
            {
                // The limit is reached when stl.lv is at or below the current level. For example,
                // a limit of 10 blocks an item already at 10.
                if (this.stl != null && this.stl.lv <= this.mStrengthenItem.miteminfo.strengthen)
                {
                    TipsManager.ShowTip("该物品已达最大强化等级！(物品等级越高，强化等级会相应提升)");
                }
                else if (this.mStrengthenItem.miteminfo.remain_strengthen == 0)
                {
                    TipsManager.ShowTip("物品剩余强化次数已耗尽！");
                }
                else if (this.togSafety.value && !this.isEnoughSafty)
                {
                    TipsManager.ShowTip("幸运石不足！");
                }
                else if (this.isHasBlendStone)
                {
                    this.ShowTiShi();
                }
                else
                {
                    GoodsStrengthenEquipReq goodsStrengthenEquipReq = new GoodsStrengthenEquipReq();
                    goodsStrengthenEquipReq.id = this.mStrengthenItem.miteminfo.id;
                    goodsStrengthenEquipReq.status = 0;
                    if (this.togSafety.value && this.mStrengthenItem.miteminfo.strengthen != 0)
                    {
                        goodsStrengthenEquipReq.status = 1;
                    }
                    goodsStrengthenEquipReq.type = this.mSaftyItem;
                    PureMVC.Patterns.Facade.Instance.SendNotification(CraftCommand.NAME, goodsStrengthenEquipReq, "CRAFT_START_STRENGTHEN");
                }
            }
        }
        else if (this.meterial != null)
        {
            // Creates an item from the stone id only to read its configured name for the tip.
            InvGameItem invGameItem = new InvGameItem(this.meterial.goodsId, 0, 0);
            TipsManager.ShowTip(216, new string[]
            {
                invGameItem.itemcfg.goodsName
            });
        }
    }

    private void OnClickbtnBuyChance(GameObject go)
    {
        // Buying an attempt tries material first (request type 1). Otherwise it uses the currency
        // named by buyBase.type (request type 0), and if that currency is short it falls back to
        // gold.
        int materialCount = ManagerTemplate<ItemManager>.instance.SpecifyItemCount(this.mStrengthenInfo.buyBaseMaterial[0].goodsId);
        // Same formula as the preview, so the click agrees with the label. For example, num 2,
        // ratio 1000 and lvRatio 1.5 give 3 after the 0.001 scale; minus 0.01 gives 2.99, which
        // rounds up to 3.
        int materialCost = (int)Math.Ceiling(this.mStrengthenInfo.buyBaseMaterial[0].num * this.ratio.ratio * this.lvRatio.ratio * 0.001f - 0.01f);
        if (materialCount >= materialCost)
        {
            if (this.mStrengthenItem != null)
            {
                GoodsBuyStrengthenNumReq goodsBuyStrengthenNumReq = new GoodsBuyStrengthenNumReq();
                goodsBuyStrengthenNumReq.id = this.mStrengthenItem.miteminfo.id;
                goodsBuyStrengthenNumReq.type = 1L;
                PureMVC.Patterns.Facade.Instance.SendNotification(CraftCommand.NAME, goodsBuyStrengthenNumReq, "CRAFT_BUY_STRENGTHEN_CHANCE");
            }
        }
        else if (ManagerTemplate<PlayerManager>.instance.GetPlayerMoney(this.mStrengthenInfo.buyBase.type) < this.buychancecost)
        {
            // When the configured currency is short, gold is checked against the same
            // buychancecost. If gold covers it, the request still goes as type 0; if not, a tip
            // names the currency and the charge panel opens.
            if (PlayerManager.me.gold < this.buychancecost)
            {
                string moneyKey = this.mStrengthenInfo.buyBase.type + "_origin";
                string oT = OTManager.instance.GetOT(moneyKey);
                TipsManager.ShowTip(2321, new string[]
                {
                    oT
                });
                CloseParam closeParam = new CloseParam();
                closeParam.name = "UI/Prefab/Craft/CraftPanel2";
                closeParam.funEx = "2";
                JumpChargePanel.Show(closeParam);
            }
            else if (this.mStrengthenItem != null)
            {
                GoodsBuyStrengthenNumReq goodsBuyStrengthenNumReq = new GoodsBuyStrengthenNumReq();
                goodsBuyStrengthenNumReq.id = this.mStrengthenItem.miteminfo.id;
                goodsBuyStrengthenNumReq.type = 0L;
                PureMVC.Patterns.Facade.Instance.SendNotification(CraftCommand.NAME, goodsBuyStrengthenNumReq, "CRAFT_BUY_STRENGTHEN_CHANCE");
            }
        }
        else if (this.mStrengthenItem != null)
        {
            GoodsBuyStrengthenNumReq goodsBuyStrengthenNumReq = new GoodsBuyStrengthenNumReq();
            goodsBuyStrengthenNumReq.id = this.mStrengthenItem.miteminfo.id;
            goodsBuyStrengthenNumReq.type = 0L;
            PureMVC.Patterns.Facade.Instance.SendNotification(CraftCommand.NAME, goodsBuyStrengthenNumReq, "CRAFT_BUY_STRENGTHEN_CHANCE");
        }
    }

    private void OnClickbtnChooseSafety(GameObject go)
    {
        // With neither a safety material nor a safety currency configured, safety cannot be
        // chosen, so the toggle is forced off and the section hidden.
        if (this.mStrengthenInfo.successBaseMaterial.Count == 0 && this.mStrengthenInfo.successBase.type == string.Empty)
        {
            this.togSafety.value = false;
            this.strengthenSafety.SetActive(false);
        }
        else
        {
            if (this.isEnoughSafty)
            {
                // With enough for safety, only the success label is refreshed to match the
                // toggle's current value.
                this.CheckSafety();
            }
            else
            {
                this.togSafety.value = false;
                // A visible money sprite means UpdateStrengthenCostAndPrecent priced safety in
                // money, so a shortfall opens the charge panel. Otherwise the cost is material,
                // and a tip names it.
                if (this.spSafetyMoney.gameObject.activeInHierarchy)
                {
                    CloseParam closeParam = new CloseParam();
                    closeParam.name = "UI/Prefab/Craft/CraftPanel2";
                    closeParam.funEx = "2";
                    JumpChargePanel.Show(closeParam);
                }
                else
                {
                    InvGameItem invGameItem = new InvGameItem(this.mStrengthenInfo.successBaseMaterial[0].goodsId, 0, 0);
                    TipsManager.ShowTip(216, new string[]
                    {
                        invGameItem.itemcfg.goodsName
                    });
                }
            }
        }
    }

    private void CheckSafety()
    {
        // Does nothing until a config is loaded. The chance is divided by 100 for display, so
        // chance 7500 shows "75%", and a toggled safety always shows "100%".
        if (this.mStrengthenInfo != null)
        {
            if (this.togSafety.value)
            {
                this.txtSuccessPrecentage.text = "100%";
            }
            else
            {
                float percent = this.mStrengthenInfo.chance / 100f;
                this.txtSuccessPrecentage.text = percent.ToString() + "%";
            }
        }
    }

    private void OnClickPreviewItemSlot(GameObject go)
    {
    }

    private void OnClickPreviewMeterialSlot(GameObject go)
    {
        // Requires a previewed item with stone and level-ratio data. Each click flips the tips
        // panel's visibility and refreshes its contents.
        if (this.mStrengthenItem != null && this.meterial != null && this.lvRatio != null)
        {
            this.mtips.gameObject.SetActive(!this.mtips.gameObject.activeInHierarchy);
            this.mtips.UpdateTips(this.meterial, this.lvRatio);
        }
    }

    private void OnClickbtnHelp(GameObject go)
    {
        ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Craft/CraftHintPanel", false, "3", 0, null, PanelDepth._100);
    }

    private void OnClickbtnBackpack(GameObject go)
    {
        PureMVC.Patterns.Facade.Instance.SendNotification("CRAFT_FILL_STRENGTHEN_STORAGE_BACKPACK_EQUIP");
    }

    private void OnClickbtnRole(GameObject go)
    {
        PureMVC.Patterns.Facade.Instance.SendNotification("CRAFT_FILL_STRENGTHEN_STORAGE_WARE_EQUIP");
    }

    public void PreparePage()
    {
        // Activates the page if needed, requests the equipped-item list, selects the matching
        // toggle and clears any previous preview.
        if (!base.gameObject.activeInHierarchy)
        {
            base.gameObject.SetActive(true);
        }
        PureMVC.Patterns.Facade.Instance.SendNotification("CRAFT_FILL_STRENGTHEN_STORAGE_WARE_EQUIP");
        this.btnRole.GetComponent<UIToggle>().value = true;
        this.ResetPreview();
    }

    private void OnInvStorageBuildFinish(GameObject go)
    {
        // Once the storage grid is built, the equipped tab is selected and its items are
        // requested.
        this.togRoleEquip.value = true;
        PureMVC.Patterns.Facade.Instance.SendNotification("CRAFT_FILL_STRENGTHEN_STORAGE_WARE_EQUIP");
    }

    public void UpdatePreview(long id)
    {
        // Resolves the item by id and shares the object overload, so a null lookup result takes
        // the same path as passing null.
        this.UpdatePreview(ManagerTemplate<ItemManager>.instance.locateItem(id));
    }

    public void UpdatePreview(InvGameItem item)
    {
        // Re-previewing the same item object is ignored. ResetPreview nulls the field so the next
        // item is always treated as new.
        if (this.mStrengthenItem != item)
        {
            this.mStrengthenItem = item;
            // The level limit is looked up by the item's configured level, not by its strengthen
            // level.
            this.stl = this.mStrengthenItem != null ? ManagerTemplate<CraftManager>.instance.GetStrengthLimitByLv(this.mStrengthenItem.itemcfg.level) : null;
            if (this.stl != null)
            {
                this.max_strength_lv = this.stl.lv;
            }
            if (this.mStrengthenItem != null)
            {
                // Detail is shown only below the ceiling. UpdateStrengthenCostAndPrecent may hide
                // it again when no attempts remain.
                if (this.mStrengthenItem.miteminfo.strengthen < this.max_strength_lv)
                {
                    this.StrengthenDetail.SetActive(true);
                }
                else
                {
                    this.StrengthenDetail.SetActive(false);
                }
                this.PreviewItemSlot.UpdateCommonItemSlot(this.mStrengthenItem, true);
                string colorCode = ManagerTemplate<ItemManager>.instance.GetColorCode(this.mStrengthenItem.itemcfg);
                UILabel nameLabel = this.PreviewItemSlot.txtItemName;
                // Appends the coloured level tag to the name that UpdateCommonItemSlot has just
                // written, so this must follow that call.
                nameLabel.text += "[" + colorCode + "](Lv" + this.mStrengthenItem.itemcfg.level + ")[-]";
                // Passes the reachable level, the current level and the ceiling to the level view.
                this.strLvView.ShowStrenthenLv(this.maxStrLV, this.mStrengthenItem.miteminfo.strengthen, this.max_strength_lv);
                this.UpdateStrengthenHint(this.mStrengthenItem);
                this.UpdateStrengthenCostAndPrecent(this.mStrengthenItem);
                this.UpdateChooseSlot();
            }
        }
    }

    private void ResetPreview()
    {
        // Nulling the item first also lets UpdateChooseSlot, when it next runs, clear every
        // checkmark.
        this.mStrengthenItem = null;
        this.UIEffectPanel.SetActive(false);
        this.PreviewItemSlot.UpdateCommonItemSlot(null, false);
        this.PreviewMeterialSlot.UpdateSlotInCostStyle(null, string.Empty, OTManager.instance.GetOT("CRAFT_STRENGTHEN_METERIAL_DEFAULT_NAME"));
        this.strLvView.ShowStrenthenLv(this.max_strength_lv, 0, this.max_strength_lv);
        this.txtStrengthenHint.text = OTManager.instance.GetOT("CRAFT_STRENGTHEN_HINT6");
        this.StrengthenHint2.SetActive(false);
        this.StrengthenDetail.SetActive(false);
        this.togSafety.value = false;
        this.mtips.gameObject.SetActive(false);
    }

    private void UpdateStrengthenHint(InvGameItem equip)
    {
        // Three states: attempts left (hint shows the ceiling and the remaining count), no
        // attempts but below the ceiling (the buy-chance area and the alternate hint are shown),
        // or the ceiling reached.
        if (equip != null)
        {
            if (equip.miteminfo.remain_strengthen > 0)
            {
                this.StrengthenHint2.SetActive(false);
                string[] hints = new string[]
                {
                    this.max_strength_lv.ToString(),
                    equip.miteminfo.remain_strengthen.ToString()
                };
                this.txtStrengthenHint.text = OTManager.instance.GetOT("CRAFT_STRENGTHEN_HINT1", hints);
                this.txtStrengthenHint.gameObject.SetActive(true);
                this.hint.gameObject.SetActive(false);
            }
            else if (equip.miteminfo.strengthen < this.max_strength_lv)
            {
                this.StrengthenHint2.SetActive(true);
                this.txtStrengthenHint.text = OTManager.instance.GetOT("CRAFT_STRENGTHEN_HINT3");
                this.txtStrengthenHint.gameObject.SetActive(false);
                this.hint.gameObject.SetActive(true);
            }
            else
            {
                this.StrengthenHint2.SetActive(false);
                this.txtStrengthenHint.text = OTManager.instance.GetOT("CRAFT_STRENGTHEN_HINT2");
                this.txtStrengthenHint.gameObject.SetActive(true);
                this.hint.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Overloads for int and long goods ids. Both return the owned count from ItemManager.
    /// </summary>
    private int CurSafetyNum(int gid)
    {
        return ManagerTemplate<ItemManager>.instance.SpecifyItemCount(gid);
    }

    private int CurSafetyNum(long gid)
    {
        return ManagerTemplate<ItemManager>.instance.SpecifyItemCount(gid);
    }

    private int CostSafetyNum(int num)
    {
        // Scales a material count by both ratios and rounds up, with a tiny 1e-05 tolerance for
        // float error. For example, num 1, ratio 2000 and lvRatio 1.5 give 3, then 2.99999, which
        // rounds to 3; an exact 3.2 still becomes 4.
        return (int)Math.Ceiling(num * this.ratio.ratio * this.lvRatio.ratio * 0.001f - 1e-05f);
    }

    private void UpdateStrengthenCostAndPrecent(InvGameItem equip)
    {
        // Costs are computed only below the ceiling. At the ceiling the material slot is reset and
        // the stored configs and costs keep their earlier values.
        if (equip.miteminfo.strengthen < this.max_strength_lv)
        {
            this.mStrengthenInfo = ManagerTemplate<CraftManager>.instance.GetStrenthenConfig(equip.miteminfo.strengthen + 1);
            // The ratio comes from the item's subtype; the level ratio comes from its level and
            // colour.
            this.ratio = ManagerTemplate<CraftManager>.instance.GetStrengthenRatioConfig(equip.itemcfg.subtype);
            this.lvRatio = ManagerTemplate<CraftManager>.instance.GetStrengthenLVRatioConfig(equip.itemcfg.level, equip.itemcfg.color);
            // The product is taken in long before the float math to avoid int overflow. For
            // example, 5000 times 1200 times 1.5 times 0.001 gives 9000; subtracting 0.01 makes a
            // float error like 9000.0004 still round up to 9000.
            float unroundedCoins = (float)((long)this.mStrengthenInfo.currencyBase * (long)this.ratio.ratio) * this.lvRatio.ratio * 0.001f - 0.01f;
            int coins = (int)Math.Ceiling(unroundedCoins);
            this.basecost = coins;
            string costText = SimpleCalculator.FormatNum_Tenthousand(coins);
            if (PlayerManager.me.bind_coin < this.basecost)
            {
                this.txtBaseCost.text = "[ff0000]" + costText;
            }
            else
            {
                this.txtBaseCost.text = "[00ff00]" + costText;
            }
            // Same display conversion as CheckSafety; CheckSafety then overwrites the label if
            // safety is toggled.
            float percent = this.mStrengthenInfo.chance / 100f;
            this.txtSuccessPrecentage.text = percent.ToString() + "%";
            if (percent < 100f)
            {
                this.btnChooseSafety.isEnabled = true;
            }
            this.CheckSafety();
            // Both safety sprites are hidden first, so each branch below shows exactly the one
            // that matches its cost type.
            this.spSafetyMoney.gameObject.SetActive(false);
            this.spSafetyMeterial.gameObject.SetActive(false);
            if (this.mStrengthenInfo.successBaseMaterial.Count == 0 && this.mStrengthenInfo.successBase.type == string.Empty)
            {
                this.togSafety.value = false;
                this.strengthenSafety.SetActive(false);
            }
            else
            {
                this.strengthenSafety.SetActive(true);
                if (this.mStrengthenInfo.successBaseMaterial.Count > 0)
                {
                    // The material is preferred when enough is owned; in that case the label shows
                    // the owned count rather than the cost.
                    if (this.CurSafetyNum(this.mStrengthenInfo.successBaseMaterial[0].goodsId) >= this.CostSafetyNum(this.mStrengthenInfo.successBaseMaterial[0].num))
                    {
                        this.txtSafetyCost.text = "[00ff00]" + this.CurSafetyNum(this.mStrengthenInfo.successBaseMaterial[0].goodsId) + "[-]";
                        this.spSafetyMeterial.gameObject.SetActive(true);
                        this.safetycost = this.CostSafetyNum(this.mStrengthenInfo.successBaseMaterial[0].num);
                        this.mSaftyItem = 1;
                        this.isEnoughSafty = true;
                    }
                    else if (this.mStrengthenInfo.successBase.type == string.Empty)
                    {
                        this.txtSafetyCost.text = "[ff0000]" + this.CostSafetyNum(this.mStrengthenInfo.successBaseMaterial[0].num) + "[-]";
                        this.spSafetyMeterial.gameObject.SetActive(true);
                        this.isEnoughSafty = false;
                        this.mSaftyItem = 0;
                    }
                    else
                    {
                        // The money alternative is priced with the same formula as the coin cost
                        // but compared against gold.
                        float unroundedPrice = (float)((long)this.mStrengthenInfo.successBase.value * (long)this.ratio.ratio) * this.lvRatio.ratio * 0.001f - 0.01f;
                        int safetyPrice = (int)Math.Ceiling(unroundedPrice);
                        this.safetycost = safetyPrice;
                        string priceText = SimpleCalculator.FormatNum_Tenthousand(safetyPrice);
                        if (PlayerManager.me.gold >= this.safetycost)
                        {
                            priceText = "[00ff00]" + priceText + "[-]";
                            this.txtSafetyCost.text = priceText;
                            this.spSafetyMoney.gameObject.SetActive(true);
                            this.mSaftyItem = 0;
                            this.isEnoughSafty = true;
                        }
                        else
                        {
                            // Gold is also short, so the label falls back to the red material
                            // requirement with the material sprite.
                            this.txtSafetyCost.text = "[ff0000]" + this.CostSafetyNum(this.mStrengthenInfo.successBaseMaterial[0].num) + "[-]";
                            this.spSafetyMeterial.gameObject.SetActive(true);
                            this.isEnoughSafty = false;
                            this.mSaftyItem = 0;
                        }
                    }
                }
                else
                {
                    // Only money is configured. The price shows green or red, but the money sprite
                    // is shown in both cases, which OnClickbtnChooseSafety relies on.
                    float unroundedPrice = (float)((long)this.mStrengthenInfo.successBase.value * (long)this.ratio.ratio) * this.lvRatio.ratio * 0.001f - 0.01f;
                    int safetyPrice = (int)Math.Ceiling(unroundedPrice);
                    this.safetycost = safetyPrice;
                    string priceText = SimpleCalculator.FormatNum_Tenthousand(safetyPrice);
                    if (PlayerManager.me.gold >= this.safetycost)
                    {
                        priceText = "[00ff00]" + priceText + "[-]";
                        this.txtSafetyCost.text = priceText;
                        this.spSafetyMoney.gameObject.SetActive(true);
                        this.mSaftyItem = 0;
                        this.isEnoughSafty = true;
                    }
                    else
                    {
                        priceText = "[ff0000]" + priceText + "[-]";
                        this.txtSafetyCost.text = priceText;
                        this.spSafetyMoney.gameObject.SetActive(true);
                        this.mSaftyItem = 0;
                        this.isEnoughSafty = false;
                    }
                }
            }
            // The stone requirement is evaluated only when the level-ratio config lists goods. The
            // stone itself still comes from the strengthen config.
            if (this.lvRatio.goods.Count > 0)
            {
                this.meterial = this.mStrengthenInfo.stone[0];
                this.isHasBlendStone = true;
                int unboundCount = ManagerTemplate<ItemManager>.instance.SpecifyItemUnBlend(this.meterial.goodsId);
                InvGameItem invGameItem = new InvGameItem(this.meterial.goodsId, 0, (short)this.meterial.num);
                int stoneCount = ManagerTemplate<ItemManager>.instance.SpecifyItemCount(this.meterial.goodsId);
                string stoneText = string.Empty;
                // Only ratio scales the stone count; lvRatio is not applied. For example, num 2
                // and ratio 3 need 6, and owning 5 shows red "5/6".
                int stoneNeed = this.meterial.num * this.ratio.ratio;
                if (stoneCount >= stoneNeed)
                {
                    // No confirmation is needed when unbound stones alone cover the need, or when
                    // the equipment is already bound (bind == 1).
                    if (unboundCount >= stoneNeed || this.mStrengthenItem.miteminfo.bind == 1)
                    {
                        this.isHasBlendStone = false;
                    }
                    this.isMeterialFulfill = true;
                    stoneText = "[00ff00]" + stoneCount + "/" + stoneNeed;
                }
                else
                {
                    this.isMeterialFulfill = false;
                    stoneText = "[ff0000]" + stoneCount + "/" + stoneNeed;
                }
                this.PreviewMeterialSlot.UpdateSlotInCostStyle(invGameItem, stoneText, string.Empty);
            }
            // The buy-chance cost is computed only when no attempts remain below the ceiling,
            // otherwise buychancecost keeps its last value.
            if (equip.miteminfo.remain_strengthen == 0 && equip.miteminfo.strengthen < this.max_strength_lv)
            {
                this.spBuyChanceMeterial.gameObject.SetActive(false);
                this.spBuyChanceMoney.gameObject.SetActive(false);
                int materialCount = ManagerTemplate<ItemManager>.instance.SpecifyItemCount(this.mStrengthenInfo.buyBaseMaterial[0].goodsId);
                int materialCost = (int)Math.Ceiling(this.mStrengthenInfo.buyBaseMaterial[0].num * this.ratio.ratio * this.lvRatio.ratio * 0.001f - 0.01f);
                if (materialCount >= materialCost)
                {
                    this.txtBuyChanceCost.text = "[00ff00]" + materialCost;
                    this.spBuyChanceMeterial.gameObject.SetActive(true);
                    this.buychancecost = materialCost;
                }
                else
                {
                    float unroundedPrice = (float)((long)this.mStrengthenInfo.buyBase.value * (long)this.ratio.ratio) * this.lvRatio.ratio * 0.001f - 0.01f;
                    int buyPrice = (int)Math.Ceiling(unroundedPrice);
                    this.buychancecost = buyPrice;
                    string priceText = SimpleCalculator.FormatNum_Tenthousand(buyPrice);
                    if (ManagerTemplate<PlayerManager>.instance.GetPlayerMoney(this.mStrengthenInfo.buyBase.type) < this.buychancecost)
                    {
                        // If bind_gold is short but gold covers the price, the gold sprite is
                        // shown, matching the gold fallback in OnClickbtnBuyChance.
                        if (this.mStrengthenInfo.buyBase.type == "bind_gold" && PlayerManager.me.gold >= this.buychancecost)
                        {
                            this.spBuyChanceMoney.gameObject.SetActive(true);
                            this.txtBuyChanceCost.text = "[00ff00]" + priceText;
                            this.spBuyChanceMoney.spriteName = ManagerTemplate<ItemManager>.instance.CalMoneySpName("gold");
                            this.spBuyChanceMoney.MakePixelPerfect();
                        }
                        else
                        {
                            // Neither currency covers the price, so the red material requirement
                            // is shown instead.
                            this.spBuyChanceMeterial.gameObject.SetActive(true);
                            this.txtBuyChanceCost.text = "[ff0000]" + materialCost;
                        }
                    }
                    else
                    {
                        this.spBuyChanceMoney.gameObject.SetActive(true);
                        this.spBuyChanceMoney.spriteName = ManagerTemplate<ItemManager>.instance.CalMoneySpName(this.mStrengthenInfo.buyBase.type);
                        this.spBuyChanceMoney.MakePixelPerfect();
                        this.txtBuyChanceCost.text = "[00ff00]" + priceText;
                    }
                }
                // Detail is hidden while buying an attempt is the only action, and shown
                // otherwise. This overrides the choice UpdatePreview made earlier.
                this.StrengthenDetail.SetActive(false);
            }
            else
            {
                this.StrengthenDetail.gameObject.SetActive(true);
            }
        }
        else
        {
            this.PreviewMeterialSlot.ResetSlotStyle();
        }
    }

    public void UpdateChooseSlot()
    {
        // Every slot is cast to CraftStrengthenStorageSlot, and the new-item icon and red hint on
        // each are hidden before the per-item pass.
        this.invStorage.slotlist.ForEach(delegate(UIStorageSlot e)
        {
            CraftStrengthenStorageSlot slot = e as CraftStrengthenStorageSlot;
            slot.mCommonItemSlot.icoNewAdd.gameObject.SetActive(false);
            slot.nRedHit.gameObject.SetActive(false);
        });
        if (this.mStrengthenItem != null)
        {
            // Only filled slots are processed. Each gets a hint status from
            // HasEquipSlotCanStrengthen, and a checkmark when its item id matches the previewed
            // item.
            List<UIStorageSlot> list = this.invStorage.slotlist.FindAll(delegate(UIStorageSlot e)
            {
                return e.slotItem != null;
            });
            list.ForEach(delegate(UIStorageSlot e)
            {
                CraftStrengthenStorageSlot craftStrengthenStorageSlot = e as CraftStrengthenStorageSlot;
                if (e.slotItem != null)
                {
                    craftStrengthenStorageSlot.nRedHit.gameObject.SetActive(false);
                    if (ManagerTemplate<ItemManager>.instance.HasEquipSlotCanStrengthen(e.slotItem))
                    {
                        // NormalHit marks a slot that can still be strengthened. Normal marks one
                        // that cannot.
                        craftStrengthenStorageSlot.nRedHit.status = ButtonHint.Status.NormalHit;
                    }
                    else
                    {
                        craftStrengthenStorageSlot.nRedHit.status = ButtonHint.Status.Normal;
                    }
                }
                else
                {
                    craftStrengthenStorageSlot.nRedHit.status = ButtonHint.Status.Normal;
                }
                // Matching by id rather than by reference keeps the checkmark on the selected item
                // after the storage is refilled with new item objects.
                if (e.slotItem.miteminfo.id == this.mStrengthenItem.miteminfo.id)
                {
                    craftStrengthenStorageSlot.checkmark.SetActive(true);
                }
                else
                {
                    craftStrengthenStorageSlot.checkmark.SetActive(false);
                }
            });
        }
        else
        {
            // With no item previewed, the hint status is still refreshed, and any checkmark left
            // from an earlier selection is cleared.
            List<UIStorageSlot> list = this.invStorage.slotlist.FindAll(delegate(UIStorageSlot e)
            {
                return e.slotItem != null;
            });
            list.ForEach(delegate(UIStorageSlot e)
            {
                CraftStrengthenStorageSlot craftStrengthenStorageSlot = e as CraftStrengthenStorageSlot;
                if (e.slotItem != null)
                {
                    craftStrengthenStorageSlot.nRedHit.gameObject.SetActive(false);
                    if (ManagerTemplate<ItemManager>.instance.HasEquipSlotCanStrengthen(e.slotItem))
                    {
                        craftStrengthenStorageSlot.nRedHit.status = ButtonHint.Status.NormalHit;
                    }
                    else
                    {
                        craftStrengthenStorageSlot.nRedHit.status = ButtonHint.Status.Normal;
                    }
                }
                else
                {
                    craftStrengthenStorageSlot.nRedHit.status = ButtonHint.Status.Normal;
                }
                if (craftStrengthenStorageSlot.checkmark.activeInHierarchy)
                {
                    craftStrengthenStorageSlot.checkmark.SetActive(false);
                }
            });
        }
    }

    private void OnStorageFillFinish(GameObject go)
    {
        // Re-syncs the checkmarks and hints after the storage contents change.
        this.UpdateChooseSlot();
    }

    public void PlayStrengthenSuccessAni()
    {
        // Switching the effect objects off first lets them start again when re-enabled, even if
        // they were already active.
        this.UIEffectPanel.SetActive(false);
        this.strengthenSuccessEffect.SetActive(false);
        // The re-enable goes through Invoke rather than a direct call, so the off and on steps do
        // not happen within the same call.
        base.Invoke("PlaySuccessEffect", 0f);
    }

    public void PlaySuccessEffect()
    {
        this.UIEffectPanel.SetActive(true);
        this.strengthenSuccessEffect.SetActive(true);
    }
}
