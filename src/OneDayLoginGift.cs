/*
 * Displays one login day row: its day number, the goods of its config entry that suit the player,
 * a background chosen by the gift flag and a claim button. The claim click sends a TAKE_ITEM
 * notification carrying the config id.
 */
using NetProtocol;
using PureMVC.Patterns;
using System.Collections.Generic;
using UnityEngine;


public class OneDayLoginGift : MonoBehaviour {

    public UITexture BG3;
    public UILabel DayNumLabel;
    public GameObject item1;
    public UIButton btnTakeItem;
    private Config.LoginRewardData currentLoginRewardData;

    private int mNumItem;

    public GameObject tipPos;

    private List<CommonItemSlot> mItemSlotList = new List<CommonItemSlot>();

	// Use this for initialization
	void Start () {
        Pool.GetComponent<UIEventListener>(btnTakeItem).onClick = OnClickBtnTakeItem;
    }

    private void OnClickBtnTakeItem(GameObject go)
    {
        PlayerLoginRewardReq request = new PlayerLoginRewardReq();
        // The day's config id is sent as the request index.
        request.index = (byte)currentLoginRewardData.id;
        Facade.Instance.SendNotification(DailyLoginGiftCommand.NAME, request, DailyLoginGiftNotes.TAKE_ITEM);
    }

    public void setOneDayLoginPanelDeta(Config.LoginRewardData loginRewardData)
    {
        
        currentLoginRewardData = loginRewardData;
        // Counts every goods entry, including those filtered out below.
        mNumItem = loginRewardData.rewardGoods.Count;
        List<Config.RewardGoods> rewardGoodsList = loginRewardData.rewardGoods;
        int curIndex = 0;

        //先把原来的隐藏掉

        foreach (CommonItemSlot slot in mItemSlotList)
        {
            slot.gameObject.SetActive(false);
        }


        for (int i = 0; i < rewardGoodsList.Count; i++)
        {
			Config.Goodscfg itemCfg = ManagerTemplate<ItemManager>.instance.GetGoodsCfg(rewardGoodsList[i].goodsId);
			if( itemCfg == null )
				continue;
			// Goods with career or sex 0 suit any player; others must match the player's own.
			if((itemCfg.career == PlayerManager.me.career || itemCfg.career == 0) && (itemCfg.sex == PlayerManager.me.sex || itemCfg.sex == 0))
			{
				Vector3 tmpPosition = Vector3.zero;
				tmpPosition.x = curIndex * 135;
				// Slots are created lazily and shifted 135 units per position only at creation;
				// reused slots keep that place. Example: the third matching goods uses a slot 270
				// along x.
				if(mItemSlotList.Count <=curIndex)
				{	mItemSlotList.Add(ManagerTemplate<UIManager>.instance.crateItemSlot(item1, UIManager.ObjectType.OT_ITEM));
					mItemSlotList[curIndex].gameObject.transform.localPosition += tmpPosition;
				}
				mItemSlotList[curIndex].txtItemName.gameObject.SetActive(true);
				mItemSlotList[curIndex].UpdateSlotWithNum(rewardGoodsList[i].goodsId,Vector3.zero,rewardGoodsList[i].number,mItemSlotList[curIndex].txtItemName,true);
				mItemSlotList[curIndex].gameObject.SetActive(true);
				
				mItemSlotList[curIndex].tipsPlace = tipPos;
				
			}
			else
			    continue;
			
            curIndex ++;

        }

        DayNumLabel.text = loginRewardData.id.ToString();
    }

    public void SetState(PlayerLoginRewardDataInfo info)
    {
        // Only status 1 enables claiming; the texture swap follows the spree flag.
        btnTakeItem.isEnabled = info.status == 1;
        if (info.spree == 1)
        {
            BG3.mainTexture = Pool.GetPrefab("UI/Texture/BGTexture/S_BJ_02") as Texture2D;
        }else
        {
            BG3.mainTexture = Pool.GetPrefab("UI/Texture/BGTexture/S_BJ_01") as Texture2D;
        }
    }
}
