/*
 * Fills one reward row of an activity list. SetInfo looks up the entry by index, hides every slot
 * made earlier and picks which reward set to show. UpdatCommItem then reuses or creates item slots
 * under icopos and fills them. Slots are kept across calls and grow on demand; they never shrink.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class OpenServiceRewardItem : MonoBehaviour
{
	public UILabel nTitle;
	public GameObject icopos;

	List<CommonItemSlot> nRewardsCurrcy = new List<CommonItemSlot>();
	List<CommonItemSlot> nRewardsGood = new List<CommonItemSlot>();

	public void SetInfo(int index, out bool isGuild)
	{
		isGuild = false;
		var info = ManagerTemplate<NewActivityManager>.instance.GetOpenServiceRewardInfo(index);
		nTitle.text = info.desc;
		
		//清理道具
		for (int i = 0; i < nRewardsCurrcy.Count; i++)
		{
			nRewardsCurrcy[i].gameObject.SetActive(false);
		}
		for (int i = 0; i < nRewardsGood.Count; i++)
		{
			nRewardsGood[i].gameObject.SetActive(false);
		}
		
		// isGuild becomes true whenever the entry has special goods, even when the local player
		// gets the normal set because they are not guild leader.
		if(info.specialRewardGoods.Count==0)
		{
			UpdatCommItem(info.rewardCurrency ,info.rewardGoods);
		}
		else
		{
			if(ManagerTemplate<GuildManager>.instance.IsGuildLeader())
			{
				UpdatCommItem(info.specialRewardCurrency ,info.specialRewardGoods);
			}
			else
			{
				UpdatCommItem(info.rewardCurrency ,info.rewardGoods);
			}
			isGuild = true;
		}
	}

	private void UpdatCommItem(List<Config.OpenServerActivityRewardRewardCurrency> mRewardCurrency, List<Config.OpenServerActivityRewardRewardGoods> mRewardGoods)
	{
		for (int i = 0; i < mRewardCurrency.Count; i++)
		{
			// A currency slot is created only when none exists at index i yet; new slots sit 130
			// units apart on x, so i = 2 lands at icopos x + 260.
			if (nRewardsCurrcy.Count <= i)
			{
				var pos = icopos.transform.localPosition;
				pos.x = pos.x + i * 130;

				var item = ManagerTemplate<UIManager>.instance.crateItemSlot(icopos, UIManager.ObjectType.OT_ITEM);
				item.gameObject.transform.localPosition = pos;
				nRewardsCurrcy.Add(item);
			}
			var currencyid = ManagerTemplate<ItemManager>.instance.GetCurrencyCfgID(mRewardCurrency[i].currency);
			nRewardsCurrcy[i].UpdateSlotWithNum(currencyid, Vector3.zero, mRewardCurrency[i].value, nRewardsCurrcy[i].txtItemName, true);

			nRewardsCurrcy[i].gameObject.SetActive(true);
		}

		var count = 0;
		for (int i = 0; i < mRewardGoods.Count; i++)
		{
			var goodcfg = ManagerTemplate<ItemManager>.instance.GetGoodsCfg(mRewardGoods[i].goodsId);
			if (goodcfg != null)
			{
				// A career or sex of 0 on the goods config matches any player. Goods whose config
				// is missing or does not match are skipped and do not advance count.
				if (goodcfg.career == PlayerManager.me.career || goodcfg.career == 0)
				{
					if (goodcfg.sex == PlayerManager.me.sex || goodcfg.sex == 0)
					{
						CommonItemSlot item = null;
						if (nRewardsGood.Count <= count)
						{
							var pos = icopos.transform.localPosition;
							// Goods slots continue after the currency slots; for example, two
							// currencies and count 1 give an x offset of (1 + 2) * 130 = 390.
							pos.x = pos.x + (count + mRewardCurrency.Count) * 130;

							item = ManagerTemplate<UIManager>.instance.crateItemSlot(icopos, UIManager.ObjectType.OT_ITEM);
							item.gameObject.transform.localPosition = pos;
							nRewardsGood.Add(item);
						}
						else
						{
							item = nRewardsGood[count];
						}
						nRewardsGood[count].UpdateSlotWithNum(mRewardGoods[i].goodsId, Vector3.zero, mRewardGoods[i].number, nRewardsGood[count].txtItemName, true);

						nRewardsGood[count].gameObject.SetActive(true);
						nRewardsGood[count].border.gameObject.SetActive(true);
						count++;
					}
				}
			}
		}
	}
}
