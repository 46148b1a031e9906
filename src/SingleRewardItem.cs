/*
 * Shows one recharge reward row. SetInfo lists the reward goods that fit the player's career and
 * sex, sets the remaining-count label and enables the button. A click on that button asks
 * RechargeManager for a recharge based on the first condition's value.
 */
using UnityEngine;
using System.Collections.Generic;
using NetProtocol;
using Config;
public class SingleRewardItem : MonoBehaviour {
	public UILabel nDesRewardtxt;
	public UIButton nGetRewardBt;
	public UILabel nMaxTimeLabletxt;
	public GameObject icopos;
	private RechargeConsumeActivityRewardData _cfginfo;
	private ActInfo _respinfo;
	private List<CommonItemSlot> nRewardsGood = new List<CommonItemSlot>();	
	void  Start ()
	{
	Pool.GetComponent<UIEventListener>(nGetRewardBt).onClick = RechargeBt;
	}
	
	void RechargeBt(GameObject go)
	{
		// Recharges only while uses remain, passing the first condition's value times 100, so a
		// value of 6 gives 600.
		if(_cfginfo!=null&&_respinfo.max>0)
		{
			RechargeManager.instance.RechargeRmb(_cfginfo.conditions[0].value*100);
		}
	}
	
	public void SetInfo(RechargeConsumeActivityRewardData cfg,ActInfo resp)
	{
		_cfginfo=cfg;
		_respinfo=resp;
		nDesRewardtxt.text=cfg.desc;
		int goodscfgcount= 0;
		for(int i = 0;i<cfg.rewardGoods.Count;i++)
		{
			Goodscfg goodscfg= ItemManager.instance.GetGoodsCfg(cfg.rewardGoods[i].goodsId);
			if(goodscfg!=null)
			{
				// A career or sex of 0 on a good matches every player.
				if(goodscfg.career==PlayerManager.me.career ||goodscfg.career==0)
				{
					if(goodscfg.sex == PlayerManager.me.sex || goodscfg.sex == 0)
					{
						CommonItemSlot Slot = null;
						// Slots are reused by index. A new slot is placed 120 units further right
						// per index, so the third shown good sits 240 from icopos.
						if(nRewardsGood.Count <= goodscfgcount)
						{
							Vector3 pos = icopos.transform.localPosition;
							pos.x += goodscfgcount * 120;
							Slot = UIManager.instance.crateItemSlot(icopos,UIManager.ObjectType.OT_ITEM);
							Slot.gameObject.transform.localPosition = pos;
							nRewardsGood.Add(Slot);
						}
						else
						{
							Slot = nRewardsGood[goodscfgcount];
						}
						nRewardsGood[goodscfgcount].UpdateSlotWithNum(cfg.rewardGoods[i].goodsId,Vector3.zero,cfg.rewardGoods[i].number,nRewardsGood[goodscfgcount].txtItemName,true);
						nRewardsGood[goodscfgcount].border.gameObject.SetActive(true);
						nRewardsGood[goodscfgcount].gameObject.SetActive(true);
						goodscfgcount++;
					}
				}
			}
		}
		// Slots left from an earlier call with more goods are hidden.
		for(int i = goodscfgcount;i<nRewardsGood.Count;i++)
			nRewardsGood[i].gameObject.SetActive(false);
		string ClorStr = "[00ff00]";
		if(_respinfo.max<=0)
		{
			ClorStr = "[ff0000]";
		}
		nGetRewardBt.isEnabled = false;
		// States 1 and 5 keep the button disabled even when uses remain.
		if(_respinfo.a_state == 1 || _respinfo.a_state == 5){
		}else if(_respinfo.max>0){
			nGetRewardBt.isEnabled = true;
		}
		nMaxTimeLabletxt.text = ClorStr+"今日还可完成:"+_respinfo.max+"次[-]";
	}
}
