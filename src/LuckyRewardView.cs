/*
 * Shows the rewards from a lucky draw response and sets up the button that draws again with the
 * same type. Show clears both pools and picks the single or the multiple pool from the response
 * type. It adds one animated item per reward, each starting a little later than the one before. It
 * then reads that type's config to choose a price and wires the retry button, which checks
 * affordability, level and VIP before sending the draw notification.
 */
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using Config;
using NetProtocol;


public class LuckyRewardView:Panel
{
    protected override void _Init ()
    {

        // The exit button closes this panel through the UI manager.
        Pool.GetComponent<UIEventListener>(exit.gameObject).onClick =delegate(GameObject e) {
            ManagerTemplate<UIManager>.instance.CloseUIPanel(this);
        };
    }

    public PoolViewItem poolSingle;
    public PoolViewItem poolMutiple;

    //物量
    private CurrencyOption currency{
        get{
            return  currencyCP.GetObject<CurrencyOption>();
        }
    }

    public ClonePrefab currencyCP;

    /// <summary>
    /// Each reward item starts this many seconds after the previous one, so with 0.08 the third
    /// item waits 0.16.
    /// </summary>
    public float delayExtra = 0.08f;
    public float duration = 0.5f;

    /// <summary>
    /// Effect scale for items in the multiple-result layout; single results keep scale 1.
    /// </summary>
    public Vector3 picScale = new Vector3(0.65f,0.65f,1);

    //设置动态数据
    internal void Show( PlayerLuckyResp playerLuckyResp){
        poolSingle.Init();
        poolMutiple.Init();
        // Odd types are single draws except 7, which uses the multiple layout: type 3 is single,
        // while types 4 and 7 are multiple.
        bool isSingle = playerLuckyResp.type%2 == 1 && playerLuckyResp.type != 7;
        PoolViewItem pool;
        if(isSingle)
        {
            pool = poolSingle;
            luckyBtnText.text = "再寻一次";
        }
        else
        {
            pool = poolMutiple;
            luckyBtnText.text = "再寻十次";
        }

        LuckyRewardItem item;
        float delay=0;
        for (int i = 0; i < playerLuckyResp.item.Length; i++) {
            item = pool.Add<LuckyRewardItem>();
            if(isSingle)
            {
                item.effect.transform.localScale = new Vector3(1f,1f,1f);
            }
            else
            {
                item.effect.transform.localScale = picScale;
            }
            item.Show (playerLuckyResp.item[i].type, delay,duration,playerLuckyResp.item [i].num);
            delay += delayExtra;
        }
        pool.Reposition (true);

        Config.LuckyConfig data = ManagerTemplate<LuckyManager>.instance.GetLuckyConfig(playerLuckyResp.type);




        // Takes the first cost entry the player holds enough currency for. If there is none, it
        // falls back to the first entry so a price can still be shown, and the button then only
        // shows a tip.
        CurrencyNum cost = data.cost.Find (e => ManagerTemplate<PlayerManager>.instance.GetProperty<int>(e.currency) >= e.num);
        bool isValid = true;
        if (cost == null) {
            isValid = false;
            cost = data.cost [0];
        }

        CurrencyParam param = CurrencyParam.Create(cost.currency, cost.num);
        param.isInvalid = isValid;

        currency.Init (param);

        // Replaces any earlier handler, so the button always uses the latest response type and
        // price. The checks run in order (affordability, level range, VIP), and only then is the
        // same type sent to LuckyCommand with "lucky_req".
        Pool.GetComponent<UIEventListener> (luckyButton.gameObject).onClick = delegate(GameObject e) {
            PlayerAllInfo player = PlayerManager.me;

            if(!isValid)
            {
                if(isSingle)
                {
                    TipsManager.ShowTip(2632);
                }
                else
                {
                    TipsManager.ShowTip(232);
                }
                return;
            }

            if(player.lv<data.minLv || player.lv > data.maxLv )
            {
                TipsManager.ShowTip(2633);
                return;
            }

            if (player.vip < data.vipLv) {
                TipsManager.ShowTip(2634);
                return;
            }


            Facade.Instance.SendNotification (LuckyCommand.NAME, playerLuckyResp.type,"lucky_req");

        };
    }

    public UIButton luckyButton;
    private UILabel luckyBtnText;

    public UIButton exit;

    void Awake(){
        // luckyBtnText is found in Awake, so Show needs Awake to have run first.
        luckyBtnText = luckyButton.GetComponentInChildren<UILabel>();
        }
}
