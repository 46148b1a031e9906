/*
 * Runs the weekly sign-in panel and its tabs. createWeekBt lays out seven WeekBT day slots from
 * Monday to Sunday and marks each one as signed, retro-signable or inert. It uses today's weekday
 * and how many days ago the account was created, and it sets the sign-in button and the progress
 * slider. updateBox labels the 3-, 5- and 7-day cumulative reward boxes, then colours them a frame
 * later. Clicks go out as PureMVC notifications to RewardCommand, and the CDK entry and tab
 * switching also run from here.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WeekBT : MonoBehaviour
{
	public GameObject nBt;
	public GameObject nIsPick;
	public UISprite nItem;
	public UILabel nLab;
	public UILabel nDays;
	public Config.SignTemplate mSignTemplate;
	public WeekTakePanel parent;
	private bool isADD;
	public UISprite nSelect;
    private string[] nStr = new string[7] {"星期一","星期二","星期三","星期四","星期五","星期六","星期天" };	
	/// <summary>
	/// id 0 hides both the retro-sign button and the signed marker, 1 shows only the marker, and 2
	/// shows only the button. Any other id leaves both unchanged.
	/// </summary>
	public void setState(int id,bool isSelect)
	{
		nSelect.gameObject.SetActive(isSelect);
		if(id == 0)
		{
			nBt.SetActive(false);
			nIsPick.SetActive(false);
		}
		else if(id == 1)
		{		
			nIsPick.SetActive(true);
			nBt.SetActive(false);
		}
		else if(id == 2)
		{			
			nIsPick.SetActive(false);
			nBt.SetActive(true);
		}
	}
	private void OnClickEx(GameObject go)
	{
		
		parent.OnClickBuQian(mSignTemplate);
	}
	public void setInfo(Config.SignTemplate sign)
	{
		// The button's click handler is assigned on the first call only. Later calls just swap
		// mSignTemplate, which OnClickEx forwards to the parent.
		if(!isADD)
		{
			isADD =  true;
			Pool.GetComponent<UIEventListener>(nBt.GetComponent<UIButton>()).onClick = OnClickEx;
		}
		this.mSignTemplate = sign;
		// A null template is still stored, but the slot keeps its previous text and icon.
		if(sign == null)
			return ;
		// sign.index runs 1 to 7, Monday first. Any value outside that range throws.
		nDays.text = nStr[sign.index-1];		
		Config.Goodscfg nTData = ManagerTemplate<ItemManager>.instance.GetGoodsCfg(sign.item[0].type);
		if(nTData != null)
		{
			nItem.spriteName = nTData.icon;
			nLab.text = nTData.goodsName;
		}		
		nBt.SetActive(false);
		nIsPick.SetActive(false);
	}
}
public class WeekTakePanel : Panel
{
	
	CommonItemSlot mItemSlot;
	public GameObject tempBt;
	public UISlider nSlider;
	public GameObject objReward;
	
	public UISprite boxItem;
	public UILabel boxLab;
	public UILabel boxName;
	public UILabel boxCurDay;
	public GameObject buQianPanle;
	public UILabel buQianLab;
	private Config.SignTemplate mSign;
	public VitalityPanel nVitalityPanel;
	public UIInput nCdkStr;
	
	List<WeekBT> weekBtList = new List<WeekBT>();
	public List<UIButton> nBoxSprite = new List<UIButton>();
	public GameObject[] nBoxEffectObject = new GameObject[3];
	public UIButton nQianDaoBt;
	public UILabel nLabQianDao;
	private bool mIsTake;
	public List<UIToggle> nToggleBT = new List<UIToggle>();
	public List<GameObject> nTogglePlane = new List<GameObject>();
	/// <summary>
	/// Each entry is passed to isOpenUI for the tab of the same index, so nToggleBT may hold at
	/// most two toggles.
	/// </summary>
	private int[] mUIId = new int[2] {18,14};
	public List<UILabel> nDays = new List<UILabel>();
	public void sentCDKString()
	{
		if(nCdkStr.value == string.Empty)
		{
			TipsManager.ShowTip("激活码不能为空");
			return ;
		}
		NetProtocol.PlayerCdkeyReq vReq = new NetProtocol.PlayerCdkeyReq();
		vReq.cdk = nCdkStr.value;
		PureMVC.Patterns.Facade.Instance.SendNotification(RewardCommand.NAME,vReq,"REWARD_CDK");
	}
	public void closeBuQianPanle()
	{
		buQianPanle.SetActive(false);
	}
	protected override void _Dispose ()
	{
		for(int i = 0 ; i < nTogglePlane.Count; i++)
		{
			nTogglePlane[i].SetActive(false);
		}
	}
	protected override void _Init ()
	{
		for(int i = 0 ; i < nToggleBT.Count;i++)
		{
			bool nIsShow = ManagerTemplate<PlayerManager>.instance.isOpenUI(mUIId[i]);
			nToggleBT[i].gameObject.SetActive(nIsShow);
		}
		UpdateTianData();
	}
	public void IsCanOpen()
	{
		for(int i = 0 ; i < nToggleBT.Count;i++)
		{
			if(nToggleBT[i].value == true)
			{
				OpenPanel(i);
				return ;
			}
		}
	}
	private void OpenPanel(int index)
	{
		// nTogglePlane must have at least as many entries as nToggleBT. Exactly the toggle and
		// plane at index are turned on.
		for(int i = 0 ; i < nToggleBT.Count;i++)
		{
			nToggleBT[i].value = (i == index) ? true : false;
			nTogglePlane[i].SetActive(i == index);
		}
	}
	/// <summary>
	/// funType is a 1-based tab number, optionally followed by "#" and a type for MiShuPanel. For
	/// example, "2#5" opens tab index 1 and calls SetType(5). A non-numeric part makes int.Parse
	/// throw.
	/// </summary>
	public override void _FunPanel (string funType)
	{
		string nType = string.Empty;
		if(funType.IndexOf('#') != -1)
		{
			string[] nList = funType.Split('#');
			funType = nList[0];
			nType = nList[1];
		}
		int nIndex = int.Parse(funType) - 1;
		OpenPanel(nIndex);
		if(nType != string.Empty)
		{
			nTogglePlane[nIndex].gameObject.GetComponent<MiShuPanel>().SetType(int.Parse(nType));
		}
	}
	public void ClosePlane()
	{
		ManagerTemplate<UIManager>.instance.CloseUIPanel ("UI/Prefab/Reward/WeekTakePanel");
	}
	/// <summary>
	/// The template is kept in mSign so that OnClickBuQianEnter can send it after confirmation.
	/// With at least one of item 213001, the retro-sign request goes out at once. Without it, the
	/// confirmation dialog shows the reward and the 10-gold price.
	/// </summary>
	public void OnClickBuQian(Config.SignTemplate st)
	{
		mSign = st;
		if(ManagerTemplate<ItemManager>.instance.SpecifyItemCount(213001) > 0)
		{			
			NetProtocol.PlayerSignPastReq vPastReq = new NetProtocol.PlayerSignPastReq ();
			vPastReq.day_of_week = (byte)mSign.index;
			PureMVC.Patterns.Facade.Instance.SendNotification (RewardCommand.NAME, vPastReq, "REWARD_BUQIAN");
		}
		else
		{
			buQianPanle.SetActive(true);
			Config.Goodscfg cfg = ManagerTemplate<ItemManager>.instance.GetGoodsCfg(st.item[0].type);
			if(cfg != null)
			{
				buQianLab.text = "补签可获得" + cfg.goodsName + "X" + st.item[0].num + ",并增加累计签到次数,花费10元宝补签？";
			}
		}
	}
    public void OnClickBuQianEnter()
    {
		// Enforces the same 10-gold price the dialog text quotes, before sending the request.
		if(PlayerManager.me.gold < 10)
		{
			TipsManager.ShowTip(232);
			return ;
		}
        NetProtocol.PlayerSignPastReq vPastReq = new NetProtocol.PlayerSignPastReq();
        vPastReq.day_of_week = (byte)mSign.index;
        PureMVC.Patterns.Facade.Instance.SendNotification(RewardCommand.NAME, vPastReq, "REWARD_BUQIAN");
		closeBuQianPanle ();
    }
	public void OnQiaoDao()
	{
		// mIsTake is set by createWeekBt when today's slot is already signed.
		if(this.mIsTake)
		{
			TipsManager.ShowTip("今天已签到成功，无需重复签到");
			return ;
		}
		PureMVC.Patterns.Facade.Instance.SendNotification(RewardCommand.NAME,null,"REWARD_QIANDAO");
	}
	void setInfoReward(int days)
	{
		boxName.text = string.Empty;
		boxLab.text = string.Empty;
		boxItem.spriteName = "xxx";
		// A box already claimed, or one needing more cumulative days than have been signed, only
		// opens the preview of its reward. Otherwise a claim request for that day count is sent.
		if(ManagerTemplate<RewardManager>.instance.isLinQuJianPin(days) || days > ManagerTemplate<RewardManager>.instance.getQianDaoTianShu() )
		{
			boxCurDay.text = "累计签到" + days + "日";
			Config.SignTemplate sign = ManagerTemplate<RewardManager>.instance.getTemplate(2,days);
			if(sign != null)				
			{
				Config.Goodscfg nData = ManagerTemplate<ItemManager>.instance.GetGoodsCfg(sign.item[0].type);
				if(nData != null)
				{
					if(mItemSlot == null)
						mItemSlot = ManagerTemplate<UIManager>.instance.crateItemSlot(boxItem.gameObject,UIManager.ObjectType.OT_ITEM);
					mItemSlot.UpdateSlot(sign.item[0].type,boxName,true);
                    boxName.text = "物品: " + boxName.text;
					boxLab.text = nData.intro.Replace("#","\n");
				}
				
			}
			objReward.SetActive(true);
		}
		else
		{
			NetProtocol.PlayerSignAwardReq vPastReq = new NetProtocol.PlayerSignAwardReq ();
			vPastReq.day_count = (byte)days;
			PureMVC.Patterns.Facade.Instance.SendNotification (RewardCommand.NAME, vPastReq, "REWARD_LINJIANG");
		}
	}
	public void CloseReward()
	{
		objReward.SetActive(false);
	}
	public void GetReward1()
	{
		setInfoReward(3);
	}
	public void GetReward2()
	{
		setInfoReward(5);
	}
	public void GetReward3()
	{
		setInfoReward(7);
	}
	public void UpdateTianData()
	{
		this.createWeekBt(7);
		updateBox();
	}
	void updateBox()
	{
		for(int i = 0 ; i < nDays.Count ; i++)
		{
			// Box i needs 3 + 2 * i signed days: 3, 5 and 7. Resetting the labels here keeps the
			// prefixes added by ShowBoxOr from piling up across refreshes.
			int nDay = 3 + 2 * i;
			nDays[i].text = nDay.ToString() + "天";
		}
		StartCoroutine(ShowBoxOr());
	}
	IEnumerator  ShowBoxOr()
	{
		// Waits one frame before colouring the boxes. nBoxEffectObject has three entries, so
		// nBoxSprite and nDays must not hold more.
		yield return 0;
		for(int i = 0 ; i < nBoxSprite.Count;i++)
		{
			int days = 3 + 2 * i;
			nBoxEffectObject[i].SetActive(false);
			if(ManagerTemplate<RewardManager>.instance.isLinQuJianPin(days))
			{
				nBoxSprite[i].normalSprite = "QD_TB_9";
				nDays[i].text = "[00ff00]" + nDays[i].text + "(已领取)";
			}
			else
			{
				if(days <= ManagerTemplate<RewardManager>.instance.getQianDaoTianShu())
				{
					nBoxEffectObject[i].SetActive(true);
					nDays[i].text = "[00ff00]" + nDays[i].text;
				}
				nBoxSprite[i].normalSprite = "QD_TB_8";
			}
		}
	}
	void createWeekBt(int num)
	{
        DateTime nTime = DateTime.Now;
        // Maps DayOfWeek to 1 for Monday through 7 for Sunday, matching the 1-based template
        // index.
        int nWeek = (int)nTime.DayOfWeek;
		if(nWeek == 0) nWeek = 7;
		// Shifts the server creation time into local clock time by adding how far it lies from the
		// server's current time. nDisTime is then the number of days since the account was
		// created.
		DateTime nDate = DateTime.Now.AddSeconds( ManagerTemplate<PlayerManager>.instance.player.create_time 	- ManagerTemplate<TimeManager>.instance.CurServerTimeSec());
		TimeSpan nDisTime = DateTime.Now - nDate;
		nSlider.value = 0;
		mIsTake = false;
		nQianDaoBt.isEnabled = true;
		nLabQianDao.text = "签到领取";
		for(int i  = 0 ; i < num; i++)
		{
			GameObject nGo = null;
			WeekBT nBt =  null;
			if(weekBtList.Count <= i)
			{
				nGo =  GameObject.Instantiate(tempBt);
				nBt = nGo.GetComponent<WeekBT>();
				Vector3 nPos = tempBt.transform.localPosition;
				nPos.x = nPos.x + i * 160; 
				weekBtList.Add(nBt);				
				nGo.transform.parent = tempBt.transform.parent;
				nGo.transform.localPosition = nPos;
				nGo.transform.localScale = tempBt.transform.localScale;
			}
			else
			{
				nBt = weekBtList[i];
				nGo = nBt.gameObject;
			}
			nGo.SetActive(true);

			bool nIsSelect = (nWeek == i+1);
			nBt.setInfo(ManagerTemplate<RewardManager>.instance.getTemplate(1,(i+1)));
			if(ManagerTemplate<RewardManager>.instance.isHasQian(i + 1))
			{
				nBt.setState(1,nIsSelect);
				// Each signed day adds an eighth, so seven signed days fill the slider to 0.875.
				nSlider.value += 0.125f;
				if(nIsSelect)
				{
					mIsTake = true;
					nQianDaoBt.isEnabled = false;
					nLabQianDao.text = "已领取";
				}
			}
			else
				if(i >= nWeek - 1 || nWeek - nDisTime.Days - 1  > i )
			{
				nBt.setState(0,nIsSelect);
			}
			else
			{
				nBt.setState(2,nIsSelect);
			}
		}
	}


}
