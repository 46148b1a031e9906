/*
 * Shows one reward row of a cumulative recharge or consumption activity. updateInfo rebuilds the
 * description and reward slots only when the reward id changes, then sets the claim button from
 * the status. Claiming sends a notification carrying the activity type, reward id and activity id
 * set by the owning view.
 */
using UnityEngine;
using Config;
using NetProtocol;
using PureMVC.Patterns;

class NewAccumulativeActItem : MonoBehaviour 
{
    public UILabel descLab;
    public UIButton getRewardBtn;
    public GameObject nOverSpr;
    public PoolViewItem poolReward;
    /// <summary>
    /// Cached reward config; OnGetReward reads its id, so updateInfo must run before a click.
    /// </summary>
    private OperateActivityRewardData _info;

    public byte activityType;
    public short activity_id;
    void Start() 
    {
        UIEventListener.Get(getRewardBtn.gameObject).onClick = OnGetReward;
    }

    private void OnGetReward(GameObject go)
    {
        var req = new AcumulativeConsumeRewardReq();
        req.type = activityType;
        // The reward id is narrowed to a byte.
        req.reward_id = (byte)_info.id;
        req.activity_id = activity_id;
        Facade.Instance.SendNotification(ActivityCommand.NAME, req, "NEW_GET_ACCUMULATION_REWARD");
    }
    /// <summary>
    /// 更新面板
    /// </summary>
    public void updateInfo(NewActivityReward reward, OperateActivityRewardData info)
    {
        updateReward(info);
        // Status 1 enables claiming; status 2 swaps the button for the nOverSpr marker.
        getRewardBtn.isEnabled = (reward.status == 1);
        if (reward.status == 2)
        {
            getRewardBtn.gameObject.SetActive(false);
            nOverSpr.SetActive(true);
        }
        else
        {
            getRewardBtn.gameObject.SetActive(true);
            nOverSpr.SetActive(false);
        }
    }

    private void updateReward(OperateActivityRewardData info)
    {
        // The same reward id skips the rebuild, so repeated refreshes keep the existing slots.
        if (_info != null && _info.id == info.id)
        {
            return;
        }
        _info = info;
        descLab.text = _info.desc;
        poolReward.Init();
        _info.rewardGoods.ForEach(createRewardItem);
        poolReward.Reposition(false);
    }

    private void createRewardItem(OperateActivityRewardGoods goods)
    {
        // Goods the item manager does not accept get no slot; counts are narrowed to short.
        if (!ManagerTemplate<ItemManager>.instance.IsValidGoods(goods.goodsId))
        {
            return;
        }
        var pool = poolReward.Add<ClonePrefab>();
        var option = pool.GetObject<CommonItemSlot>(true);
        var item = new CommonItem(goods.goodsId, (short)goods.number);
        item.isShowItemName = true;
        item.hasBorder = true;
        option.UpdateCommonItemSlot(item);
    }
}
