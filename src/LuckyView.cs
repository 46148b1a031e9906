/*
 * Main lucky draw panel: the player picks a draw type with the type buttons, sees two prices and
 * presses one of two draw buttons. Config ids come from the selected type: type t uses id 2t-1 for
 * the first draw button and 2t for the second. Ids 7 and 8 replace 2 and 4 when the player holds
 * their currency. _Init wires the type buttons, recharge, prices, currency totals, description and
 * item preview buttons. Picking a type changes currencyType and refreshes the prices and
 * description, and each draw button checks level, VIP and affordability before sending
 * LuckyCommand.
 */
using UnityEngine;
using System.Collections.Generic;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using Config;
using NetProtocol;
using ZALMERIOEngine.Managers;

public class LuckyView : Panel {

    public LuckyShowItemView nShowItemView;
	public UIButton chongzhi;

    public List<UIButton> luckyButtons;
    public List<UIButton> typeButtons;
    public List<UITexture> buttonMaskList;

    public UITexture point;
	//描述
    public UILabel tips;
    public List<UILabel> luckyCurrencyValues;

    public List<UIButton> checkItemBtList;

    public List<ClonePrefab> luckyCurrecyCPs;

    /// <summary>
    /// Built once from luckyCurrecyCPs in the same order, so entries 0 and 1 pair with luckyButtons
    /// and luckyCurrencyValues at the same index.
    /// </summary>
    private List<CurrencyOption> _luckyCurrecyOptions;

    private List<CurrencyOption> luckyCurrecyOptions {
        get {

            if (_luckyCurrecyOptions == null) {
                _luckyCurrecyOptions = new List<CurrencyOption> ();
                luckyCurrecyCPs.ForEach (e => _luckyCurrecyOptions.Add(e.GetObject<CurrencyOption> ()));
            }


            return _luckyCurrecyOptions;
        }
    }

    /// <summary>
    /// Selected draw type, starting at 1; it feeds GetLuckyConfigIndex and serves as the base
    /// config id for the description.
    /// </summary>
    public int currencyType = 1;

    private CurrencyOption yuanbao {
        get {
            return yuanbaoCP.GetObject<CurrencyOption> ();
        }
    }

    private CurrencyOption honor
    {
        get {
            return honorCP.GetObject<CurrencyOption>();
        }
    }
    private CurrencyOption bindYuanbao
    {
        get {
            return bindYuanbaoCP.GetObject<CurrencyOption>();
        }
    }



    //物量
    public ClonePrefab yuanbaoCP;
    public ClonePrefab honorCP;
    public ClonePrefab bindYuanbaoCP;

    protected override void _Init()
    {

        UpdateTypeButtons ();
        //充值
		Pool.GetComponent<UIEventListener>(chongzhi.gameObject).onClick = OnRecharge;


        UpdateCost();

        UpdateCurrency();




        UpdateDesc();

        // n counts the buttons: the first shows base config 1 and the second base config 3, while
        // any later button keeps a newly constructed config. A null lookup leaves the button
        // unchanged.
        int n = 1;
        checkItemBtList.ForEach(delegate(UIButton e) {
            LuckyBaseConfig cfg = new LuckyBaseConfig();
            if (n == 1)
            {
                cfg = ManagerTemplate<LuckyManager>.instance.GetLuckBaseCfg(1);
            }
            else if (n == 2)
            {
                cfg = ManagerTemplate<LuckyManager>.instance.GetLuckBaseCfg(3);
            }

            if (cfg != null)
            {
                e.gameObject.SetActive(cfg.isShow== 1);
                // ShowCheckItems builds one handler per button, so each click opens the preview
                // with that button's own config.
                Pool.GetComponent<UIEventListener>(e.gameObject).onClick = ShowCheckItems(cfg);
            }
            
            n++;
        });
    }
    private UIEventListener.VoidDelegate ShowCheckItems(LuckyBaseConfig cfg)
    {
        return delegate(GameObject e) {
            nShowItemView.gameObject.SetActive(true);
            nShowItemView.SetInfo(cfg);
        };
    }

    private void UpdateTypeButtons()
    {
        // type numbers the buttons from 1 in list order and also indexes buttonMaskList at type -
        // 1, so the two lists must line up.
        int type = 1;

        var player = PlayerManager.me;

        typeButtons.ForEach(delegate(UIButton e) {

            int index = GetLuckyConfigIndex(type,0);


            var config = ManagerTemplate<LuckyManager>.instance.GetLuckyConfig(index);


            // Only the first config of each type is checked; the mask shows when the player is
            // outside its level range or below its VIP level.
            bool isInvalid = player.lv<config.minLv || player.lv > config.maxLv || player.vip < config.vipLv;
            
            
            buttonMaskList[type - 1].gameObject.SetActive(isInvalid);

            Pool.GetComponent<UIEventListener>(e.gameObject).onClick = OnTypeButtonClick(type);

            type++;


        });
    }

    private void OnRecharge(GameObject go)
    {
        CloseParam param = new CloseParam();

        param.name = "UI/Prefab/Lucky/MainPanel";

        // Opens the recharge panel, passing this panel's prefab path in the close parameter.
        Facade.Instance.SendNotification("recharge_show_panel", param);
    }

