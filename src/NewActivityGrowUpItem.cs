/*
 * Shows one grow-gift reward row. updateState stores the server state and enables claiming at
 * state 1. At state 2 it labels the button and hides the row. It looks up the gift config again
 * only when the gift id changes, rebuilding the reward slots. Claiming disables the button and
 * sends the gift type in a notification.
 */
using UnityEngine;
using Config;
using NetProtocol;
using PureMVC.Patterns;

class NewActivityGrowUpItem : MonoBehaviour
{
    public UILabel typeLabel;
    public UILabel descLabel;
    public UIButton getRewardBtn;
    public PoolViewItem poolReward;

    public CfgGrowGift vo;
    private GrowGiftState _giftState;

    void Awake()
    {
        UIEventListener.Get(getRewardBtn.gameObject).onClick = OnGetReward;
    }
    private void OnGetReward(GameObject go)
    {
        // Disabled at once so repeat clicks send nothing until a new state arrives.
        getRewardBtn.isEnabled = false;
        Facade.Instance.SendNotification(ActivityCommand.NAME, _giftState.type, "GROW_GIFT_GET_REWARD");
    }
    public bool isHasReward()
    {
        // True only for state 2; the panel counts these rows.
        return _giftState.state == 2;
    }
    public void updateState(GrowGiftState giftState)
    {
        _giftState = giftState;
        getRewardBtn.isEnabled = (giftState.state == 1);
        if (giftState.state == 2)
        {
            getRewardBtn.mLabel.text = "已领取";
            // A row reaching state 2 hides itself.
            gameObject.SetActive(false);
        }
        updateVO();
    }
    private void updateVO()
    {
        if (vo == null 
            || vo.id != _giftState.id)
        {
            // Config lookup by id; slots are rebuilt only here, so unchanged gifts keep their
            // slots.
            vo = ManagerTemplate<NewActivityManager>.instance.growGiftDataTbl.data.Find(e => e.id == _giftState.id);
            typeLabel.text = vo.name;
            descLabel.text = vo.desc;
            poolReward.Init();
            vo.reward.ForEach(createRewardItem);
            poolReward.Reposition(false);
        }
    }

    void OnEnable()
    {
        // Re-lays out the reward pool each time the row becomes active again.
        poolReward.Reposition(false);
    }

    private void createRewardItem(GrowGiftGoods goods)
    {
        if (!ManagerTemplate<ItemManager>.instance.IsValidGoods(goods.type))
        {
            return;
        }
        var pool = poolReward.Add<ClonePrefab>();
        var option = pool.GetObject<CommonItemSlot>(true);
        var item = new CommonItem(goods.type, (short)goods.num);
        // Invalid goods were skipped above; the count is narrowed to short.
        option.isLocalItemNameShow = true;
        item.hasBorder = true;
        option.UpdateCommonItemSlot(item);
    }
}
