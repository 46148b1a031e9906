/*
 * Drives the panel for an egg-breaking activity. On first init it loads the three egg configs,
 * fills their descriptions and wires the buttons. Each init registers two protocol listeners and
 * two data-change listeners, and _Dispose removes them; all of them end in updatePanel, which
 * recomputes cost, remaining uses and button state. Clicking an egg plays the crack stage of the
 * shared EffectDan and, if uses remain, sends the egg index. The 20051 reply then runs the reward
 * stage and refreshes the panel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Config;
using ZALMERIOEngine.Managers;
using NetProtocol;

public class BreakEggPanel : Panel
{
    /// <summary>
    /// One shared effect object that is moved onto whichever egg was clicked; ResetEffect parks it
    /// far off-screen between uses.
    /// </summary>
    public  EffectDan   Effect;
    public UITexture egg1;
    public UITexture egg2;
    public UITexture egg3;
    public UIButton btn1;
    public UIButton btn2;
    public UIButton btn3;
    public UILabel time;
    public UILabel egg1Desc;
    public UILabel egg2Desc;
    public UILabel egg3Desc;
    public UISprite costIcon;
    public UILabel costNum;
    public UILabel times;
    public ClonePrefab costCur;
    public ClonePrefab bagCur;
    public UIButton recharge;
    /// <summary>
    /// Seeded from the manager in each _Init, then replaced by the count carried in 20050 replies.
    /// </summary>
    private int usedTimes;
    private int maxTimes;
    private CfgBreakEgg cfgBE1;
    private CfgBreakEgg cfgBE2;
    private CfgBreakEgg cfgBE3;
    public BreakEggPanel()
    {

    }

    protected override void _FirstInit()
    {
        // Config ids 1 to 3 pair with egg1 to egg3 and with the id sent in BreakEggReq by
        // reqBreak.
        cfgBE1 = ManagerTemplate<NewActivityManager>.instance.GetBreakEggCfg(1);
        cfgBE2 = ManagerTemplate<NewActivityManager>.instance.GetBreakEggCfg(2);
        cfgBE3 = ManagerTemplate<NewActivityManager>.instance.GetBreakEggCfg(3);
        egg1Desc.text = cfgBE1.desc;
        egg2Desc.text = cfgBE2.desc;
        egg3Desc.text = cfgBE3.desc;
        maxTimes = ManagerTemplate<NewActivityManager>.instance.maxTimes;
        UIEventListener.Get(btn1.gameObject).onClick = onBtn1;
        UIEventListener.Get(btn2.gameObject).onClick = onBtn2;
        UIEventListener.Get(btn3.gameObject).onClick = onBtn3;
        UIEventListener.Get(recharge.gameObject).onClick = goRecharge;
    }

    protected override void _Init()
    {
        // These four registrations must stay paired with the removals in _Dispose, or callbacks
        // would pile up across repeated inits.
        ProtocolManager.instance.AddProtocolListent(20051, showReward);
        ProtocolManager.instance.AddProtocolListent(20050, updateBreakEggTimes);
        EventManager.instance.AddEventListener(ManagerTemplate<ItemManager>.instance, "BACKPACK_UPDATE", updateCur, false, false);
        EventManager.instance.AddEventListener(ManagerTemplate<PlayerManager>.instance, "UPDATE_PLAYER_INFO", updateCur, false, false);
        usedTimes = ManagerTemplate<NewActivityManager>.instance.breakEggUsedTimes;
        ResetEffect();
        updatePanel();
    }

    protected override void _Dispose()
    {
        ProtocolManager.instance.RemoveProtocolListent(20051, showReward);
        ProtocolManager.instance.RemoveProtocolListent(20050, updateBreakEggTimes);
        EventManager.instance.RemoveEventListener(ManagerTemplate<ItemManager>.instance, "BACKPACK_UPDATE", updateCur);
        EventManager.instance.RemoveEventListener(ManagerTemplate<PlayerManager>.instance, "UPDATE_PLAYER_INFO", updateCur);
    }
    private void updateCur(params object[] args)
    {
        updatePanel();
    }
    private void updateBreakEggTimes(params object[] args)
    {
        // args[1] holds the decoded message; if it is not a BreakEggTimesResp the cast gives null
        // and nothing is updated.
        BreakEggTimesResp resp = args[1] as BreakEggTimesResp;
        if (resp != null)
        {
            usedTimes = resp.times;
            updatePanel();
        }
    }
    private void updatePanel()
    {
        TimeActivityInfoResp resp = ManagerTemplate<NewActivityManager>.instance.GetAllTimeActivityResp(14);
        string begin;
        string end;
        if (resp != null)
        {
            // Timestamps are multiplied by a long 1000 so the product is computed in 64 bits and
            // cannot overflow int.
            begin = TimeManager.GetDate(resp.time_act_info.start_time * 1000L, true);
            end = TimeManager.GetDate(resp.time_act_info.end_time * 1000L, true);
            time.text = "活动时间：" + begin + " ~ " + end;
        }
        else
        {
            begin = "00:00:00";
            end = "00:00:00";
            time.text = "活动时间：" + begin + " ~ " + end;
        }
        // Shows remaining over maximum, e.g. a maximum of 5 with 2 used shows 3/5.
        times.text = "今日砸蛋次数 : " + (ManagerTemplate<NewActivityManager>.instance.maxTimes - usedTimes) + "/" + ManagerTemplate<NewActivityManager>.instance.maxTimes;
        // balance ends up as the shortfall plus one, so it is positive only when a listed cost is
        // affordable. With 5 items held and a cost of 3, surplus is 2 and balance is 3.
        int balance = 0;
        // The first item cost is always displayed; later entries replace it only when affordable.
        // The label therefore ends on the last affordable item, or on the first item if none is.
        for (int i = 0; i < cfgBE1.goods.Count; i++)
        {
            BreakEggCostGoods item = cfgBE1.goods[i];
            int surplus = ManagerTemplate<ItemManager>.instance.SpecifyItemCount(item.id) - item.num;
            if (i == 0 || surplus >= 0)
            {
                balance = surplus + 1;
                Goodscfg goods = ManagerTemplate<ItemManager>.instance.GetGoodsCfg(item.id);
                costIcon.gameObject.SetActive(true);
                costNum.gameObject.SetActive(true);                
                costIcon.spriteName = goods.icon;
                costNum.text = item.num.ToString();
                costCur.SetActive(false);
            }
        }
        // Currency costs are considered only when no item cost is affordable, which includes an
        // empty goods list, since balance then stays 0. The loop stops at the first affordable
        // currency; otherwise the first currency stays displayed with balance at or below 0.
        if (balance <= 0)
        {
            for (int i = 0; i < cfgBE1.values.Count; i++)
            {
                BreakEggValues item = cfgBE1.values[i];
                int surplus = ManagerTemplate<PlayerManager>.instance.GetPlayerMoney(item.type) - item.num;
                if (i == 0 || surplus >= 0)
                {
                    balance = surplus + 1;
                    costCur.SetActive(true);
                    costCur.GetObject<CurrencyOption>(true).Init(CurrencyParam.Create(item.type, item.num));
                    costNum.text = item.num.ToString();
                    costIcon.gameObject.SetActive(false);
                    costNum.gameObject.SetActive(false);
                    if (surplus >= 0)
                        break;
                }
            }
        }
        // All three eggs share one state: enabled only with an affordable cost, uses left, a
        // response present and status 2.
        if (balance <= 0 || usedTimes >= maxTimes || resp == null || resp.time_act_info.status != 2)
        {            
            btn1.isEnabled = false;
            btn2.isEnabled = false;
            btn3.isEnabled = false;
        }
        else
        {
            btn1.isEnabled = true;
            btn2.isEnabled = true;
            btn3.isEnabled = true;
        }
        // The bag slot always shows the player's current gold.
        bagCur.GetObject<CurrencyOption>(true).Init(CurrencyParam.Create("gold", ManagerTemplate<PlayerManager>.instance.GetPlayerMoney("gold")));
        if (ManagerTemplate<NewActivityManager>.instance.IsTimeActivityIsProcess(8))
        {
            // The red point carries the remaining break count, and is only pushed while activity 8
            // is in process.
            ManagerTemplate<RedPointManager>.instance.updateRedPoint("OS_BREAK_EGG", maxTimes - usedTimes);
        }
    }
    void onBtn1(GameObject go)
    {
        reqBreak(egg1.gameObject, 1);
    }
    void onBtn2(GameObject go)
    {
        reqBreak(egg2.gameObject, 2);
    }
    void onBtn3(GameObject go)
    {
        reqBreak(egg3.gameObject, 3);
    }
    private void reqBreak(GameObject go, int index)
    {
        // The effect is reset and its crack stage started before the use check, so the animation
        // plays even when no request is sent.
        ResetEffect();
        PlayFun(go);
        if (canBreak())
        {
            BreakEggReq req = new BreakEggReq();
            // The egg index 1 to 3 is sent as a byte id.
            req.id = (byte)index;
            ProtocolManager.instance.SendMessage(20051, req);
        }
    }
    void ResetEffect()
    {
        egg1.gameObject.SetActive(true);
        egg2.gameObject.SetActive(true);
        egg3.gameObject.SetActive(true);
        Effect.gameObject.transform.position = new Vector3(99999, 99999, 9999);
    }
    void PlayFun(GameObject GO)
    {
        // N is the egg hidden during the effect and shown again at the end of the reward stage.
        Effect.N = GO;
        Effect.step = 1;
        Effect.Play();
    }
    void showReward(params object[] args)
    {
        BreakEggResp resp = args[1] as BreakEggResp;
        UITexture egg = egg3;
        if (resp.id == 1)
            egg = egg1;
        else if (resp.id == 2)
            egg = egg2;
        // The reward stage runs at the effect's current position, which the crack stage left on
        // the clicked egg.
        Effect.path = resp.goods;
        Effect.step = 2;
        Effect.Play();
        updatePanel();
    }
    void goRecharge(GameObject go)
    {
        CloseParam close = new CloseParam();
        close.name = "UI/Prefab/ExcitingAct/OpenServiceComPanel";
        close.funEx = "16";
        ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Recharge/RechargePanel", true, string.Empty, 0, close, 100);
    }
    private bool canBreak()
    {
        // Reads the maximum from the manager instead of the cached maxTimes used by updatePanel.
        return usedTimes < ManagerTemplate<NewActivityManager>.instance.maxTimes;
    }
}

/// <summary>
/// Two-stage effect run as a coroutine: stage 1 flashes the frame objects in nList over an egg,
/// stage 2 shows a reward slot rising and then restores the egg.
/// </summary>
public class EffectDan : MonoBehaviour
{
    public List<GameObject> nList = new List<GameObject>();
    /// <summary>
    /// 1 selects the crack stage, any other value the reward stage.
    /// </summary>
    public int step = 1;
    /// <summary>
    /// Wait between each of the eight rise steps of the reward stage.
    /// </summary>
    public float nTime;
    public GameObject item;
    public GameObject N;
    private CommonItemSlot cis;
    public NetProtocol.RewardCfgData path;
    public void Play()
    {
        this.gameObject.SetActive(true);
        if (step == 1)
        {
            // A new crack stops any running coroutine, so a reward still floating is cut off
            // before it can re-show its egg.
            this.StopAllCoroutines();
        }
        this.StartCoroutine(PlayFun());
    }
    void Start()
    {
        // The reward slot is built once under item and reused for every reward shown.
        cis = ManagerTemplate<UIManager>.instance.crateItemSlot(item.gameObject, UIManager.ObjectType.OT_ITEM);
    }

    void SetShow(int id)
    {
        // Activates only the frame at index id; -1 hides them all.
        for (int i = 0; i < nList.Count; i++)
        {
            nList[i].SetActive(i == id);
        }
    }

    IEnumerator PlayFun()
    {
        if (step == 1)
        {
            N.SetActive(false);
            item.SetActive(false);
            SetShow(-1);
            Vector3 pos = N.gameObject.transform.position;
            this.gameObject.transform.position = pos;
            // Each frame stays up for two rendered frames; the last frame is left visible when the
            // loop ends.
            for (int i = 0; i < nList.Count; i++)
            {
                SetShow(i);
                yield return 0;
                yield return 0;
            }
            yield break;
        }
        else
        {
            item.SetActive(true);
            cis.GetComponent<Transform>().localPosition = new Vector3(0, 0);
            cis.UpdateCommonItemSlot(path.goodsid, path.goodsnum, true);
            cis.gameObject.SetActive(true);
            // Moves the slot from y 0 to y 70 in steps of 10, waiting nTime after each, so the
            // rise lasts 8 × nTime.
            for (int i = 0; i < 8; i++)
            {
                cis.GetComponent<Transform>().localPosition = new Vector3(0, i * 10, 0);
                yield return new WaitForSeconds(nTime);
            }
            // The reward is held for 10 seconds before the slot and item are hidden and the egg
            // returns.
            yield return new WaitForSeconds(10);
            cis.gameObject.SetActive(false);
            item.SetActive(false);
            N.SetActive(true);
        }
    }
}