    private UIEventListener.VoidDelegate OnTypeButtonClick(int type)
    {
        // The marker's position is taken when the handlers are wired; a click moves the marker to
        // the clicked button's x and keeps this y and z.
        Vector3 pos = point.transform.localPosition;
        return delegate(GameObject e)
        {
            // Same id as GetLuckyConfigIndex(type, 0); for example, type 3 checks config 5.
            int index = type * 2 - 1;

            var config = ManagerTemplate<LuckyManager>.instance.GetLuckyConfig(index);


            var player = PlayerManager.me;

            if(player.lv < config.minLv || player.lv > config.maxLv)
            {
                TipsManager.ShowTip(2633);
                return;
            }

            if(player.vip < config.vipLv)
            {
                TipsManager.ShowTip(2634);
                return;
            }

            // The selection changes only after the level and VIP checks pass.
            point.transform.localPosition = new Vector3 (e.transform.localPosition.x, pos.y, pos.z);
            currencyType = type;
            UpdateCost ();
            UpdateDesc ();
        };
    }







    private void UpdateDesc()
    {
        var cfg = ManagerTemplate<LuckyManager>.instance.GetLuckBaseCfg(currencyType);
        if (cfg != null)
        {
            tips.text = cfg.desType;
        }
    }

    internal void UpdateCurrency(){
        // Fills the three currency displays with the player's current gold, honor and bound gold.
        yuanbao.Init (CurrencyParam.Create (PersistentCurrency.gold.ToString (), PlayerManager.me.gold));
        honor.Init (CurrencyParam.Create(PersistentCurrency.honor.ToString (), PlayerManager.me.honor));
        bindYuanbao.Init(CurrencyParam.Create(PersistentCurrency.bind_gold.ToString (), PlayerManager.me.bind_gold));
    }


    internal void UpdateCost()
    {
        UpdateCost (0);
        UpdateCost (1);
    }

    private int GetLuckyConfigIndex(int type,int index)
    {
        // Example: type 2 with index 1 gives 2 * 2 - 1 + 1 = 4.
        return type * 2 - 1 + index;
    }

    //实时更新物量显示
    private void UpdateCost(int index)
    {
        // index 0 is the first draw button and 1 the second; each has its own price display and
        // label.
        int type = GetLuckyConfigIndex(currencyType, index);


        LuckyConfig data = ManagerTemplate<LuckyManager>.instance.GetLuckyConfig(type);

        LuckyConfig otherData = null;

        //铜钱寻宝特殊处理
        if(type == 2)
        {
            // For id 2, if the player holds enough of the first currency in config 7, config 7
            // replaces it for both price and request. Id 4 works the same way with config 8.
            otherData = ManagerTemplate<LuckyManager>.instance.GetLuckyConfig(7);

            if (otherData != null)
            {
                var held=ManagerTemplate<PlayerManager>.instance.GetProperty<int>(otherData.cost[0].currency);
                if(held >= otherData.cost[0].num)
                {
                    type = 7;

                    data = ManagerTemplate<LuckyManager>.instance.GetLuckyConfig(type);

                }
            }
        }
        //绑钻寻宝特殊处理
        else if(type == 4)
        {
            otherData = ManagerTemplate<LuckyManager>.instance.GetLuckyConfig(8);

            if (otherData != null)
            {
                if (ManagerTemplate<PlayerManager>.instance.GetProperty<int>(otherData.cost[0].currency) >= otherData.cost[0].num)
                {
                    type = 8;
                    data = ManagerTemplate<LuckyManager>.instance.GetLuckyConfig(type);
                }
            }

        }


        

        // Same rule as the reward view: the first affordable cost, or else the first entry marked
        // as unaffordable.
        CurrencyNum cost = data.cost.Find(e => ManagerTemplate<PlayerManager>.instance.GetProperty<int>(e.currency) >= e.num);
        var currency = luckyCurrecyOptions[index];

        var button = luckyButtons[index];

        bool isValid = true;
        if (cost == null) {
            isValid = false;
            cost = data.cost[0];
        }

        CurrencyParam param = CurrencyParam.Create(cost.currency, cost.num);
        param.isInvalid = isValid;
        // The price goes into this button's own label, and mask coloring is off.
        param.valueLabel = luckyCurrencyValues[index];
        param.useMaskColor = false;

        currency.Init(param);

        // The handler captures type and data after the replacement, so the request sends the
        // replaced id, for example 7 instead of 2.
        Pool.GetComponent<UIEventListener>(button.gameObject).onClick = delegate(GameObject e){
            var player = PlayerManager.me;

            if(player.lv<data.minLv || player.lv > data.maxLv)
            {
                TipsManager.ShowTip(2633);
                return;
            }

            if(player.vip < data.vipLv)
            {
                TipsManager.ShowTip(2634);
                return;
            }

            // When unaffordable, the first button of every id except 5 only shows a tip. Otherwise
            // it shows a tip and opens the charge panel, passing this panel's prefab path.
            if (!isValid)
            {
                if (index == 0 && type != 5)
                {
                    TipsManager.ShowTip(2632);
                }
                else
                {
                    TipsManager.ShowTip(232);

                    CloseParam closeParam = new CloseParam();

                    closeParam.name = "UI/Prefab/Lucky/MainPanel";

                    JumpChargePanel.Show(closeParam);
                }
               
                return;
            }
            
            Facade.Instance.SendNotification(LuckyCommand.NAME, type,"lucky_req");
        };
    }
}
